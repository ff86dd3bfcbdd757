// Stand-in for CsvHelper.CsvWriter: writes to its text target; disposing flushes and closes the target.
using System.IO;
using CsvHelper.Configuration;

namespace CsvHelper
{
    public class CsvWriter : ICsvWriter
    {
        private readonly TextWriter Writer;

        public CsvWriter(TextWriter writer, CsvConfiguration configuration)
        {
            Writer = writer;
        }

        public void Dispose()
        {
            Writer.Flush();
            Writer.Dispose();
        }
    }
}
