/*
 * Downloads the chat's pictures (avatars, stickers) one at a time, priority requests first, into
 * the download folder under the last part of their url, and tells every listener the id of each
 * finished download.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

namespace ELVONO.UI.Core
{
    public class ELVONOResourceDownloader : MonoBehaviour
    {
        /// <summary>
        /// One queued download. It stays in the queue until it reaches the front, then is retried
        /// until it succeeds or runs out of attempts.
        /// </summary>
        private class DownloadRequest
        {
            public string id;
            public string url;
            public bool shouldSave;
            /// <summary>
            /// Tries still allowed. Each pass of the retry loop takes one before sending.
            /// </summary>
            public int attempsLeft;
        }

        /// <summary>
        /// Called with the id given to Download once the file is there.
        /// </summary>
        public static Action<string> OnCompleteDownload = delegate { };

        /// <summary>
        /// Host object for the coroutine, made on first use by Instance.
        /// </summary>
        private static ELVONOResourceDownloader s_instance = null;
        /// <summary>
        /// Front first. Priority requests are inserted at index 0, so the latest priority request
        /// runs next.
        /// </summary>
        private static readonly List<DownloadRequest> s_queue = new List<DownloadRequest>();
        /// <summary>
        /// Ids that are queued or downloading. A second Download with the same id is dropped until
        /// the first one finishes or gives up.
        /// </summary>
        private static readonly HashSet<string> s_pendingIds = new HashSet<string>();
        /// <summary>
        /// True while DownloadQueue runs, so only one coroutine ever works the queue.
        /// </summary>
        private static bool s_isDownloading = false;

        /// <summary>
        /// The attempt count is raised to at least 1: with numberOfAttemps 0 or -2 the file is
        /// still tried once, and with 3 it is tried up to three times.
        /// </summary>
        public static void Download(string id, string url, bool shouldSave, int numberOfAttemps, bool downloadWithPriority = false)
        {
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(url) || s_pendingIds.Contains(id))
            {
                return;
            }
            DownloadRequest request = new DownloadRequest
            {
                id = id,
                url = url,
                shouldSave = shouldSave,
                attempsLeft = Math.Max(1, numberOfAttemps)
            };
            s_pendingIds.Add(id);
            if (downloadWithPriority)
            {
                s_queue.Insert(0, request);
            }
            else
            {
                s_queue.Add(request);
            }
            if (!s_isDownloading)
            {
                // A queue that is already being worked just takes the new request; otherwise a
                // worker coroutine starts.
                Instance.StartCoroutine(Instance.DownloadQueue());
            }
        }

        private static ELVONOResourceDownloader Instance
        {
            get
            {
                if (s_instance == null)
                {
                    GameObject go = new GameObject("ELVONOResourceDownloader");
                    // Kept across scene loads so a download in progress is not cut off by a scene
                    // change.
                    DontDestroyOnLoad(go);
                    s_instance = go.AddComponent<ELVONOResourceDownloader>();
                }
                return s_instance;
            }
        }

        private IEnumerator DownloadQueue()
        {
            s_isDownloading = true;
            while (s_queue.Count > 0)
            {
                DownloadRequest request = s_queue[0];
                s_queue.RemoveAt(0);
                bool done = false;
                // Retries at once with no pause until a response has no error or the attempts are
                // used up.
                while (!done && request.attempsLeft > 0)
                {
                    request.attempsLeft--;
                    using (UnityWebRequest www = UnityWebRequest.Get(request.url))
                    {
                        yield return www.SendWebRequest();
                        if (string.IsNullOrEmpty(www.error))
                        {
                            if (request.shouldSave)
                            {
                                // The name is everything after the last '/', so a url ending in
                                // /avatars/42.png is saved as 42.png, and two urls with the same
                                // last part share one file.
                                string filename = request.url.Substring(request.url.LastIndexOf('/') + 1);
                                File.WriteAllBytes(Path.Combine(ELVONO.UI.Utils.GetDownloadDirectoryPath(), filename), www.downloadHandler.data);
                            }
                            done = true;
                        }
                        else
                        {
                            Debug.LogWarning("ELVONO: download failed " + request.url + ": " + www.error);
                        }
                    }
                }
                // The id is freed whether or not the download succeeded, so a failed id can be
                // requested again.
                s_pendingIds.Remove(request.id);
                if (done)
                {
                    // Listeners hear only about successes. A request that used up its attempts
                    // only leaves warnings in the log.
                    OnCompleteDownload(request.id);
                }
            }
            s_isDownloading = false;
        }
    }
}
