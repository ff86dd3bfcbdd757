// Stand-in for UnityEngine.SceneManagement.SceneManager: no scene files exist here; loading a scene clears the objects not kept on load.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Debug.Log("SceneManager.LoadScene: " + sceneName);
            EngineLoop.UnloadScene();
        }
    }
}
