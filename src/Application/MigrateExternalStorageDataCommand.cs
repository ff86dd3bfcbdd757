/*
 * Copies saved data from the external data path to the internal one, in a fixed order: the
 * PlayerData directory, then one named metrics file, then each file in the external root whose
 * name starts with "Swrve_". An item is copied only when the internal copy is missing, the
 * external one exists, and the two paths differ, so a later run after a successful copy does
 * nothing for that item. Copy exceptions are logged and swallowed, so one failed item does not
 * stop the others.
 */
using BravoNor.Utilities;
using System;
using System.IO;

namespace BravoNor.Application
{
    /// <summary>App start command to migrate external storage data to internal</summary>
    public class MigrateExternalStorageDataCommand : HeroesCommand
    {
        /// <summary>
        /// File name that the single-file migration looks up under both the external and the
        /// internal root.
        /// </summary>
        private const string COPERNICUS_FILE_NAME = "copernicus_metrics_data_v1";

        [Inject]
        public FilePaths FilePaths { private get; set; }

        [Inject]
        public FileSystem FileSystem { private get; set; }

        /// <summary>
        /// Runs to completion inside Execute; the command never calls Retain, so nothing here waits
        /// on a callback.
        /// </summary>
        public override void Execute()
        {
            Migrate();
        }

        private void Migrate()
        {
            Log($"External storage path: {FilePaths.ExternalDataPath}");
            Log($"Internal storage dir: {FilePaths.InternalDataPath}");
            Log($"Persistent storage dir: {FilePaths.PersistentDataPath}");

            MigratePlayerData();
            MigrateCopernicusData();
            MigrateSwrveData();
        }

        /// <summary>
        /// Only the existence of the internal directory is checked, not its contents, so even an
        /// empty internal PlayerData directory stops the copy.
        /// </summary>
        private void MigratePlayerData()
        {
            string internalData = Path.Combine(FilePaths.InternalDataPath, "PlayerData");
            bool internalDataExists = FileSystem.DirectoryExists(internalData);
            Log($"Internal player data directory found: {internalDataExists}");
            // If we already have data, don't migrate
            if (internalDataExists)
            {
                Log("Internal player data already exists, not migrating.");
                return;
            }

            string externalData = Path.Combine(FilePaths.ExternalDataPath, "PlayerData");
            bool externalDataExists = FileSystem.DirectoryExists(externalData);
            Log($"External player data directory found: {externalDataExists}");
            // if external data doesn't exist, don't migrate. 
            if (!externalDataExists)
            {
                Log("External player data does not exist, not migrating.");
                return;
            }

            // don't copy if they're the same
            if (internalData.Equals(externalData))
            {
                Log("Internal and external player data paths are the same, not migrating.");
                return;
            }

            // Until we build the persistent data directories, we can't copy to them, so 
            // just swallow the error for now. This will succeed on next launch. 
            BravoNor.Utilities.DirectoryCopierImpl copier = new BravoNor.Utilities.DirectoryCopierImpl(CommandLogger);
            // Any exception from the directory copy is logged and not rethrown, so the file
            // migrations that follow still run.
            try
            {
                copier.Copy(externalData, internalData, FileSystem);
            }
            catch (Exception ex)
            {
                CommandLogger.LogError("PERSISTENCE", $"Exception while migrating player data: {ex}");
            }
        }

        private void MigrateCopernicusData()
        {
            MigrateFileFromExternalToInternalPersistentStorage(COPERNICUS_FILE_NAME);
        }

        /// <summary>
        /// Shared by the metrics file and each Swrve file. fileName is resolved against both roots,
        /// so "Swrve_x" becomes InternalDataPath/Swrve_x and ExternalDataPath/Swrve_x. The same
        /// three guards as for player data then apply.
        /// </summary>
        private void MigrateFileFromExternalToInternalPersistentStorage(string fileName)
        {
            Log($"Migrate file: '{fileName}'");
            string internalFilePath = Path.Combine(FilePaths.InternalDataPath, fileName);
            bool internalFileExists = FileSystem.FileExists(internalFilePath);
            Log($"Internal file found: {internalFileExists}");
            // If we already have data, don't migrate
            if (internalFileExists)
            {
                Log($"Internal file already exists, not migrating.");
                return;
            }

            string externalFilePath = Path.Combine(FilePaths.ExternalDataPath, fileName);
            bool externalFileExists = FileSystem.FileExists(externalFilePath);
            Log($"External file found: {externalFileExists}");
            // if external data doesn't exist, don't migrate. 
            if (!externalFileExists)
            {
                Log("External file does not exist, not migrating.");
                return;
            }

            // don't copy if they're the same
            if (internalFilePath.Equals(externalFilePath))
            {
                Log("Internal and external file paths are the same, not migrating.");
                return;
            }

            // Until we build the persistent data directories, we can't copy to them, so 
            // just swallow the error for now. This will succeed on next launch. 
            try
            {
                FileSystem.CopyFile(externalFilePath, internalFilePath, false);
                CommandLogger.LogError("PERSISTENCE", $"Migrated file: '{fileName}'");
            }
            catch (Exception ex)
            {
                CommandLogger.LogError("PERSISTENCE", $"Exception while migrating file: '{fileName}' data: {ex}");
            }
        }

        /// <summary>
        /// Each entry is reduced to its file name and re-resolved against both roots by the
        /// single-file migration. Empty entries are skipped, and the "Swrve_" prefix test is
        /// case-sensitive.
        /// </summary>
        private void MigrateSwrveData()
        {
            var files = FileSystem.EnumerateFiles(FilePaths.ExternalDataPath);
            foreach (string file in files)
            {
                if (string.IsNullOrEmpty(file))
                {
                    continue;
                }

                string fileName = Path.GetFileName(file);
                if (string.IsNullOrEmpty(fileName))
                {
                    continue;
                }

                if (fileName.StartsWith("Swrve_"))
                {
                    MigrateFileFromExternalToInternalPersistentStorage(fileName);
                }
            }
        }

        /// <summary>
        /// Debug-level output on the PERSISTENCE channel, used for the step-by-step trace;
        /// exceptions go through LogError instead.
        /// </summary>
        private void Log(string msg)
        {
            CommandLogger.LogDebug("PERSISTENCE", msg);
        }
    }
}
