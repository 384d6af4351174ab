/*
 * Keeps at most one active loader screen and sets music and sound state around it. ShowLoader
 * builds a controller for the requested type and destroys any previous one. It then sets music to
 * 0.7, applies the sound mute flag and can run the loader's Show coroutine. HideLoader restores
 * audio, picks the background track and hides the loader. Progress updates and forced destruction
 * go to whichever loader is active.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Assets.Entities
{
    public class LoadersManager
    {
        public enum LoaderType
        {
            Default = 0,
            Bundles = 1,
            Friends = 2,
            AnimatedLeaves = 3,
        }

        public LoaderBaseController ActiveLoader { get; private set; }

        public LoadersManager()
        {

        }

        public IEnumerator ShowLoader(LoaderType type, bool automaticShow = true, bool muteSounds = true)
        {
            LoaderBaseController loader = null;

            switch (type)
            {
                case LoaderType.AnimatedLeaves:
                    loader = new AnimatedLoaderController();
                    break;
                case LoaderType.Bundles:
                    loader = new BundleLoaderController();
                    break;
                case LoaderType.Friends:
                    loader = new FriendLoaderController();
                    break;
                // Any value outside the named cases, such as a cast integer, falls through to the
                // default controller.
                case LoaderType.Default:
                default:
                    loader = new DefaultLoaderController();
                    break;
            }

            if (loader != null)
            {
                // The old loader is destroyed rather than hidden before the new one takes its
                // place.
                if (ActiveLoader != null)
                {
                    ActiveLoader.Destroy();
                }

                ActiveLoader = loader;

                Toolbox.Instance.MusicManager.MusicVolume = 0.7f;
                Toolbox.Instance.MusicManager.MuteMusic(false);
                Toolbox.Instance.MusicManager.MuteSounds(muteSounds);

                // With automaticShow false, the caller has to run Show on ActiveLoader itself.
                if (automaticShow)
                {
                    yield return loader.Show();
                }
            }
        }

        public void HideLoader(Action callback = null)
        {
            Toolbox.Instance.MusicManager.MusicVolume = 1;
            Toolbox.Instance.MusicManager.MuteMusic(false);
            Toolbox.Instance.MusicManager.MuteSounds(false);
            Toolbox.Instance.MusicManager.Pause(false);
            Toolbox.Instance.MusicManager.ChangeBackgroundMusic((Toolbox.Instance.isTlenFarmModeActive) ? MusicManager.BackgroundSoundType.TlenBackgroundMusic : MusicManager.BackgroundSoundType.MainBackgroundMusic, true);
            Toolbox.Instance.MusicManager.EnableBackgroundMusicChanging(true);

            // If no loader is active the callback is never invoked, though audio is still
            // restored.
            if (ActiveLoader != null)
            {
                ActiveLoader.Hide(callback);
            }

            // Cleared right after Hide is called, without waiting for the loader to finish hiding.
            ActiveLoader = null;
        }

        public void ChangeActiveLoaderProgress(float progress)
        {
            if (ActiveLoader != null)
            {
                ActiveLoader.Progress = progress;
            }
        }

        public void DestroyActiveLoader()
        {
            if (ActiveLoader != null)
            {
                ActiveLoader.Destroy();
            }

            ActiveLoader = null;
        }
    }
}
