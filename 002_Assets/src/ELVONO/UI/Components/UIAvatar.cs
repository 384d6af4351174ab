/*
 * Shows an avatar in a raw image from either the thumbnail or the full-size URL of an avatar info,
 * reading the file from the download directory when it is there. Missing files are requested from
 * the shared downloader with the URL itself as the id. The static completion event, matched
 * against both URLs, then replays the load. The load waits for OnEnable while the component is
 * inactive, and null data or a failed read shows the default avatar. Border sprite and color come
 * from a config, which Start applies unless an ancestor UIComponent turned applyConfig off.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using ELVONO.UI.Core;
using ELVONO.Models;
using ELVONO.UI.Config;

namespace ELVONO.UI.Components
{
    ///<summary>
    /// Component to show and manage avatar.
    ///</summary>
    public class UIAvatar : UIComponent
    {
        [SerializeField]
        protected Image backgroundImage;
        [SerializeField]
        protected Image maskImage;
        
        [SerializeField]
        protected Image borderImage;
        [SerializeField]
        protected RawImage avatarImage;

        /// <summary>
        /// Is it a thumb that is being download or the HD image
        /// </summary>
        bool _isThumb = false;

        /// <summary>
        /// Should the image be downloaded with priority
        /// </summary>
        bool _isPriority = false;

        /// <summary>
        /// avatar data containing the urls with the images
        /// </summary>
        ELVONOAvatarInfo _avatarInfo;

        /// <summary>
        /// Texture that contains the avatar image
        /// </summary>
        Texture2D _avatarTexture;

        /// <summary>
        /// Coroutine to load the image from the persistent data path
        /// </summary>
        IEnumerator _loadCoroutine;

        /// <summary>
        /// Is the avatar already loaded
        /// </summary>
        bool _isLoaded = false;

        /// <summary>
        /// Should we load the avatar when the component is initialized
        /// </summary>
        private bool _loadOnEnable = false;

        public void UpdateConfiguration(UIAvatarConfig config)
        {
            // The sprite is replaced only when a source name is given, while the color is always
            // applied. A config can therefore recolor the current border without changing its
            // sprite.
            if (!string.IsNullOrEmpty(config.borderImageConfig.source)) {
                borderImage.sprite = Utils.LoadSprite (config.borderImageConfig.source);
            }
            borderImage.color = config.borderImageConfig.color;
        }

        /// <summary>
        /// Loads the the avatar image from the url
        /// </summary>
        /// <param name="avatarInfo"></param>
        /// <param name="isThumb">Is it a thumb that is being download or the HD image</param>
        public void LoadAvatar(ELVONOAvatarInfo avatarInfo, bool isThumb = false, bool priority = false)
        {
            _isThumb = isThumb;
            _isPriority = priority;
            _avatarInfo = avatarInfo;
            // Cleared first so a new call can load even if the previous avatar had finished. Null
            // data sets it back to true at once, so later completions and enables leave the
            // default avatar alone.
            _isLoaded = false;

            if (avatarInfo == null)
            {
                _isLoaded = true;
                Reset ();
                return;
            }

            // For example, with isThumb true only AvatarThumbUrl is used, and the text after its
            // last '/' is looked up in the download directory.
            string url = isThumb ? avatarInfo.AvatarThumbUrl : avatarInfo.AvatarUrl;
            if (string.IsNullOrEmpty(url))
            {
                Reset ();
                return;
            }

            string filename = url.Substring(url.LastIndexOf('/') + 1);
            string filePath = Path.Combine(Utils.GetDownloadDirectoryPath(), filename);

            // Check if it was already downloaded
            bool isDownloaded = File.Exists (filePath);

            if (!isDownloaded) {
                // The URL is passed as both the id and the address, which is why
                // OnCompleteDownload compares ids with the URLs.
                ELVONOResourceDownloader.Download (url, url, shouldSave: true, numberOfAttemps: 1, downloadWithPriority: priority);
            } else if (isActiveAndEnabled && isDownloaded) {
                _loadCoroutine = LoadImage (filePath, filename);
                StartCoroutine (_loadCoroutine);
            } else if(!isActiveAndEnabled && isDownloaded) {
                // Coroutines cannot run on an inactive object, so OnEnable calls LoadAvatar again
                // with the stored values.
                _loadOnEnable = true;
            }
        }

        /// <summary>
        /// Gets the border image instance
        /// </summary>
        /// <returns>Image component responsible for the border</returns>
        public Image GetBorderImage()
        {
            return borderImage;
        }

        /// <summary>
        /// Method to reset the avatar view.
        /// </summary>
        public void Reset()
        {
            // Unity also calls a MonoBehaviour method named Reset when the component is reset in
            // the Inspector, so this can run in the editor.
            avatarImage.texture = Utils.LoadSprite("defaultAvatar").texture;
        }

        /// <summary>
        /// Loads an image into a texture using url
        /// </summary>
        /// <param name="url">Url to use to download the image.</param>
        IEnumerator LoadTexture(string url)
        {
            WWW www = new WWW(url);
            yield return www;
            if (www.isDone && string.IsNullOrEmpty(www.error))
            {
                avatarImage.texture = www.texture;
                UITextureCache.SharedTextureCache().SetCachedTexture(url, www.texture);
            }
            else if (!string.IsNullOrEmpty(www.error))
            {
                Reset();
            }
            www.Dispose();
            www = null;
        }

        /// <summary>
        /// Loads the image into the texture and sets it so its visible
        /// </summary>
        /// <param name="filePath">Path for the file</param>
        IEnumerator LoadImage(string filePath, string filename)
        {
            WWW www = new WWW ("file://" + filePath);

            yield return www;

            if (www.isDone && string.IsNullOrEmpty(www.error))
            {
                // Fills the texture made in Awake. LoadImageIntoTexture resizes it, so one texture
                // serves every avatar this component shows.
                www.LoadImageIntoTexture(_avatarTexture);
                avatarImage.texture = _avatarTexture;
                _isLoaded = true;
            }
            else
            {
                // A failed read shows the default avatar but leaves _isLoaded false, so a later
                // matching completion can load again.
                Reset();
            }

            www.Dispose();
            www = null;
        }

        /// <summary>
        /// Called when there is a new download complete on the downloader
        /// </summary>
        /// <param name="url">Url of the complete download</param>
        private void OnCompleteDownload(string url)
        {
            if (!_isLoaded && _avatarInfo != null)
            {
                // Either URL matching is enough, but the reload uses the stored thumb flag. If
                // isThumb was true and the full-size download completes, the thumbnail path is
                // checked again.
                if (!string.IsNullOrEmpty (_avatarInfo.AvatarThumbUrl) && _avatarInfo.AvatarThumbUrl.Equals (url) ||
                    !string.IsNullOrEmpty (_avatarInfo.AvatarUrl) && _avatarInfo.AvatarUrl.Equals (url)) {
                    LoadAvatar (_avatarInfo, _isThumb, _isPriority);
                }
            }
        }

        #region Unity lifecycle methods

        /// <summary>
        /// Called when Unity Instantiate the component programatically or when the scene starts.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            // Initialize texture
            if (_avatarTexture == null)
            {
                _avatarTexture = new Texture2D(2, 2);
            }
        }

        /// <summary>
        /// Called when Unity start the scene for the first time.
        /// </summary>
        private void Start()
        {
            // Update the configuration for this instance.
            if (applyConfig)
            {
                // This is read in Start because Unity runs Awake for objects loaded together
                // before any of their Start calls, so ancestors have already cleared the flag.
                UpdateConfiguration(UIConfig.avatarConfig);
            }
        }

        /// <summary>
        /// Called when the object is instantiated or the object goes from inactive to active.
        /// </summary>
        private void OnEnable()
        {
            // Subscribed on every enable and removed in OnDisable, so only active avatars react to
            // downloads.
            ELVONOResourceDownloader.OnCompleteDownload += OnCompleteDownload;

            // Only a postponed load is replayed here. An avatar that is already shown or has no
            // data is left as it is.
            if (!_isLoaded && _loadOnEnable && _avatarInfo != null)
            {
                LoadAvatar(_avatarInfo, _isThumb, _isPriority);
            }
        }

        /// <summary>
        /// Called when the object is destroyed or the object goes from active to inactive.
        /// </summary>
        private void OnDisable()
        {
            ELVONOResourceDownloader.OnCompleteDownload -= OnCompleteDownload;

            // Stops an unfinished file read so it cannot change the image while the object is
            // inactive.
            if (_loadCoroutine != null)
            {
                StopCoroutine (_loadCoroutine);
                _loadOnEnable = true;
            }
        }

        #endregion
    }
}
