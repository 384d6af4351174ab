/*
 * Base loader screen that shows the default loader view with a text cloud and a steady stream of
 * clickable clouds. The constructor loads the screen, binds the text cloud's texture and spawns
 * the first cloud. Each spawn tweens its cloud from the spawn pivot to the kill pivot, then starts
 * a coroutine that spawns the next one after a random delay, until StopInteractiveTimer. Clouds
 * are stored in a dictionary under a running counter, so each tween's completion can remove its
 * own entry. Show and Hide fade the content and the white underlay in overlapping steps. Destroy
 * releases every cloud, the text cloud and the timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

namespace Assets.Entities
{
    public abstract class LoaderWithInteractiveCloudsController : LoaderBaseController
    {
        /// <summary>
        /// Pairs a cloud's render rig with the UI object that shows it, so both are released
        /// together; null parts are skipped.
        /// </summary>
        private class InteractiveCloud
        {
            public InteractiveCloudLoaderRenderToTexture Renderer;
            public GameObject Drawer;

            public void Destroy()
            {
                if (Renderer != null)
                {
                    Renderer.Destroy();
                }

                if (Drawer != null)
                {
                    NGUITools.Destroy(Drawer);
                }
            }
        }

        /// <summary>
        /// Upper bound of the random spawn delay. The lower bound is a fixed 3 s, so a new cloud
        /// appears every 3 to 6 s.
        /// </summary>
        private const float _timeBetweenInteractiveClouds = 6f;

        private const float _timeForFlyingIntercativeCloud = 8f;

        private const float _maxOffsetForSpawnXPosition = 15f;

        private const float _closeHideTime = 1.5f;

        private TextCloudLoaderRenderToTexture _textCloudController;

        private GameObject _interactiveCloudPrefab;

        private Dictionary<int, InteractiveCloud> _interactiveClouds;

        private Coroutine _spawnInteractiveCloudsTimer;

        private int _interactiveCloudsCounter;

        protected DefaultLoaderView _view;

        private Sequence _openCloseSequence;

        public LoaderWithInteractiveCloudsController()
        {
            // The screen is created under the UI root, then detached, and kept inactive until
            // Show.
            GameObject = NGUITools.AddChild(Toolbox.Instance.UIRoot.gameObject, Resources.Load<GameObject>("DefaultLoaderScreen"));
            GameObject.transform.parent = null;
            _interactiveCloudPrefab = Resources.Load<GameObject>("LoaderInteractiveCloudDrawer");
            _interactiveCloudsCounter = 0;
            _view = GameObject.GetComponent<DefaultLoaderView>();

            if (_view != null)
            {
                _textCloudController = new TextCloudLoaderRenderToTexture();
                _view.TextCloudTexture.mainTexture = _textCloudController.RenderTexture;
                _interactiveClouds = new Dictionary<int, InteractiveCloud>();
                GenerateNewInteractiveCloud();
            }

            GameObject.SetActive(false);
        }

        public override IEnumerator Show()
        {
            if (GameObject != null)
            {
                GameObject.SetActive(true);
            }

            // The fade runs only once content is loaded. Both layers start transparent and base
            // Show runs first. Then the underlay fades in over 1.5 s and the content from 0.75 s,
            // ending at 2.25 s.
            if (_view != null && Toolbox.Instance.ContentIsLoaded)
            {
                _view.MainContentContainer.alpha = 0f;
                _view.WhiteUnderground.alpha = 0f;
                yield return Toolbox.Instance.StartCoroutine(base.Show());

                // Jumping a running Show or Hide sequence to its end keeps two sequences from
                // tweening the same alpha values.
                if (_openCloseSequence != null)
                    _openCloseSequence.Complete();

                _openCloseSequence = DOTween.Sequence();
                _openCloseSequence.Append(DOTween.To(() => _view.WhiteUnderground.alpha, x => _view.WhiteUnderground.alpha = x, 1f, _closeHideTime)).Insert(0.75f, DOTween.To(() => _view.MainContentContainer.alpha, x => _view.MainContentContainer.alpha = x, 1f, _closeHideTime));
            }

            yield return null;
        }

        private void GenerateNewInteractiveCloud()
        {
            InteractiveCloudLoaderRenderToTexture newCloudRenderer = new InteractiveCloudLoaderRenderToTexture();
            GameObject newCloud = NGUITools.AddChild(_view.MainContentContainer.gameObject, _interactiveCloudPrefab);
            UITexture drawer = newCloud.GetComponent<UITexture>();
            if (drawer != null)
            {
                drawer.mainTexture = newCloudRenderer.RenderTexture;
                drawer.depth = _view.PivotForSpawnDynamicClouds.depth;
            }

            UIButton button = newCloud.GetComponent<UIButton>();
            if (button != null)
            {
                // The lambda captures this cloud's own renderer, so a click toggles only that
                // cloud.
                button.onClick.Add(new EventDelegate(() => newCloudRenderer.ChangeForm()));
            }

            int id = _interactiveCloudsCounter;
            _interactiveCloudsCounter++;
            _interactiveClouds.Add(id, new InteractiveCloud { Renderer = newCloudRenderer, Drawer = newCloud });
            // Example: with the spawn pivot at x = 100 and a factor of -0.4, the cloud starts at x
            // = 94. It keeps that x and moves along y to the kill pivot in 8 s at constant speed.
            newCloud.transform.position = new Vector3(_view.PivotForSpawnDynamicClouds.transform.position.x + _maxOffsetForSpawnXPosition * UnityEngine.Random.Range(-1f, 1f), _view.PivotForSpawnDynamicClouds.transform.position.y, 0f);
            newCloud.transform.DOMove(new Vector3(newCloud.transform.position.x, _view.PivotForKillDynamicClouds.transform.position.y, 0f), _timeForFlyingIntercativeCloud).SetEase(Ease.Linear).OnComplete(() =>
            {
                InteractiveCloud cloud = null;

                // After Destroy has cleared the dictionary, the lookup by id finds nothing, so a
                // late completion does nothing.
                if (_interactiveClouds.TryGetValue(id, out cloud))
                {
                    cloud.Destroy();
                }
                _interactiveClouds.Remove(id);
            });

            StartInteractiveTimer();
        }

        private void StartInteractiveTimer()
        {
            _spawnInteractiveCloudsTimer = Toolbox.Instance.StartCoroutine(StartInteractiveTimerCoroutine());
        }

        private IEnumerator StartInteractiveTimerCoroutine()
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(3f, _timeBetweenInteractiveClouds));
            GenerateNewInteractiveCloud();
        }

        private void StopInteractiveTimer()
        {
            if (_spawnInteractiveCloudsTimer != null)
                Toolbox.Instance.StopCoroutine(_spawnInteractiveCloudsTimer);
        }

        public override void Hide(Action callback)
        {
            // With no view nothing happens: neither base.Hide nor Destroy runs.
            if (_view != null)
            {
                // Both layers are forced opaque, then the content fades over 1.5 s and the
                // underlay from 0.75 s. base.Hide receives the callback at 0.75 s, and Destroy
                // runs when the sequence ends at 2.25 s.
                if (Toolbox.Instance.ContentIsLoaded)
                {
                    _view.MainContentContainer.alpha = 1f;
                    _view.WhiteUnderground.alpha = 1f;

                    if (!Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                    {
                        Toolbox.Instance.UserInterfacesManagerController.MainCamera.orthographicSize = Toolbox.Instance.CameraMovementController.FarestOrtSize;
                    }


                    if (_openCloseSequence != null)
                        _openCloseSequence.Complete();

                    _openCloseSequence = DOTween.Sequence();
                    _openCloseSequence.Append(DOTween.To(() => _view.MainContentContainer.alpha, x => _view.MainContentContainer.alpha = x, 0f, _closeHideTime)).Insert(0.75f, DOTween.To(() => _view.WhiteUnderground.alpha, x => _view.WhiteUnderground.alpha = x, 0f, _closeHideTime)).
                            InsertCallback(0.75f, () => base.Hide(callback))
                            .OnComplete(() => Destroy());
                }
                else
                {
                    base.Hide(callback);
                    Destroy();
                }
            }
        }


        public override void Destroy()
        {
            _view.TextCloudTexture.mainTexture = null;
            if (_textCloudController != null)
            {
                _textCloudController.Destroy();
            }

            // Entries are only destroyed inside the loop and removed afterwards by Clear, so the
            // count stays fixed while ElementAt walks it.
            for (int i = 0; i < _interactiveClouds.Count; i++)
            {
                _interactiveClouds.ElementAt(i).Value.Destroy();
            }
            _interactiveClouds.Clear();
            // Stops any pending spawn coroutine so that no cloud is created after teardown.
            StopInteractiveTimer();
            base.Destroy();
        }
    }
}
