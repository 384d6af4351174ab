/*
 * Holds the inspector-assigned widgets of the settings dialog, adding one field per control to
 * DialogView so other code can read and drive them. The fields fall into common labels, three tab
 * buttons with their labels, and one root object each for the profile, options and community
 * pages. Profile groups avatar scrolling, nickname editing and two social blocks, each with done,
 * reward and status parts. Options groups link buttons, music and sound controls and language
 * entries; community holds a scroll and four social link buttons. The Header and Space attributes
 * only shape the Unity inspector and have no effect at run time.
 */
using UnityEngine;

namespace Assets.Entities
{
    public class SettingsDialogView : DialogView
    {
        [Header("Common")]
        public UILabel Version;
        public UILabel PlayerId;
        
        [Header("Tabs")]
        public UIButton ProfileTabButton;
        public UILabel ProfileTabLabel;
        [Space(5)]
        public UIButton OptionsTabButton;
        public UILabel OptionsTabLabel;
        [Space(5)]
        public UIButton CommunityTabButton;
        public UILabel CommunityTabLabel;
        
        /// <summary>
        /// A negative Space pulls the following Header up against this dashed header, so the
        /// divider and the section name read as one heading in the inspector.
        /// </summary>
        [Header("----------")]
        [Space(-10)]
        [Header("Profile")]
        public GameObject ProfileObject;
        
        [Header("Avatars")]
        public UIScrollView ProfileAvatarsScroll;
        public UIGrid ProfileAvatarsGrid;

        [Header("Nickname")]
        public UIButton ProfileNicknameFocusButton;
        public UIInput ProfileNicknameInput;
        public GameObject ProfileEditIcon;
        public UILocalize ProfileNicknameDescription;
        public UIButton ProfileConfirmNicknameButton;
        
        [Header("Socials")]
        [Space(-10)]
        [Header("Facebook")]
        public UIButton ProfileFacebookButton;
        public GameObject ProfileFacebookDoneObject;
        public GameObject ProfileFacebookRewardObject;
        public UISprite ProfileFacebookRewardCurrencyIcon;
        public UILabel ProfileFacebookRewardCount;
        public UILocalize ProfileFacebookStatusLabel;
        public UISprite ProfileFacebookStatusBackground;
        
        [Space(-10)]
        [Header("Kongregate")]
        public UIButton ProfileKongregateButton;
        public GameObject ProfileKongregateDoneObject;
        public GameObject ProfileKongregateRewardObject;
        public UISprite ProfileKongregateRewardCurrencyIcon;
        public UILabel ProfileKongregateRewardCount;
        public UILocalize ProfileKongregateStatusLabel;
        public UISprite ProfileKongregateStatusBackground;


        [Header("----------")]
        [Space(-10)]
        [Header("Options")]
        public GameObject OptionsObject;
        public UIButton OptionsFAQButton;
        public UIButton OptionsSupportButton;
        public UIButton OptionsPrivacyPolicyButton;
        public UIButton OptionsTermOfUseButton;
        
        /// <summary>
        /// Music and sound each carry the same six widgets: slider, toggle button, label, drag
        /// helper, thumb button and fill sprite.
        /// </summary>
        [Header("Music")]
        public UISlider OptionsMusicSlider;
        public UIButton OptionsMusicButton;
        public UILocalize OptionsMusicLabel;
        public SliderButtonChange OptionsMusicDragButton;
        public UIButton OptionsMusicSliderTumbButton;
        public UISprite OptionsMusicSliderForegroundSprite;
        
        [Header("Sound")]
        public UISlider OptionsSoundSlider;
        public UIButton OptionsSoundButton;
        public UILocalize OptionsSoundLabel;
        public SliderButtonChange OptionsSoundDragButton;
        public UIButton OptionsSoundSliderTumbButton;
        public UISprite OptionsSoundSliderForegroundSprite;

        [Header("Language")]
        public UIGrid OptionsLanguageGrid;
        public UIButton OptionsEnglishButton;
        public UISprite OptionsEnglishCheckIcon;
        /// <summary>
        /// Space(5) only separates the English entry from the following language entry in the
        /// inspector.
        /// </summary>
        [Space(5)]
        public GameObject OptionsParametrisedLangObject;
        public UIButton OptionsParametrisedLangButton;
        public UISprite OptionsParametrisedLangCheckIcon;
        public UILocalize OptionsParametrisedLangNameLocalize;
        public UISprite OptionsParametrisedLangFlagIcon;

        [Header("----------")]
        [Space(-10)]
        [Header("Community")]
        public GameObject CommunityObject;
        public UIScrollView CommunityScroll;
        public UIButton CommunityTwitterButton;
        public UIButton CommunityFacebookButton;
        public UIButton CommunityInstagramButton;
        public UIButton CommunityYoutubeButton;
    }
}
