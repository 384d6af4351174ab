/*
 * Holds inspector references to the level-up dialog's grid, character texture, currency and level
 * labels, icons and three buttons; it has no behaviour.
 */
using UnityEngine;
using Facebook.Unity;

public class LevelUpDialogPanel : MonoBehaviour
{
    [Header("Common")]
    public UIGrid UnblockedItemsGrid;
    public UITexture CharacterTexture;
    public UILabel CoinsCountLabel;
    public UILabel CrystallsCountLabel;
    public UILabel LevelLabel;
    public Transform CoinsIcon;
    public Transform CrystallsIcon;

    [Header("Buttons")]
    public UIButton ConfirmButton;
    public UIButton ShareButton;
    public UIButton NextButton;
}
