using System.IO;
using System.Runtime.InteropServices;

namespace BravoNor.Common
{
    /// <summary>
    /// The operating system as the runtime describes it, and the machine's model as its firmware
    /// names it where the system exposes that ("n/a" elsewhere, as the engine reports it).
    /// </summary>
    public class UnitySystemInfoProvider : SystemInfoProvider
    {
        private const string PRODUCT_NAME_PATH = "/sys/class/dmi/id/product_name";
        private const string UNSUPPORTED_IDENTIFIER = "n/a";

        public string GetOperatingSystemVersion()
        {
            return RuntimeInformation.OSDescription;
        }

        public string GetDeviceModel()
        {
            return File.Exists(PRODUCT_NAME_PATH) ? File.ReadAllText(PRODUCT_NAME_PATH).Trim() : UNSUPPORTED_IDENTIFIER;
        }
    }
}
