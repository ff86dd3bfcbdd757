// Stand-in for UnityEngine.KeyCode: the key codes the game reads (engine values).
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }
}
