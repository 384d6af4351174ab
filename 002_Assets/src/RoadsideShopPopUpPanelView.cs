/*
 * Holds the references of the pop-up that has barn and silo tabs, and switches between those tabs.
 * Awake wires both tab buttons to EnableBarnTab. Each OnEnable resets the pop-up to the barn tab.
 * EnableBarnTab(true) shows the barn contents, hides the silo contents, turns off the barn
 * button's collider so the open tab cannot be clicked again, and dims the silo slider foreground
 * to alpha 0.5. Passing false does the mirror image.
 */
using UnityEngine;

public class RoadsideShopPopUpPanelView : MonoBehaviour
{
    public UIButton CloseButton;

    public UIGrid BarnGrid;
    public UIGrid SiloGrid;

    public RoadsideShopSalePanelView SalePanel;

    public UISlider OccupancyProgressBarBarn;
    public UISlider OccupancyProgressBarSilo;

    public UILabel OccupancyLabelBarn;
    public UILabel OccupancyLabelSilo;

    [Header("Barn stuff")]
    public UIButton BarnButton;

    [SerializeField]
    private GameObject[] _barnContents;

    [SerializeField]
    private UISprite _barnSliderForeground;

    [Header("Silo stuff")]
    public UIButton SiloButton;

    [SerializeField]
    private GameObject[] _siloContents;

    [SerializeField]
    private UISprite _siloSliderForeground;

    private void Awake()
    {
        // Handlers are appended rather than replacing existing ones; Awake runs once per object,
        // so each button gets a single tab handler.
        BarnButton.onClick.Add(new EventDelegate(() => EnableBarnTab(true)));
        SiloButton.onClick.Add(new EventDelegate(() => EnableBarnTab(false)));
    }

    private void OnEnable()
    {
        EnableBarnTab(true);
    }

    private void EnableBarnTab(bool enable)
    {
        // Either content array may be null, in which case that side is skipped.
        if (_siloContents != null)
        {
            foreach (var barnContent in _siloContents)
            {
                barnContent.SetActive(!enable);
            }
        }
        if (_barnContents != null)
        {
            foreach (var barnContent in _barnContents)
            {
                barnContent.SetActive(enable);
            }
        }

        // Both tab buttons need a Collider2D; the button of the visible tab is disabled and the
        // other one stays clickable.
        BarnButton.GetComponent<Collider2D>().enabled = !enable;
        SiloButton.GetComponent<Collider2D>().enabled = enable;

        _barnSliderForeground.alpha = enable ? 1f : 0.5f;
        _siloSliderForeground.alpha = !enable ? 1f : 0.5f;
    }
}
