/*
 * Copies a set of data assets into the cache in two asynchronous steps that share one
 * TextFileLoader. The first step loads the manifest and parses it as a JSON list of relative
 * paths. The second loads each listed asset from its origin path, in list order, and writes its
 * text to the matching cache path. Each step attaches its own listeners before loading and
 * detaches them when done, so only one step reacts to the loader's signals at a time. Index and
 * AssetsToCopy carry the state between the steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Utilities;

namespace BravoNor.Application
{
    /// <summary>Loads a list of assets from a predefined source, and
    /// copies them to the cache directory.</summary>
    public class LoadDataAssetListAndCopyAssetsCommand : HeroesCommand
    {
        /// <summary>
        /// Position in AssetsToCopy of the asset being loaded. It starts at 0 and is advanced after
        /// every asset, whether that asset loaded or failed.
        /// </summary>
        private int Index;
        protected List<string> AssetsToCopy = new List<string>();

        [Inject]
        public TextFileLoader TextFileLoader
        {
            private get;
            set;
        }

        [Inject]
        public FileSystem FileSystem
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
        public JsonClassDeserializationWrapper JsonSerializer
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
        public ChannelLogger Log
        {
            private get;
            set;
        }

        #region Steps

        private readonly ListLoader StepOne = new ListLoader();
        private readonly AssetLoader StepTwo = new AssetLoader();

        #endregion

        public LoadDataAssetListAndCopyAssetsCommand()
        {
        }

        /// <summary>
        /// Retain keeps the command alive across the loader callbacks; the matching Release happens
        /// only once step two has gone past the last asset.
        /// </summary>
        public override void Execute()
        {
            Retain();
            StartStepOne();
        }

        private void StartStepOne()
        {
            StepOne.Execute(this);
        }

        private void StartStepTwo()
        {
            StepTwo.Execute(this);
        }

        #region Private classes

        private class ListLoader
        {
            private LoadDataAssetListAndCopyAssetsCommand Parent;

            public ListLoader()
            {
            }

            /// <summary>
            /// Listeners are attached before LoadFile so that a result signalled during the call
            /// itself still reaches them.
            /// </summary>
            public void Execute(LoadDataAssetListAndCopyAssetsCommand parent)
            {
                Parent = parent;

                string manifestPath = Parent.FilePaths.GetDataAssetManifestPath();
                Parent.TextFileLoader.GetSuccessSignal().AddListener(HandleListLoaded);
                Parent.TextFileLoader.GetFailureSignal().AddListener(HandleListFailed);

                Parent.TextFileLoader.LoadFile(manifestPath);
            }

            private void HandleListLoaded()
            {
                // Detaches step one before step two attaches to the same loader; otherwise every
                // asset loaded in step two would also fire HandleListLoaded.
                RemoveListHandlers();

                try
                {
                    string assetsJSON = Parent.TextFileLoader.GetText();
                    List<string> assets = Parent.JsonSerializer.Deserialize(typeof(List<string>), assetsJSON) as List<string>;
                    // The as-cast yields null both for a JSON null and for JSON that deserializes
                    // to another type, and either case becomes a fatal error. An empty list is
                    // accepted, and step two then releases at once.
                    if ( assets == null )
                    {
                        throw new Exception("LoadDataAssetListAndCopyAssetsCommand: deserialized JSON manifest is null.");
                    }

                    Parent.AssetsToCopy = assets;
                }
                catch (Exception e)
                {
                    Parent.FatalErrorSignal.Dispatch(e.Message);
                    return;
                }

                Parent.StartStepTwo();
            }

            private void HandleListFailed(string message)
            {
                Parent.FatalErrorSignal.Dispatch(message);
                RemoveListHandlers();
            }

            private void RemoveListHandlers()
            {
                Parent.TextFileLoader.GetSuccessSignal().RemoveListener(HandleListLoaded);
                Parent.TextFileLoader.GetFailureSignal().RemoveListener(HandleListFailed);
            }
        }
        
        private class AssetLoader
        {
            private LoadDataAssetListAndCopyAssetsCommand Parent;

            public AssetLoader()
            {
            }

            public void Execute(LoadDataAssetListAndCopyAssetsCommand parent)
            {
                Parent = parent;
                Parent.TextFileLoader.GetSuccessSignal().AddListener(HandleAssetLoaded);
                Parent.TextFileLoader.GetFailureSignal().AddListener(HandleAssetFailed);

                LoadAssetAt(Parent.Index);
            }

            /// <summary>
            /// Loads the next asset, or once the index reaches the count, detaches and releases.
            /// Example with three assets: indices 0, 1 and 2 are loaded, and the call with 3 ends
            /// the command.
            /// </summary>
            private void LoadAssetAt(int index)
            {
                if ( Parent.Index < Parent.AssetsToCopy.Count )
                {
                    string datumPath = Parent.AssetsToCopy[index];
                    string assetPath = Parent.FilePaths.GetDataAssetOriginPath(datumPath);
                    Parent.TextFileLoader.LoadFile(assetPath);
                }
                else
                {
                    RemoveAssetHandlers();
                    Parent.Release();
                }
            }

            /// <summary>
            /// Copy errors are only logged, and the index advances either way, so one bad asset
            /// does not stop the rest. The pre-increment means the next load sees the new index.
            /// </summary>
            private void HandleAssetLoaded()
            {
                try
                {
                    CopyDataAssetToCache();
                }
                catch (Exception ex)
                {
                    Parent.Log.LogError("ASSET_TASK", ex.Message);
                }
                
                LoadAssetAt(++Parent.Index);
            }

            /// <summary>
            /// Parent.Index still names the asset just loaded, because the increment happens only
            /// after this returns. The cache path is derived from the manifest entry, not from the
            /// origin path.
            /// </summary>
            private void CopyDataAssetToCache()
            {
                string dataText = Parent.TextFileLoader.GetText();
                string assetPath = Parent.AssetsToCopy[Parent.Index];
                string cachePath = Parent.FilePaths.GetDataAssetCachePath(assetPath);
                VerifyAssetDataCachePathExists(cachePath);
                Parent.FileSystem.WriteAllTextToFile(cachePath, dataText);
            }

            /// <summary>
            /// Creates the parent directory only when it is missing, so that the write that follows
            /// has a directory to write into.
            /// </summary>
            private void VerifyAssetDataCachePathExists(string destinationPath)
            {
                string dataDirectory = Path.GetDirectoryName(destinationPath);
                if (Parent.FileSystem.DirectoryExists(dataDirectory) == false)
                {
                    Parent.FileSystem.CreateDirectory(dataDirectory);
                }
            }

            /// <summary>
            /// A failed asset load is logged and skipped in the same way as a failed copy.
            /// </summary>
            private void HandleAssetFailed(string message)
            {
                Parent.Log.LogError("ASSET_TASK", message);
                LoadAssetAt(++Parent.Index);
            }

            private void RemoveAssetHandlers()
            {
                Parent.TextFileLoader.GetSuccessSignal().RemoveListener(HandleAssetLoaded);
                Parent.TextFileLoader.GetFailureSignal().RemoveListener(HandleAssetFailed);
            }
        }
        #endregion
    }
}
