/*
 * Asynchronous command that loads the localized string data through TextFileLoader and copies its
 * text to the cache path, creating the cache folder first if it is missing. Retain keeps the
 * command alive until a loader signal arrives. On success the copy runs and Release ends the
 * command, while load or copy failures are reported on FatalErrorSignal.
 */
using BravoNor.Common;
using BravoNor.Engine.Utilities;
using BravoNor.Utilities;


namespace BravoNor.Application
{
    public class CopyLocalizedStringsCommand : HeroesCommand
    {
        [Inject]
        public FilePaths FilePaths { private get; set; }

        [Inject]
        public FileSystem FileSystem { private get; set; }

        [Inject]
        public TextFileLoader TextFileLoader { private get; set; }

        [Inject]
        public FatalErrorSignal FatalErrorSignal { private get; set; }

        public override void Execute()
        {
            Retain();
            var textResourcePath = FilePaths.GetLocalizedStringDataPath();
            // Listeners are attached before LoadFile so that a signal raised during the call is
            // not missed.
            TextFileLoader.GetSuccessSignal().AddListener(HandleTextFileLoadSuccess);
            TextFileLoader.GetFailureSignal().AddListener(HandleTextFileLoadFailure);
            TextFileLoader.LoadFile(textResourcePath);
        }

        private void HandleTextFileLoadFailure(string message)
        {
            FatalErrorSignal.Dispatch(message);
        }

        private void HandleTextFileLoadSuccess()
        {
            try
            {
                CopyFile();
            }
            catch (System.Exception e)
            {
                // An exception from writing the cache file becomes a fatal error message; Release
                // below still runs, so the command completes either way.
                FatalErrorSignal.Dispatch(e.Message);
            }
            Release();
        }

        private void CopyFile()
        {
            string dataCachePath = FilePaths.GetLocalizedStringDataCachePath();
            VerifyTargetFolderExists();
            FileSystem.WriteAllTextToFile(dataCachePath, TextFileLoader.GetText());
        }

        private void VerifyTargetFolderExists()
        {
            string folderCachePath = FilePaths.GetLocalizedStringFolderCachePath();
            if (!FileSystem.DirectoryExists(folderCachePath))
            {
                FileSystem.CreateDirectory(folderCachePath);
            }
        }
    }
}
