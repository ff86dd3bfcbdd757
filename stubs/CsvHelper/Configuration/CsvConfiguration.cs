// Stand-in for CsvHelper.Configuration.CsvConfiguration: the reading and writing options of a CSV reader or writer.
namespace CsvHelper.Configuration
{
    public class CsvConfiguration
    {
        public bool HasHeaderRecord { get; set; } = true;
    }
}
