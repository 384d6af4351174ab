/*
 * Info panel that closes from its close button or the blackout behind it; handlers are added on
 * enable and cleared on disable, so re-enabling does not stack them.
 */
using UnityEngine;

public class CommunityInfoView : MonoBehaviour
{
    [SerializeField]
    private UIButton _closeButton;

    [SerializeField]
    private UIButton _blackoutButton;

    private void OnEnable()
    {
        _closeButton.onClick.Add(new EventDelegate(Close));
        _blackoutButton.onClick.Add(new EventDelegate(Close));
    }

    private void OnDisable()
    {
        _closeButton.onClick.Clear();
        _blackoutButton.onClick.Clear();
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    public void Open()
    {
        this.gameObject.SetActive(true);
    }
}
