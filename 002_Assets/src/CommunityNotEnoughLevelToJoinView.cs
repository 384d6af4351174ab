/*
 * A popup telling the player their level is below a crew's minimum: Show activates it, fills the
 * text with community.MinLevelToJoin and sets the crew icon, and OK hides it again.
 */
using Assets.Entities;
using UnityEngine;

public class CommunityNotEnoughLevelToJoinView : MonoBehaviour 
{
    [SerializeField]
    private UILabel _localizedLabel;
    [SerializeField]
    private UIButton _okButton;
    [SerializeField]
    private CommunityIconView _icon;

    private readonly string _textKey = "Community_Join_Level_Text";

    private void Awake() 
    {
        _okButton.onClick.Clear();
        _okButton.onClick.Add(new EventDelegate(HandleOnOkClicked));
    }

    public void Show(CommunityItem community) 
    {
        gameObject.SetActive(true);

        var lozKey = _textKey;
        string messageText = Localization.Get(lozKey);
        // An empty template is shown as it is. For example, "Need level {0}" with MinLevelToJoin
        // 12 gives "Need level 12".
        if (!string.IsNullOrEmpty(messageText))
        {
            messageText = string.Format(messageText, community.MinLevelToJoin);
        }
        _localizedLabel.text = messageText;
        _icon.SetIconView(community.Icon);
    }

    private void HandleOnOkClicked() 
    {
        gameObject.SetActive(false);
    }
}
