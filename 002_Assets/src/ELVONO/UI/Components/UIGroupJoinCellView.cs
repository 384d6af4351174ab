/*
 * Provides a "join group" row. Awake fills it with localized title and description text, SetText
 * can replace that text, and a tap calls the parameterless onCellPressed.
 */
using ELVONO.Actions;
using ELVONO.Events;
using ELVONO.Models;
using ELVONO.UI.Core;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
  public class UIGroupJoinCellView : UIComponent
  {
    [SerializeField] private Text titleText;

    [SerializeField] private Text messageText;

    public System.Action onCellPressed;

    private Button _button;

    protected override void Awake()
    {
      base.Awake();
      Initialize();
    }

    /// <summary>
    /// Text set before Awake runs is overwritten by the localized defaults in Awake.
    /// </summary>
    public void SetText(string title, string desc)
    {
      this.titleText.text = title;
      this.messageText.text = desc;
    }

    void Initialize()
    {
      this._button = GetComponent<Button>();
      this.Localization();
    }
    
    private void Localization()
    {
      this.titleText.text = Registry.localization.GetText("Group_TitleJoinGroup");
      this.messageText.text = Registry.localization.GetText("Group_DescJoinGroup");
    }

    private void OnEnable()
    {
      // The listener is added on enable and removed on disable, so it is attached once per active
      // period.
      this._button.onClick.AddListener(OnCellPressed);
    }

    private void OnDisable()
    {
      this._button.onClick.RemoveListener(OnCellPressed);
    }

    private void OnCellPressed()
    {
      if (this.onCellPressed != null)
      {
        this.onCellPressed();
      }
    }
  }
}
