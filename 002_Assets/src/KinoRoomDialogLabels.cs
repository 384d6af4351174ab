/*
 * Holds scene references to the KinoRoom dialog's buttons, reward display and no-ads label.
 */
using UnityEngine;

public class KinoRoomDialogLabels : MonoBehaviour
{
    public UIButton CloseButton;
    
    public UISprite RewardIcon;
    public UILabel RewardCountLabel;
    public UIButton WatchADsButton;

    public GameObject NoAdsLabelObject;
}
