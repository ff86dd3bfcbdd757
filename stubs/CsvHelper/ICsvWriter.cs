// Stand-in for CsvHelper.ICsvWriter: a CSV writer over a text target.
using System;

namespace CsvHelper
{
    public interface ICsvWriter : IDisposable
    {
    }
}
