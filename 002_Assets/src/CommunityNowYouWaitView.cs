/*
 * A popup shown for a pending join request: Show activates it and sets the crew icon, and OK
 * deactivates it; no text is set in code.
 */
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class CommunityNowYouWaitView : MonoBehaviour
{
    [SerializeField]
    private UIButton _okButton;
    [SerializeField]
    private CommunityIconView _icon;

    #region MonoBehaviour

    private void Awake()
    {
        _okButton.onClick.Clear();
        _okButton.onClick.Add(new EventDelegate(HandleOnOkClicked));
    }
    #endregion MonoBehaviour
    public void Show(CommunityItem community)
    {
        gameObject.SetActive(true);
        _icon.SetIconView(community.Icon);
    }

    /// <summary>
    /// Hiding is the only effect of OK; no event is raised.
    /// </summary>
    private void HandleOnOkClicked()
    {
        gameObject.SetActive(false);
    }
}
