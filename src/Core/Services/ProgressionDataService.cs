using BravoNor.Core.Data;
using BravoNor.Game;

namespace BravoNor.Core.Services
{
    /// <summary>
    /// The campaign progressions, one JSON ProgressionConfig asset per name under
    /// DataAssets/Progressions.
    /// </summary>
    public class ProgressionDataService : JsonDataService<ProgressionConfig>
    {
        protected override string GetRelativePath()
        {
            return "DataAssets/Progressions/";
        }

        /// <summary>
        /// Null for an unknown name.
        /// </summary>
        public virtual ProgressionConfig GetProgressionConfig(string progressionName)
        {
            try
            {
                return GetData(progressionName);
            }
            catch (MissingJsonException)
            {
                return null;
            }
        }
    }
}
