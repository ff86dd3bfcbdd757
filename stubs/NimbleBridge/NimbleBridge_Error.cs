// Stand-in for NimbleBridge_Error, the Nimble SDK's error value: a code, reason and domain, with an optional cause; an empty error is "null".
public class NimbleBridge_Error
{
    private readonly bool Empty;
    private readonly int Code;
    private readonly string Reason;
    private readonly string Domain;
    private readonly NimbleBridge_Error Cause;

    public NimbleBridge_Error()
    {
        Empty = true;
    }

    public NimbleBridge_Error(string domain, int code, string reason, NimbleBridge_Error cause = null)
    {
        Domain = domain;
        Code = code;
        Reason = reason;
        Cause = cause;
    }

    public bool IsNull()
    {
        return Empty;
    }

    public int GetCode()
    {
        return Code;
    }

    public string GetReason()
    {
        return Reason;
    }

    public NimbleBridge_Error GetCause()
    {
        return Cause ?? new NimbleBridge_Error();
    }

    public string GetDomain()
    {
        return Domain;
    }
}
