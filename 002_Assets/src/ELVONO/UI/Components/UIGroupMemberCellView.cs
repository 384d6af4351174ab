/*
 * Shows one room member: nick, avatar and a role label worked out from the membership status and
 * role. SetData resets the row to a loading state, then takes the profile from the cache or
 * requests it. OnProfilesFetched fills the row when the request returns, and OnUpdateProfile
 * refreshes it later. A tap passes rowNumber and the loaded profile, which is null until a profile
 * has arrived.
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
  public class UIGroupMemberCellView : UIComponent
  {
    public int rowNumber { get; set; }    
    
    [SerializeField] private Image backgroundImage;

    [SerializeField] private UIAvatar avatar;

    [SerializeField] private TextWithEmoji nickLabel;

    [SerializeField] private Text roleLabel;
    
    public System.Action<int, ELVONOUserProfile> onCellPressed;


    private Button cellButton;

    /// <summary>
    /// Membership record that supplies ProfileId, status and role; the fetched-profile handler
    /// reads ProfileId, so it relies on SetData having run.
    /// </summary>
    private ELVONOUserInRoom data;

    /// <summary>
    /// Profile currently shown. SetupProfile sets it; it is null before the first profile arrives.
    /// </summary>
    private ELVONOUserProfile userProfile;

    protected override void Awake()
    {
      base.Awake();
      this.cellButton = GetComponent<Button>();
    }

    private void OnEnable()
    {
      ELVONOEvents.OnProfilesFetched += OnProfilesFetched;
      ELVONOEvents.OnUpdateProfile += OnUpdateProfile;
      this.cellButton.onClick.AddListener(OnCellPressed);
    }

    private void OnDisable()
    {
      ELVONOEvents.OnProfilesFetched -= OnProfilesFetched;
      ELVONOEvents.OnUpdateProfile -= OnUpdateProfile;
      this.cellButton.onClick.RemoveListener(OnCellPressed);
    }

    public void SetData(ELVONOUserInRoom userModel)
    {
      this.data = userModel;
      // The loading text shows while a fetch is pending; a cached profile replaces it at once.
      Reset();

      FetchUserProfile();
    }

    private void FetchUserProfile()
    {
      ELVONOUserProfile profile = FIZZSDKWrapper.GetProfile(this.data.ProfileId);
      if (profile != null)
      {
        SetupProfile(profile);
      }
      else
      {
        FIZZSDKWrapper.FetchUserProfilesRequest(new List<string>() {data.ProfileId});
      }
    }

    /// <summary>
    /// Once we get the user profile then setup UI accordingly
    /// </summary>
    private void SetupProfile(ELVONOUserProfile profile)
    {
      // The role label is recomputed from data on every profile load, not from the profile.
      this.userProfile = profile;
      LoadUI();
    }

    /// <summary>
    /// Loads the UI
    /// </summary>
    private void LoadUI()
    {
      this.nickLabel.text = this.userProfile.Nick;
      this.avatar.LoadAvatar(this.userProfile.Avatar);
      this.roleLabel.text = GetUserRole();
    }

    /// <summary>
    /// Resets all the UI components to empty
    /// </summary>
    private void Reset()
    {
      this.userProfile = null;
      this.avatar.Reset();
      this.nickLabel.text = Registry.localization.GetText("General_Loading");
      this.roleLabel.text = string.Empty;
    }

    /// <summary>
    /// Returns the user role string based on there role and status
    /// </summary>
    private string GetUserRole()
    {
      // Only joined members get a role from their role value. Invited members and members with a
      // pending join request show "Pending", and every other status shows nothing. For example,
      // Joined with RoleRoomModerator gives the "Role_Admin" text.
      string role = string.Empty;

      if (this.data.UserStatus == ELVONOEnum.ELVONORoomUserStatus.RoomUserStatusJoined)
      {
        switch (this.data.UserRole)
        {
          // Listeners get an empty label even though they have joined.
          case ELVONOEnum.ELVONORoomUserRole.RoleRoomListener:
            role = string.Empty;
            break;
          case ELVONOEnum.ELVONORoomUserRole.RoleRoomMember:
            role = Registry.localization.GetText("Role_Member");
            break;
          case ELVONOEnum.ELVONORoomUserRole.RoleRoomModerator:
            role = Registry.localization.GetText("Role_Admin");
            break;
          case ELVONOEnum.ELVONORoomUserRole.RoleRoomSuperModerator:
            role = Registry.localization.GetText("Role_Owner");
            break;
        }
      }
      else if ((this.data.UserStatus == ELVONOEnum.ELVONORoomUserStatus.RoomUserStatusInvited) ||
               (this.data.UserStatus == ELVONOEnum.ELVONORoomUserStatus.RoomUserStatusJoinRequestSent))
      {
        role = Registry.localization.GetText("Role_Pending");
      }

      return role;
    }

    private void OnCellPressed()
    {
      if (this.onCellPressed != null)
      {
        // The profile is null if the cell is tapped before any profile has loaded.
        this.onCellPressed(this.rowNumber, this.userProfile);
      }
    }

    private void OnProfilesFetched(List<ELVONOUserProfile> profiles)
    {
      foreach (ELVONOUserProfile profile in profiles)
      {
        if (profile.UserId.Equals(this.data.ProfileId))
        {
          SetupProfile(profile);
          break;
        }
      }
    }

    private void OnUpdateProfile(ELVONOUserProfile updatedUserProfile)
    {
      // Updates are ignored until a profile has loaded, because the match uses the loaded
      // profile's id.
      if (updatedUserProfile != null && 
          this.userProfile != null &&
          updatedUserProfile.UserId.Equals(this.userProfile.UserId))
      {
        SetupProfile(updatedUserProfile);
      }
    }
  }
}
