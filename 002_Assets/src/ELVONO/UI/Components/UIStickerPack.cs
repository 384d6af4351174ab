/*
 * Shows a sticker pack's title image and forwards taps on the Button on the same object to onClick
 * with the pack data. It always uses the first SD title image. It reads that image from the
 * download directory when present, and otherwise downloads it keyed by the pack's ItemId and
 * reloads when the static completion event reports that id. A spinner covers both the download and
 * the file read.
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
    /// Component that shows the sticker pack image and the title
    /// </summary>
    public class UIStickerPack : UIComponent
    {
        [SerializeField]
        private RawImage packImage;
        [SerializeField]
        private UISpinner spinner;

        /// <summary>
        /// Action called when the sticker pack is pressed
        /// </summary>
        public Action<UIStickerPack, IFIZZStickerPackItem> onClick;

        /// <summary>
        /// Data for the sticker pack
        /// </summary>
        private IFIZZStickerPackItem stickerPack;

        /// <summary>
        /// Texture for the image of the sticker pack
        /// </summary>
        private Texture2D stickerPackTexture;

        /// <summary>
        /// Running load of the pack image from disk
        /// </summary>
        private Coroutine loadImageCoroutine;

        #region Unity Lifecycle

        private void OnEnable()
        {
            // The Button must be on this same GameObject. Adding the listener here and removing it
            // in OnDisable keeps one listener per enabled period.
            transform.GetComponent<Button>().onClick.AddListener(OnPackPressed);
            ELVONOResourceDownloader.OnCompleteDownload += OnCompleteDownload;
        }

        private void OnDisable()
        {
            transform.GetComponent<Button>().onClick.RemoveListener(OnPackPressed);
            ELVONOResourceDownloader.OnCompleteDownload -= OnCompleteDownload;

            spinner.HideSpinner ();
        }

        private void OnDestroy()
        {
            if (stickerPackTexture != null)
            {
                Destroy (stickerPackTexture);
                stickerPackTexture = null;
            }
        }

        #endregion

        #region Public

        /// <summary>
        /// Sets the data for the cell
        /// </summary>
        /// <param name="pack">Data for the sticker pack</param>
        public void SetData(IFIZZStickerPackItem pack)
        {
            // The texture is created on the first SetData and reused for every later pack.
            // LoadImageIntoTexture resizes it to each loaded image.
            if (stickerPackTexture == null)
            {
                stickerPackTexture = new Texture2D (2, 2);
            }

            this.stickerPack = pack;
            LoadPack();
        }

        /// <summary>
        /// Sets if the pack is selected or not
        /// </summary>
        /// <param name="selected">Is the pack selected</param>
        public void SetIsSelected(bool selected)
        {
            var image = base.GetComponent<Image>();
            // This tints the Image on this object, not packImage: light grey (0.94 on each color
            // channel) when selected, white otherwise.
            image.color = selected ? new Color(0.94f, 0.94f, 0.94f, 1) : Color.white;
        }

        #endregion

        #region Private

        #region Callbacks

        /// <summary>
        /// Gets called when the pack is pressed
        /// </summary>
        private void OnPackPressed()
        {
            if (onClick != null) {
                onClick.Invoke (this, stickerPack);
            }
        }

        #endregion

        /// <summary>
        /// Loads the image for this pack
        /// </summary>
        private void LoadPack()
        {
            // Both title lists must be non-empty. Otherwise it returns and the previous image and
            // alpha stay as they were.
            if (stickerPack.SDTitleImages.Count < 1 || stickerPack.HDTitleImages.Count < 1)
            {
                return;
            }

            SetPackAlpha (0f);

            string url = stickerPack.SDTitleImages [0];
            // For example, "titles/pack.png" gives "pack.png".
            string filename = url.Substring (url.LastIndexOf ('/') + 1);
            string filePath = Path.Combine(Utils.GetDownloadDirectoryPath(), filename);

            // Check if it was already downloaded
            bool isDownloaded = File.Exists (filePath);

            if (loadImageCoroutine != null) {
                StopCoroutine (loadImageCoroutine);
                loadImageCoroutine = null;
            }

            if (isDownloaded) {
                // The coroutine is started on this component, so this path requires the component
                // to be active.
                loadImageCoroutine = StartCoroutine (LoadImage (filePath));
            } else {
                spinner.ShowSpinner ();
                // Requested with a single attempt and without priority.
                ELVONOResourceDownloader.Download(stickerPack.ItemId, url, shouldSave: true, numberOfAttemps: 1);
            }
        }

        /// <summary>
        /// Loads the image into the texture and sets it so its visible
        /// </summary>
        /// <param name="filePath">Path for the file</param>
        private IEnumerator LoadImage(string filePath)
        {
            spinner.ShowSpinner ();
            WWW www = new WWW ("file://" + filePath);

            yield return www;

            if (www.isDone && string.IsNullOrEmpty(www.error))
            {
                SetPackAlpha (1f);

                www.LoadImageIntoTexture (stickerPackTexture);
                packImage.texture = stickerPackTexture;
            }

            spinner.HideSpinner ();

            www.Dispose();
            www = null;
        }

        private void SetPackAlpha(float alpha)
        {
            var color = Color.white;
            color.a = alpha;

            packImage.color = color;
        }

        /// <summary>
        /// Called when there is a new download complete on the downloader
        /// </summary>
        /// <param name="id">Id of the complete download</param>
        private void OnCompleteDownload(string id)
        {
            // There is no loaded flag here, so every completion with this ItemId runs LoadPack
            // again, even after the image is shown.
            if (stickerPack != null && stickerPack.ItemId.Equals(id))
            {
                LoadPack();
            }
        }

        #endregion
    }
}
