/*
 * Copies a platform-specific default GATS config from the app's bundled resources to the local
 * file path, but only when no file exists there yet, so an existing local copy is left untouched.
 * OnExecute checks for the file, loads the resource as a TextAsset and rejects a missing asset or
 * empty text. TryCopyText then makes sure the cache folder exists and writes the text. Each
 * failure, including any exception thrown while writing, is reported through FatalErrorSignal
 * instead of propagating.
 */
using System;
using BravoNor.Common;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Application
{
    public class CopyGatsDefaultLocalFileCommand : TimedCommand
    {
        public const string GATS_ANDROID_FILE = "defaultAndroidGatsConfig";
        public const string GATS_IOS_FILE = "defaultIosGatsConfig";

        [Inject]
        public FilePaths FilePaths { private get; set; }

        [Inject]
        public FileSystem FileSystem { private get; set; }

        [Inject]
        public GatsClientInterface GatsClientInterface { private get; set; }

        [Inject]
        public FatalErrorSignal FatalErrorSignal { private get; set; }

        /// <summary>
        /// Only the iPhone player gets the iOS resource; every other platform, the editor included,
        /// gets the Android one.
        /// </summary>
        private string DefaultGatsConfig
        {
            // Returns the resource name for the current platform.
            get { return global::UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer ? GATS_IOS_FILE : GATS_ANDROID_FILE; }
        }

        protected override void OnExecute()
        {
            if (FileSystem.FileExists(GatsClientInterface.GetLocalFilePath()))
            {
                return;
            }
            // The as cast gives null both when no resource has this name and when the resource is
            // not a TextAsset, and the check below catches either case.
            TextAsset asset = Resources.Load(DefaultGatsConfig) as TextAsset;
            if (asset == null)
            {
                FatalErrorSignal.Dispatch("Unable to load default GATS config - no asset");
                return;
            }
            string text = asset.text;
            if (string.IsNullOrEmpty(text))
            {
                FatalErrorSignal.Dispatch("Unable to load default GATS config - empty content");
                return;
            }
            TryCopyText(text);
        }

        private void HandleTextFileLoadFailure(string message)
        {
            FatalErrorSignal.Dispatch(message);
        }

        /// <summary>
        /// Only the exception's message reaches FatalErrorSignal, not its stack trace.
        /// </summary>
        private void TryCopyText(string contents)
        {
            try
            {
                CopyFile(contents);
            }
            catch (Exception ex)
            {
                FatalErrorSignal.Dispatch(ex.Message);
            }
        }

        private void CopyFile(string contents)
        {
            string filePath = GatsClientInterface.GetLocalFilePath();
            // Runs before the write so that the target folder exists first.
            VerifyTargetFolderExists();
            FileSystem.WriteAllTextToFile(filePath, contents);
        }

        private void VerifyTargetFolderExists()
        {
            string directoryPath = FilePaths.GetLocalizedStringFolderCachePath();
            if (!FileSystem.DirectoryExists(directoryPath))
            {
                FileSystem.CreateDirectory(directoryPath);
            }
        }
    }
}
