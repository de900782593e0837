/*
 * Gets the asset index location from the server. It downloads the index JSON when the stored URL
 * differs or the file is missing, then downloads in parallel every listed asset whose local MD5
 * differs. After that it records the index URL, loads the game library from lib.json, sets the
 * language and loads the requested packs, moving the progress stages in that order. CheckHalt
 * after each network step ends the load once any error is recorded. DownloadCurrent and
 * DownloadTotal are shared with UploadedAsset and the loader message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using api;
using system;
using system.init;
using system.localization;
using system.storage;
using ui.assets;
using ui.scene.splashLoader.indexer;
using utils;
using utils.lang;
using utils.SimpleJSON;
using UiR = api.R;
using Application = UnityEngine.Application;
using Debug = UnityEngine.Debug;
using WaitUntil = UnityEngine.WaitUntil;
using WWW = UnityEngine.WWW;

namespace ui.scene.splashLoader
{
    public static class Indexer
    {
        private static readonly string _indexUrl;
        private static readonly string _assetsRelativeUrl;
        public static int DownloadCurrent;
        public static int DownloadTotal;
        public static bool HasErrors;

        /// <summary>
        /// On success both wrappers are filled. On RPC failure it only logs and leaves them as they
        /// were; no GameInit error is recorded, so the following CheckHalt does not halt.
        /// </summary>
        private static IEnumerator GetIndexer(Wrapper<string> indexerUrl, Wrapper<string> relativeUrl)
        {
            var done = false;
            api.R.Indexer(delegate(UiR.IndexerResponse response) {
                indexerUrl.Value = response.IndexerUrl;
                relativeUrl.Value = response.RelativeUrl;
                done = true;
            }, delegate(RpcError err) {
                Debug.LogError("GetIndexerFail");
                done = true;
            });
            // done is set in both callbacks, so the wait ends on success or on failure.
            yield return new WaitUntil(() => done);
        }

        private static bool _needDownloadIndexer = true;
        private static bool _needUpdateAssets = true;
        /// <summary>
        /// Set by DownloadIndexer and read after the asset downloads to decide whether to store the
        /// index URL.
        /// </summary>
        private static bool _indexerDownloadFailed;

        
        public static IEnumerator ProcessIndexer(string[] packs, CoroutineHelper helper)
        {
            // Reset on each run because UploadedAsset adds to it during downloads.
            DownloadCurrent = 0;
            var actualIndexerUrl = new Wrapper<string>();
            var assetsRelativeUrl = new Wrapper<string>();
            var gameInit = GameInit.Instance;
            L.InitLocal();
            gameInit.Progress.StageChangeTo(ProgressPartType.GetIndexer, ProgressPartType.Null, true);

            yield return GetIndexer(actualIndexerUrl, assetsRelativeUrl);
            gameInit.CheckHalt();
            Debug.Log("Got indexer " + actualIndexerUrl.Value);
            var remoteIndexUrl = LocalStorage.RemoteIndexUrl;
            var indexerLocalPath = Application.persistentDataPath + "/asset.index.json";
            // The index is downloaded again when the stored URL differs from the server's or the
            // local file is missing.
            var needDownloadIndexer = remoteIndexUrl != actualIndexerUrl.Value || !File.Exists(indexerLocalPath);

            // A disable_indexer file in persistent data turns off asset updates, and, when a local
            // index already exists, also skips the index download.
            var noUpdateFile = Application.persistentDataPath + "/disable_indexer";
            var needUpdateAssets = !File.Exists(noUpdateFile);
            if (File.Exists(noUpdateFile) && File.Exists(indexerLocalPath))
                needDownloadIndexer = false;
            gameInit.Progress.StageChangeTo(ProgressPartType.DownloadIndexer, ProgressPartType.GetIndexer, true);
            if (needDownloadIndexer)
                yield return DownloadIndexer(actualIndexerUrl.Value, indexerLocalPath);
            else
                gameInit.Progress.MoveTotalProgress(ProgressPartType.DownloadIndexer, ProgressPartType.DownloadAssets);
            gameInit.CheckHalt();
            JSONNode indexer;
            // A read or parse failure records SomethingWentWrong and ends this coroutine before
            // any later stage runs.
            try
            {
                var jsonSource = File.ReadAllText(indexerLocalPath);
                indexer = JSON.Parse(jsonSource);
            }
            catch (Exception)
            {
                Debug.LogError("ParseJsonFail");
                gameInit.Error(GameInit.ErrorStateType.SomethingWentWrong);
                yield break;
            }
            var relativePath = Application.persistentDataPath + "/assets/";
            var toUpload = new List<UploadedAsset>();
            var fullSize = 0;
            var requiredFullSize = 0;
 
            foreach (var fileData in indexer["files"].AsArray)
            {
                var localPath = relativePath + fileData["name"].Value;
                // Entries whose name resolves outside the assets folder, such as "../x", are
                // skipped and not counted in either size.
                if (!IsInsideFolder(relativePath, localPath))
                {
                    Debug.LogError("Asset path outside assets folder: " + fileData["name"].Value);
                    continue;
                }

                var doLoad = true;
                // Existing files are compared by MD5; files that are missing are always marked for
                // loading.
                if (File.Exists(localPath))
                {
                    var correctHash = fileData["hash"].Value;
                    var hash = IndexerUtils.CalculateMd5(localPath);

                    doLoad = correctHash != hash;
                }

                // requiredFullSize counts every accepted entry, while fullSize counts only the
                // entries to be downloaded.
                requiredFullSize += fileData["size"].AsInt;
                if (!needUpdateAssets) doLoad = false;
                if (!doLoad) continue;
                var url = assetsRelativeUrl.Value + "/" + (string) fileData["remoteRelativePath"];
                toUpload.Add(new UploadedAsset(localPath, url, fileData["size"].AsInt, fileData["hash"].Value));
                fullSize += fileData["size"].AsInt;
            }

            DownloadTotal = fullSize;

            // This is integer division. With 1000 bytes required and 300 to download it gives
            // 700/1000 = 0; with nothing to download it gives 1.
            var mProgress = requiredFullSize > 0 ? (requiredFullSize - fullSize) / requiredFullSize : 0;
            // With non-negative sizes this runs whenever requiredFullSize is positive.
            if (mProgress > 0 || fullSize > 0)
                gameInit.Progress.MoveProgress(ProgressPartType.DownloadAssets, ProgressPartType.LoadAssets, mProgress);
            gameInit.Progress.StageChangeTo(ProgressPartType.DownloadAssets, ProgressPartType.DownloadIndexer, true);

            if (toUpload.Count > 0)
                yield return helper.Parallel(toUpload.Select(a => DownloadFile(a, a.Size / (double) fullSize)).ToArray());


            gameInit.CheckHalt();
            // The URL is stored unless a fresh index download failed, so the next launch compares
            // against the older URL and tries the download again.
            if (!(needDownloadIndexer && _indexerDownloadFailed))
                LocalStorage.RemoteIndexUrl = actualIndexerUrl.Value;
            gameInit.Progress.StageChangeTo(ProgressPartType.InitLib, ProgressPartType.DownloadAssets, false);

            yield return InitLib();
            gameInit.Progress.StageChangeTo(ProgressPartType.SetLanguage, ProgressPartType.InitLib, true);

            L.SetLanguage();
            gameInit.Progress.StageChangeTo(ProgressPartType.LoadAssets, ProgressPartType.SetLanguage, true);
            

            yield return AssetManager.Load(packs, helper);
            gameInit.Progress.CompleteStage(ProgressPartType.LoadAssets);

            Debug.Log("Indexer done");
        }

        /// <summary>
        /// Records a Network error on failure while the other parallel downloads continue.
        /// </summary>
        private static IEnumerator DownloadFile(UploadedAsset file, double progressSlice)
        {
            yield return file.DownloadTry(progressSlice, delegate
            {
                Debug.LogError("DownloadFile: " + file.RemoteUrl);
                GameInit.Instance.Error(GameInit.ErrorStateType.Network);
            });
        }

        /// <summary>
        /// The response is decoded as UTF-8 and written over the local index. On error it sets the
        /// failure flag and records Network, and the caller's CheckHalt then stops the load.
        /// </summary>
        private static IEnumerator DownloadIndexer(string url, string localPath)
        {
            Debug.Log("Start download indexer  at " + UnityEngine.Time.realtimeSinceStartup);
            _indexerDownloadFailed = false;

            var www = new WWW(url);
            yield return www;

            if (www.error == null)
            {
                var df = Encoding.UTF8.GetString(www.bytes);
                File.WriteAllText(localPath, df);
                www.Dispose();
                yield break;
            }

            Debug.Log(www.error);
            _indexerDownloadFailed = true;
            GameInit.Instance.Error(GameInit.ErrorStateType.Network);
            Debug.Log("End download indexer  at " + UnityEngine.Time.realtimeSinceStartup);

            yield return null;
        }

        /// <summary>
        /// Parse failures and GameState initialisation failures record SomethingWentWrong instead
        /// of throwing.
        /// </summary>
        private static IEnumerator InitLib()
        {
            var libJsonData = File.ReadAllText(Application.persistentDataPath + "/assets/lib/lib.json");
            try
            {
                state.GameState.InitFromLib(new library.root.LibRoot(JSON.Parse(libJsonData)));
            }
            catch (Exception e)
            {
                Debug.LogWarning("Lib Update error: " + e.Message + "\n" + e.StackTrace);
                GameInit.Instance.Error(GameInit.ErrorStateType.SomethingWentWrong);
            }

            yield return null;
        }

        private static IEnumerator CatchableIEnumerator()
        {
            yield return null;
        }

        /// <summary>
        /// Both paths are resolved to full paths and compared by ordinal prefix, so
        /// ".../assets/../lib.json" resolves outside the folder and fails.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            var basePath = Path.GetFullPath(baseFolder);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) &&
                !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                // The trailing separator stops a sibling such as "assets2" from matching the
                // "assets" prefix.
                basePath += Path.DirectorySeparatorChar;
            }
            var fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(basePath, StringComparison.Ordinal);
        }
    }
}
