/*
 * One asset to fetch, with its local path, URL, expected size and MD5. DownloadTry streams the
 * file to disk, polls its progress every 0.1 seconds to feed GameInit's progress and
 * Indexer.DownloadCurrent, and then checks the hash. Network errors and hash mismatches are
 * retried, and the error callback fires if the last request failed or the hash did not match.
 */
using System;
using System.Collections;
using system.init;
using UnityEngine;
using UnityEngine.Networking;
using Debug = UnityEngine.Debug;
using Path = System.IO.Path;
using Directory = System.IO.Directory;
using utils;

namespace ui.scene.splashLoader.indexer
{
    public class UploadedAsset
    {
        /// <summary>
        /// The loop runs i from 0 to 3, which is at most four attempts; the last attempt skips the
        /// retry checks.
        /// </summary>
        private const int DL_TRY_COUNT = 3;
        private readonly string _fileLocalPath;
        public readonly int Size;
        private readonly string _hash;
        
        public UploadedAsset(string fileLocalPath, string remoteUrl, int size, string hash)
        {
            _fileLocalPath = fileLocalPath;
            RemoteUrl = remoteUrl;
            _hash = hash;
            Size = size;
        }

        public string RemoteUrl { get; private set; }

        public IEnumerator DownloadTry(double progressSlice, Action error)
        {
            Debug.Log("Start download: " + RemoteUrl);

            var fileDirPath = Path.GetDirectoryName(_fileLocalPath);
            var sliceValue = 0d;
            if (!Directory.Exists(fileDirPath))
            {
                Directory.CreateDirectory(fileDirPath);
            }

            // Indexer passes an absolute path, and Path.Combine returns a rooted second path
            // unchanged, so this is the same file that is hashed below.
            var path = Path.Combine(Application.persistentDataPath, _fileLocalPath);

            var hashChecked = false;

            var waitTime = 1000;
            var uwr = MakeRequest(path);
            var downloadedSize = 0;
            for (var i = 0; i <= DL_TRY_COUNT; i++)
            {
                var passedTime = Time.realtimeSinceStartup;
                uwr.SendWebRequest();

                while (!uwr.isDone)
                {
                    // Only the change since the last poll is credited; with a slice of 0.25 at 40%
                    // done, the credits add up to 0.1.
                    var newValue = uwr.downloadProgress * progressSlice;
                    var diff = newValue - sliceValue;
                    GameInit.Instance.Progress.IncProgress(ProgressPartType.DownloadAssets, diff);
                    sliceValue = newValue;
                    // dlSize is Size times diff, truncated to an int, and it is added to the
                    // shared counter only while downloadedSize is below Size.
                    var dlSize = (int) (Size * diff);
                    if (downloadedSize < Size)
                    {
                        Indexer.DownloadCurrent += dlSize;
                    }
                    
                    downloadedSize += dlSize;
                    yield return new WaitForSeconds(0.1f);
                }

                var md5 = IndexerUtils.CalculateMd5(_fileLocalPath);
                hashChecked = md5 == _hash;

                if (i < DL_TRY_COUNT)
                {
                    if (uwr.isNetworkError)
                    {
                        Debug.Log("Fail on try(" + (i + 1) + ") to download asset file: " + RemoteUrl);
                        uwr.Dispose();
                        // The wait happens only if the failure came within 0.15 seconds. waitTime
                        // grows by 500 ms per failure (1500, 2000, 2500), and integer division
                        // turns these into 1, 2 and 2 seconds.
                        passedTime = Time.realtimeSinceStartup - passedTime;
                        waitTime += 500;
                        if (passedTime < 0.15)
                        {
                            yield return new WaitForSeconds(waitTime / 1000);
                        }
                        uwr = MakeRequest(path);
                        Indexer.DownloadCurrent -= downloadedSize;
                        continue;
                    }

                    // A hash mismatch retries at once with a new request, without any wait.
                    if (!hashChecked)
                    {
                        Debug.LogError("Checking md5: " + md5 + " / " + _hash);
                        uwr.Dispose();
                        uwr = MakeRequest(path);
                        continue;
                        
                    }
                }

                // Tops DownloadCurrent up to Size. sdiff/Size is integer division, so with nothing
                // counted val is slice minus sliceValue, while with 400 of 1000 counted it is 0
                // and val is negative, so nothing is added.
                var sdiff = Size - downloadedSize;
                Indexer.DownloadCurrent += Size - downloadedSize;
                if (sdiff > 0)
                {
                    var val = (sdiff / Size) * progressSlice - sliceValue;
                    if (val > 0)
                    {
                        GameInit.Instance.Progress.IncProgress(ProgressPartType.DownloadAssets, val);
                    }
                }

                GameInit.Instance.Progress.IncProgress(ProgressPartType.DownloadAssets, 0);
                yield return new WaitForSeconds(0.1f);
                break;
            }

            // uwr is the last request made; the callback also fires on success if the hash never
            // matched.
            if (uwr.isNetworkError || uwr.isHttpError)
            {
                Debug.LogError(uwr.error);
                error();
                Debug.Log("File download fail");
            }
            else
            {
                Debug.Log("File successfully downloaded and saved to " + path);
                if (!hashChecked) error();
            }
        }

        /// <summary>
        /// A fresh request is built for each attempt, since a UnityWebRequest cannot be sent twice.
        /// It has a 120-second timeout and writes the body straight to path.
        /// </summary>
        private UnityWebRequest MakeRequest(string path)
        {
            return new UnityWebRequest(RemoteUrl, UnityWebRequest.kHttpVerbGET)
            {
                timeout = 120,
                downloadHandler = new DownloadHandlerFile(path)
            };
        }
    }
}
