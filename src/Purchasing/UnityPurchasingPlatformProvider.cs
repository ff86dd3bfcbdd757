using BravoNor.Application;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// iOS builds buy from the App Store; every other build, the editor included, from Google
    /// Play, as the content does.
    /// </summary>
    public class UnityPurchasingPlatformProvider : PurchasingPlatformProvider
    {
        [Inject]
        public DefineReader DefineReader { private get; set; }

        public string GetPurchasingPlatform()
        {
            return (DefineReader.IsIOS() ? PurchasePlatform.iOS : PurchasePlatform.Android).ToString();
        }
    }
}
