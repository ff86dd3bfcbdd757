// Stand-in for BestHTTP.Logger.Loglevels: the plug-in's log thresholds, from most to least verbose.
namespace BestHTTP.Logger
{
    public enum Loglevels : byte
    {
        All,
        Information,
        Warning,
        Error,
        Exception,
        None
    }
}
