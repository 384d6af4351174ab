/*
 * An info panel that hides itself when its close button is pressed; SetActive shows or hides it.
 */
using UnityEngine;

public class CeremonyDialogInfoView : MonoBehaviour
{
    [SerializeField]
    private UIButton _closeButton;

    private void Start()
    {
        _closeButton.onClick.Add(new EventDelegate(() => SetActive(false)));
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }
}
