/*
 * Reads the pack data file through StringLoader's callback and passes its text, unchanged, to
 * PackDataModel.SetPackData.
 */
using System;
using BravoNor.Core.Data;
using BravoNor.Game;

namespace BravoNor.Application
{
    /// <summary>Loads pack data from json file</summary>
    public class LoadPackDataCommand : TimedCommand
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

        public LoadPackDataCommand()
        {
        }

        /// <summary>
        /// Retain holds the command open until the loader's callback decides how it ends.
        /// </summary>
        protected override void OnExecute()
        {
            Retain();

            string filePath = this.FilePaths.GetPackDataPath();
            StringLoader.LoadAsync(filePath, HandleFileLoaded);
        }
        
        /// <summary>
        /// Release is called only after SetPackData succeeds. A failed load, or an exception from
        /// SetPackData, dispatches a fatal error instead and leaves the command retained, without
        /// calling Fail.
        /// </summary>
        private void HandleFileLoaded (bool success, string text)
        {
            if (success == false)
            {
                this.FatalErrorSignal.Dispatch ("Failed to load PackData.");
                return;
            }

            try 
            {
                string pureKvJson = text;
                this.PackDataModel.SetPackData(pureKvJson);
                Release();
            }
            catch (Exception exception) 
            {
                this.FatalErrorSignal.Dispatch (exception.Message);
            }
        }
    }
}
