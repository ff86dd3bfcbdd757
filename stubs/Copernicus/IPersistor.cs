// Stand-in for Lanronix.Copernicus.IPersistor, where the Copernicus SDK keeps its unsent metrics queue between runs.
namespace Lanronix.Copernicus
{
    public interface IPersistor
    {
        void Save(string name, string contents);

        /// <summary>
        /// Null when nothing was saved under this name.
        /// </summary>
        string Load(string name);
    }
}
