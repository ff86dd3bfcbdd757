// Stand-in for NimbleBridge.Error: an error the Nimble SDK returns; null means success.
namespace NimbleBridge
{
    public class Error
    {
        public int Code;
        public string Reason;
    }
}
