/*
 * Holds the default loading screen's NGUI widgets and switches groups of them on or off according
 * to a flags mode. SetView shows the formatted build version and tests each Mode bit on its own,
 * so modes can be combined. StartRandomPhrases begins a self-rescheduling loop. In that loop
 * NextPhrase shows a random localization key and registers itself with the timer dispatcher to run
 * again after three seconds.
 */
using System;
using Assets.Arch.Interop.Timers;
using Assets.NGUIUtils;
using DG.Tweening;
using UnityEngine;

namespace Assets.Entities
{
    public class DefaultLoaderView : MonoBehaviour
    {
        /// <summary>
        /// The values are single bits, so combined modes work: WithPhrases |
        /// WithAirplaneProgressBar is 5 and turns on both groups in SetView.
        /// </summary>
        public enum Mode
        {
            WithPhrases = 1 << 0,
            WithProgressBar = 1 << 1,
            WithAirplaneProgressBar = 1 << 2,
        }

        public UILocalize PlaceForPhrase;

        [Header("Base")]
        public UIWidget MainContentContainer;
        public UISprite WhiteUnderground;

        [Header("Clouds")]
        public UITexture TextCloudTexture;
        public UIWidget PivotForSpawnDynamicClouds;
        public UIWidget PivotForKillDynamicClouds;

        [Header("Data")]
        public UILabel ProgressLabel;

        [SerializeField]
        private UILabel _version;

        /// <summary>
        /// These are localization keys passed to PlaceForPhrase.SetKey, not display text.
        /// </summary>
        private string[] _phrases = new string[]
        {
            "Load_phrase_00",
            "Load_phrase_01",
            "Load_phrase_02",
            "Load_phrase_03",
            "Load_phrase_04",
            "Load_phrase_05",
            "Load_phrase_06",
            "Load_phrase_07",
            "Load_phrase_08",
            "Load_phrase_09",
            "Load_phrase_10",
            "Load_phrase_11",
            "Load_phrase_12",
        };

        private int _timeBetweenPhrases = 3; //seconds
        /// <summary>
        /// Holds the pending rescheduled call so it can be removed before the next one is added.
        /// This keeps a second chain of timers from starting when StartRandomPhrases is called
        /// again.
        /// </summary>
        private TimerListener _nextPhrase;

        [Header("CommonProgressBar")]
        public UISlider CommonProgressBar;
        public UILabel CommonProgressBarLabel;

        [Header("AirplaneProgressBar")]
        public GameObject AirplaneObject;
        public UILabel AirplaneDescriptionLabel;
        public UIWidget LeftAvatarPivotWidget;
        public UIWidget RightAvatarPivotWidget;
        public UISlider AirplaneProgressBar;
        public UILabel AirplaneProgressLabel;

        public void StartRandomPhrases()
        {
            NextPhrase();
        }

        private void NextPhrase()
        {
            if (PlaceForPhrase != null)
            {
            // Random.Range with int arguments excludes the upper bound, so the index runs from 0
            // to 12 over the thirteen keys. The same key can appear twice in a row.
            PlaceForPhrase.SetKey(_phrases[UnityEngine.Random.Range(0, _phrases.Length)]);

            if (_nextPhrase != null)
            {
                TimerDispatcher.Instance.RemoveListener(_nextPhrase);
            }

            _nextPhrase = TimerDispatcher.Instance.AddListner(_timeBetweenPhrases, NextPhrase);
            }
            else
            {
                // With no phrase label the loop ends: the pending call is removed and nothing new
                // is scheduled.
                if (_nextPhrase != null)
                {
                    TimerDispatcher.Instance.RemoveListener(_nextPhrase);
                }
            }
        }

        public void SetView(Mode mode)
        {
            _version.text = Toolbox.Instance.GetFormatedBuildVersion();

            bool needPhrases = (mode & Mode.WithPhrases) == Mode.WithPhrases;
            bool needProgressBar = (mode & Mode.WithProgressBar) == Mode.WithProgressBar;
            bool needAirplaneProgressBar = (mode & Mode.WithAirplaneProgressBar) == Mode.WithAirplaneProgressBar;

            PlaceForPhrase.gameObject.SetActive(needPhrases);
            // ProgressLabel follows the phrases flag, not either progress-bar flag.
            ProgressLabel.gameObject.SetActive(needPhrases);

            CommonProgressBar.gameObject.SetActive(needProgressBar);
            CommonProgressBarLabel.gameObject.SetActive(needProgressBar);

            AirplaneObject.SetActive(needAirplaneProgressBar);
            AirplaneDescriptionLabel.gameObject.SetActive(needAirplaneProgressBar);
            LeftAvatarPivotWidget.gameObject.SetActive(needAirplaneProgressBar);
            RightAvatarPivotWidget.gameObject.SetActive(needAirplaneProgressBar);
            AirplaneProgressBar.gameObject.SetActive(needAirplaneProgressBar);
            AirplaneProgressLabel.gameObject.SetActive(needAirplaneProgressBar);
        }
    }
}
