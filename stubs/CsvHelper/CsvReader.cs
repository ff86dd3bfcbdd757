// Stand-in for CsvHelper.CsvReader: reads from its text source; disposing closes the source.
using System.IO;
using CsvHelper.Configuration;

namespace CsvHelper
{
    public class CsvReader : ICsvReader
    {
        private readonly TextReader Reader;

        public CsvReader(TextReader reader, CsvConfiguration configuration)
        {
            Reader = reader;
        }

        public void Dispose()
        {
            Reader.Dispose();
        }
    }
}
