// Stand-in for LanroNix.Utilities.ILog, the logging interface the LanroNix SDKs (GATS, Copernicus) write through.
namespace LanroNix.Utilities
{
    public interface ILog
    {
        void Debug(string message);

        void Error(string message);
    }
}
