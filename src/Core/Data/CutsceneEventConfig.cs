namespace BravoNor.Core.Data
{
    /// <summary>
    /// Plays a cutscene prefab for some seconds; the match waits for it.
    /// </summary>
    public class CutsceneEventConfig : GameEventConfig
    {
        public string PrefabPath;
        public float Seconds = 2f;
    }
}
