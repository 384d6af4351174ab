/*
 * Shows one sticker in a raw image, using the first HD or SD URL from the sticker data and reading
 * that file from the download directory when it is already on disk. When the file is missing it
 * asks the shared downloader for it, keyed by the sticker id, and shows a spinner. The static
 * completion event then reports that id and the load runs again. Reading happens in a coroutine,
 * so it starts only while the component is active and is otherwise postponed to OnEnable. Taps on
 * the optional button go to onClick with the current sticker data.
 */
using System;
using System.IO;
using System.Collections;
using ELVONO.UI.Core;
using UnityEngine;
using UnityEngine.UI;
using ELVONO.Models;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// Component to show sticker images
    /// </summary>
    public class UISticker : UIComponent
    {
        [SerializeField]
        private RawImage stickerImage;
        [SerializeField]
        private Button stickerButton;
        [SerializeField]
        private UISpinner spinner;

        /// <summary>
        /// Action called when pressing the sticker
        /// </summary>
        public Action<UISticker, IFIZZSticker> onClick;

        /// <summary>
        /// Data for the sticker
        /// </summary>
        private IFIZZSticker sticker;

        /// <summary>
        /// Texture containing the image of the sticker
        /// </summary>
        private Texture2D stickerTexture;

        /// <summary>
        /// Is the sticker on high or standard definition mode
        /// </summary>
        private bool isHD;

        /// <summary>
        /// Should the image be downloaded with priority
        /// </summary>
        private bool isPriority;

        /// <summary>
        /// Coroutine used to load the image from the persistent data path
        /// </summary>
        private IEnumerator loadCoroutine;

        /// <summary>
        /// Is the sticker already load
        /// </summary>
        private bool isLoaded = false;

        /// <summary>
        /// Should we load the sticker when the component is initialized
        /// </summary>
        private bool loadOnEnable = false;

        #region Unity Lifecycle

        private void OnEnable()
        {
            if (stickerButton != null) {
                stickerButton.onClick.AddListener (OnStickerPressed);
            }

            // The event is static, so the handler must be removed in OnDisable. Otherwise
            // completions would keep reaching disabled components.
            ELVONOResourceDownloader.OnCompleteDownload += OnCompleteDownload;

            if (!isLoaded && loadOnEnable)
            {
                loadOnEnable = false;

                SetData(sticker, isHD, isPriority);
            }
        }

        private void OnDisable()
        {
            if (stickerButton != null) {
                stickerButton.onClick.RemoveListener (OnStickerPressed);
            }

            ELVONOResourceDownloader.OnCompleteDownload -= OnCompleteDownload;

            loadOnEnable = !isLoaded && sticker != null;
            // The spinner is hidden here because a stopped coroutine never reaches its own
            // HideSpinner.
            spinner.HideSpinner ();
            StopCoroutines ();
        }

        #endregion

        #region Public

        /// <summary>
        /// Sets the data for the cell
        /// </summary>
        /// <param name="data">Data for the sticker</param>
        public void SetData(IFIZZSticker data, bool showHD, bool priority = false)
        {
            if (data == null)
            {
                sticker = null;
                LoadDefaultSticker();
                return;
            }

            // If it is the same sticker don't update it
            if (sticker != null && sticker.StickerId.Equals(data.StickerId) && isLoaded)
            {
                // Only the id and isLoaded are compared, so a later call with a different showHD
                // or priority keeps the current image. For example, SetData(s, false) followed by
                // SetData(s, true) leaves the SD image.
                return;
            }

            // These are stored before LoadSticker because it reads them, and OnEnable and
            // OnCompleteDownload replay the load from the stored values.
            isHD = showHD;
            isPriority = priority;
            sticker = data;

            isLoaded = false;

            LoadSticker();
        }

        #endregion

        #region Private

        /// <summary>
        /// Loads the image for this sticker
        /// </summary>
        private void LoadSticker()
        {
            // A sticker needs at least one SD and one HD URL. With either list empty the default
            // sticker is shown, whichever quality was asked for.
            if (sticker.SDImages.Count < 1 || sticker.HDImages.Count < 1)
            {
                LoadDefaultSticker ();
                return;
            }

            if (stickerTexture == null)
            {
                // One texture per component is reused by every later load. LoadImageIntoTexture
                // resizes it to the image, so 2x2 is only a starting size.
                stickerTexture = new Texture2D (2, 2);
            }

            SetStickerAlpha (0f);

            string url = isHD ? sticker.HDImages [0] : sticker.SDImages [0];
            // The file name is the text after the last '/', so "packs/smile.png" gives
            // "smile.png". With no '/', LastIndexOf returns -1 and the whole URL is used.
            string filename = url.Substring (url.LastIndexOf ('/') + 1);
            string filePath = Path.Combine(Utils.GetDownloadDirectoryPath(), filename);

            // Check if it was already downloaded
            bool isDownloaded = File.Exists (filePath);

            if (!isDownloaded) {
                // Only one attempt is requested. When OnCompleteDownload later sees this sticker
                // id, it calls LoadSticker again, which now finds the file and takes the next
                // branch.
                ELVONOResourceDownloader.Download (sticker.StickerId, url, shouldSave: true, numberOfAttemps: 1, downloadWithPriority: isPriority);
                spinner.ShowSpinner ();
            } else if (isActiveAndEnabled && isDownloaded) {
                StopCoroutines ();
                loadCoroutine = LoadImage (filePath, filename);
                StartCoroutine (loadCoroutine);
            } else if(!isActiveAndEnabled && isDownloaded) {
                loadOnEnable = true;
            }
        }

        /// <summary>
        /// Loads the default sticker
        /// </summary>
        private void LoadDefaultSticker()
        {
            // Marking it loaded here keeps a later completion for this sticker id from replacing
            // the default image.
            isLoaded = true;
            SetStickerAlpha (1f);

            stickerImage.texture = Utils.LoadSprite("defaultSticker").texture;
        }

        #region Callbacks

        /// <summary>
        /// Gets called when the sticker is pressed
        /// </summary>
        private void OnStickerPressed()
        {
            if (onClick != null) {
                onClick.Invoke (this, sticker);
            }
        }

        /// <summary>
        /// Stops the coroutines
        /// </summary>
        private void StopCoroutines()
        {
            if (loadCoroutine != null) {
                StopCoroutine (loadCoroutine);
            }
        }

        #endregion

        /// <summary>
        /// Loads the image into the texture and sets it so its visible
        /// </summary>
        /// <param name="filePath">Path for the file</param>
        private IEnumerator LoadImage(string filePath, string filename)
        {
            WWW www = new WWW ("file://" + filePath);

            spinner.ShowSpinner ();
            yield return www;

            spinner.HideSpinner ();

            // isLoaded becomes true only on a read without error, so a failed read leaves the
            // sticker open to a later load.
            if (www.isDone && string.IsNullOrEmpty(www.error))
            {
                SetStickerAlpha (1f);

                www.LoadImageIntoTexture (stickerTexture);
                stickerImage.texture = stickerTexture;
                isLoaded = true;
            }

            www.Dispose();
            www = null;
        }

        private void SetStickerAlpha(float alpha)
        {
            var color = Color.white;
            color.a = alpha;

            stickerImage.color = color;
        }

        /// <summary>
        /// Called when there is a new download complete on the downloader
        /// </summary>
        /// <param name="id">Id of the complete download</param>
        private void OnCompleteDownload(string id)
        {
            // Every completed download reaches every enabled sticker, so the id comparison picks
            // out this one.
            if (!isLoaded && sticker != null && sticker.StickerId.Equals(id))
            {
                LoadSticker();
            }
        }

        #endregion
    }
}
