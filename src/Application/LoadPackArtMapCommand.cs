/*
 * Reads the pack art map file through StringLoader's callback and hands its text, unchanged, to
 * PackDataModel.SetPackArtMapData.
 */
using System;
using BravoNor.Core.Data;
using BravoNor.Game;

namespace BravoNor.Application
{
    /// <summary>Loads pack art map from json file</summary>
    public class LoadPackArtMapCommand : TimedCommand
    {
        [Inject]
        public StringLoader StringLoader
        {
            private get;
            set;
        }

        [Inject]
        public FilePaths FilePaths
        {
            private get;
            set;
        }

        [Inject]
        public FatalErrorSignal FatalErrorSignal
        {
            private get;
            set;
        }

        [Inject]
        public PackDataModel PackDataModel
        {
            private get;
            set;
        }

        public LoadPackArtMapCommand()
        {
        }

        /// <summary>
        /// Retain keeps the command alive until HandleFileLoaded runs, because the result arrives
        /// through that callback.
        /// </summary>
        protected override void OnExecute()
        {
            Retain();

            string filePath = this.FilePaths.GetPackArtMapPath();
            StringLoader.LoadAsync(filePath, HandleFileLoaded);
        }

        /// <summary>
        /// When loading fails, a fatal error is dispatched and the method returns without calling
        /// Release. When SetPackArtMapData throws, the message is dispatched as fatal and Fail is
        /// called. Release then still runs, just as it does on success.
        /// </summary>
        private void HandleFileLoaded (bool success, string text)
        {
            if (success == false)
            {
                this.FatalErrorSignal.Dispatch ("Failed to load PackArtMap.");
                return;
            }

            try 
            {
                string pureKvJson = text;
                this.PackDataModel.SetPackArtMapData(pureKvJson);
            }
            catch (Exception exception) 
            {
                this.FatalErrorSignal.Dispatch (exception.Message);
                Fail();
            }

            Release();
        }
    }
}
