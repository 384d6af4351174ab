/*
 * Inspector references for the experience panel: progress slider, level and experience labels,
 * avatar texture, and achievements and profile buttons.
 */
using System;
using UnityEngine;

namespace Assets.Entities
{
    public class MainPanelExpiriencePanel : MonoBehaviour
    {
        public UISlider Progress;
        public UILabel LevelLabel;
        public UILabel ExpirienceLabel;
        public UITexture Avatar;
        public UIButton AchievementsButton;
        public UIButton ProfileButton;
    }
}
