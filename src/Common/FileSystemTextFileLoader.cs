/*
 * Loads text through the injected file system into Text and then dispatches the success signal;
 * any exception instead dispatches the failure signal with its message and leaves Text unchanged.
 */
using System;
using BravoNor.Utilities;

namespace BravoNor.Common
{
    public class FileSystemTextFileLoader : TextFileLoader
    {
        public FileSystemTextFileLoader()
        {
        }

		[Inject]
		public FileSystem FileSystem { private get; set; }

        public override void LoadFile(string path)
        {
            try
            {
                Text = FileSystem.LoadFile(path);
            }
            catch (Exception e)
            {
                FailureSignal.Dispatch(e.Message);
                return;
            }

            SuccessSignal.Dispatch();
        }
    }
}
