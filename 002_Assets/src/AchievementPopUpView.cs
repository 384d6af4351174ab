/*
 * Holds the popup's name label and two parallel star arrays that AchievementCompleteController
 * fills.
 */
using UnityEngine;

public class AchievementPopUpView : MonoBehaviour
{
    public UILabel NameAchievement;
    public GameObject[] LevelStars;
    public GameObject[] InactiveLevelStars;
}
