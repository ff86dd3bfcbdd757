// Stand-in for UnityEngine.QualitySettings: held quality values, nothing rendered.
namespace UnityEngine
{
    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }
}
