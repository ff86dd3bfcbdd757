/*
 * Creates CsvHelper readers and writers for files, through the FileSystem abstraction, or for an
 * in-memory string, all configured to treat the first row as data and not as a header. GetInstance
 * wires in FileSystemImpl for callers outside injection; otherwise FileSystem is injected.
 */
using System.IO;
using CsvHelper;
using BravoNor.Common;
using BravoNor.Utilities;
using CsvHelper.Configuration;

namespace BravoNor.Utilities {
  public class CsvUtilFactory  {

    public CsvUtilFactory() {

    }

    public static CsvUtilFactory GetInstance() {
      return new CsvUtilFactory {FileSystem = FileSystemImpl.GetInstance()};
    }


    [Inject]
    public FileSystem FileSystem { private get; set; }

    public virtual ICsvWriter CreateCsvWriter(string path){
      TextWriter writer = FileSystem.CreateFileWriter(path);
      return new CsvWriter(writer, GetConfiguration());
    }

    public virtual ICsvReader CreateCsvReader(string path)
    {
      TextReader writer = FileSystem.CreateFileReader(path);
			return new  CsvReader(writer, GetConfiguration());
		}

    public virtual ICsvReader CreateCsvStringReader(string text)
    {
      var reader = new StringReader(text);
      return new CsvReader(reader, GetConfiguration());
    }

	  /// <summary>
	  /// A new configuration per call, so no two readers or writers share one settings object.
	  /// </summary>
	  private CsvConfiguration GetConfiguration()
	  {
		return new CsvConfiguration {HasHeaderRecord = false};
	  }
	}
}
