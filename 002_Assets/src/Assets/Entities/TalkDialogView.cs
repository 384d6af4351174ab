/*
 * Inspector-wired parts of the talk dialog: the goal, skip and next buttons, the phrase, counter
 * and speaker labels, the portrait slots, and tweens moved forward on open and back on hide.
 */
using Assets.GUIUtils;

using UnityEngine;

namespace Assets.Entities
{
    public class TalkDialogView : MonoBehaviour
    {
        [Header("Common")]
        public UIButton GoalButton;
        public UILabel DialogsCounter;

        public UILocalize CharacterNameLabel;
        public UIButton SkipButton;
        public UIButton NextButton;

        public UILabel Phrase;
        public UITexture[] CharactersView;

        public DoTweenTranslate[] TranslateComponents;
    }
}
