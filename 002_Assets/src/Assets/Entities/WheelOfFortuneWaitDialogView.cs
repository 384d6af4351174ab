using UnityEngine;


namespace Assets.Entities
{
    public class WheelOfFortuneWaitDialogView : DialogView
    {
        /// <summary>
        /// Timer label
        /// </summary>
        public UILabel TimerLabel;
        /// <summary>
        /// Button with confirmation
        /// </summary>
        public ButtonWithConfirmationAndCost BoostButton;

        [Header("Character")]
        /// <summary>
        /// Texture of wheel owner
        /// </summary>
        public UITexture CharacterTexture;

        [Header("ADs")]
        /// <summary>
        /// Game object to be shown if there are ADs
        /// </summary>
        public GameObject HasAdsObject;
        /// <summary>
        /// Game object to be shown if NO ADs
        /// </summary>
        public GameObject HasNoAdsObject;
        /// <summary>
        /// Button to view ADs
        /// </summary>
        public UIButton WatchAdsButton;
    }
}
