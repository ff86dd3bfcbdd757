/*
 * Stores text files in an abgcache folder under Unity's persistent data path and reads them back
 * as JSON objects.
 */
using System;
using System.IO;
using UnityEngine;

namespace BravoNor.Common.AssetBundles
{
  public static class AssetBundleGroupCache
  {
    public static readonly string CacheDir = String.Format("{0}/abgcache/", UnityEngine.Application.persistentDataPath);

    public static void Write(string filename, string contents)
    {
      // Creating the folder here lets the first write succeed before the folder exists.
      Directory.CreateDirectory(CacheDir);

      var fullPath = CacheDir + filename;

      File.WriteAllText(fullPath, contents);
    }

    /// <summary>
    /// Returns null when the folder or the file is missing. Otherwise the text is parsed into T
    /// with JsonUtility.
    /// </summary>
    public static T Read<T>(string filename)
      where T : class
    {
      var fullPath = CacheDir + filename;

      if (Directory.Exists(CacheDir) && File.Exists(fullPath))
      {
        return JsonUtility.FromJson<T>(File.ReadAllText(fullPath));
      }

      return null;
    }
  }
}
