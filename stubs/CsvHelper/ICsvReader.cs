// Stand-in for CsvHelper.ICsvReader: a CSV reader over a text source.
using System;

namespace CsvHelper
{
    public interface ICsvReader : IDisposable
    {
    }
}
