using UnityEngine;

/// <summary>
/// Inspector-wired widgets of information and warning popups: action button, title, description,
/// icon, button text and value labels.
/// </summary>
public class PopupPanelInformationView : MonoBehaviour {
    public UIButton DoAction;
    public UILabel Title;
    public UILabel Description;
    public UISprite Icon;
    public UILabel ButtonText;
    public UILabel Value;
}
