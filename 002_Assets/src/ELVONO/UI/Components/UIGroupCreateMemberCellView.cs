/*
 * Shows a candidate member's nick and avatar and reports the user id when tapped. The profile
 * comes from the SDK cache, or from a fetch request whose result OnProfilesFetched matches by id.
 * The lookup runs both in SetData and on enable, so an id assigned while the cell is inactive
 * still loads when the cell is shown.
 */
using System.Collections.Generic;
using ELVONO.Events;
using ELVONO.Models;
using ELVONO.UI.Config;
using ELVONO.UI.Core;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
  /// <summary>
  /// Represents the UI for the cells in UIGroupMembersView
  /// </summary>
  public class UIGroupCreateMemberCellView : UIComponent
  {
    [SerializeField] private Image backgroundImage;

    [SerializeField] private UIAvatar avatar;

    [SerializeField] private TextWithEmoji nickLabel;
    
    public System.Action<string> onClick;

    private Button _button;

    private string _userId;

    protected override void Awake()
    {
      base.Awake();
      this._button = GetComponent<Button>();
    }

    private void OnEnable()
    {
      ELVONOEvents.OnProfilesFetched += OnProfilesFetched;
      this._button.onClick.AddListener(OnCellPressed);

      // If no id has been set yet, this returns without a lookup.
      FetchUserProfile();
    }

    private void OnDisable()
    {
      ELVONOEvents.OnProfilesFetched -= OnProfilesFetched;
      this._button.onClick.RemoveListener(OnCellPressed);
    }

    public void SetData(string userId)
    {
      this._userId = userId;
      FetchUserProfile();
    }

    private void FetchUserProfile()
    {
      // A null or empty id makes no lookup and sends no request.
      if (string.IsNullOrEmpty(this._userId))
        return;
      
      ELVONOUserProfile profile = FIZZSDKWrapper.GetProfile(this._userId);
      if (profile != null)
      {
        SetupProfile(profile);
      }
      else
      {
        FIZZSDKWrapper.FetchUserProfilesRequest(new List<string>() {_userId});
      }
    }

    private void OnCellPressed()
    {
      // Reports the id as set by SetData, which is null if SetData was never called.
      if (this.onClick != null)
        this.onClick(this._userId);
    }

    private void SetupProfile(ELVONOUserProfile profile)
    {
      this.nickLabel.text = profile.Nick;
      this.avatar.LoadAvatar(profile.Avatar);
    }

    private void OnProfilesFetched(List<ELVONOUserProfile> profiles)
    {
      foreach (ELVONOUserProfile profile in profiles)
      {
        // The first profile with this id is used, and the loop stops there.
        if (profile.UserId.Equals(this._userId))
        {
          SetupProfile(profile);
          break;
        }
      }
    }
  }
}
