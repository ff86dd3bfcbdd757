// Stand-in for LanroNix.Utilities.IThrottle, the sampling throttle the LanroNix SDKs (Copernicus) read their sampled shares from.
namespace LanroNix.Utilities
{
    public interface IThrottle
    {
        bool IsInitialized();

        /// <summary>
        /// The share of keys sampled in for this key, 0 to 1.
        /// </summary>
        double GetSamplingValueFor(string key);
    }
}
