using System.Collections;

/// <summary>
/// Wraps a coroutine and raises Complete once it has finished.
/// </summary>
public class CoroutineMethod
{
    /// <summary>
    /// The empty default handler means raising the event never needs a null check.
    /// </summary>
    public event System.EventHandler Complete = delegate { };

    private readonly IEnumerator Coroutine;

    public CoroutineMethod(IEnumerator coroutine)
    {
        Coroutine = coroutine;
    }

    public object Current
    {
        get { return Coroutine.Current; }
    }

    public bool MoveNext()
    {
        bool b = Coroutine.MoveNext();
        // Complete fires every time MoveNext returns false, not just the first time.
        if (!b)
            Complete(this, null);
        return b;
    }
}
