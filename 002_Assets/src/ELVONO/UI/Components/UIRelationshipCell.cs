/*
 * Base row for relationship lists, showing one user's nick, mood and avatar and reporting that
 * user's profile id when tapped. setProfileId resets the labels to loading text, then uses the
 * cached profile or requests a fetch. OnProfilesFetched and OnUpdateProfile fill the row when a
 * profile with a matching id arrives. Subclasses apply their own config in Start.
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
  /// Represents the UI for the UIRelationshipView cell
  /// </summary>
  public class UIRelationshipCell : UIComponent
  {
    public int rowNumber { get; set; }
    /// <summary>
    /// Receives the profile id, not rowNumber; rowNumber is not read anywhere here.
    /// </summary>
    public System.Action<string> OnCellPressed;

    [SerializeField] private Image backgroundImage;

    [SerializeField] private Text titleLabel;

    [SerializeField] private Text moodLabel;

    [SerializeField] private UIAvatar avatar;

    /// <summary>
    /// Id of the shown user, null until setProfileId.
    /// </summary>
    private string profileId;

    private Button button;

    protected override void Awake()
    {
      base.Awake();
      Initialize();
    }

    private void OnEnable()
    {
      ELVONOEvents.OnUpdateProfile += OnUpdateProfile;
      ELVONOEvents.OnProfilesFetched += OnProfilesFetched;
      this.button.onClick.AddListener(OnCellPressedEvent);
    }

    private void OnDisable()
    {
      ELVONOEvents.OnProfilesFetched -= OnProfilesFetched;
      ELVONOEvents.OnUpdateProfile -= OnUpdateProfile;
      this.button.onClick.RemoveListener(OnCellPressedEvent);
    }

    private void Initialize()
    {
      this.button = GetComponent<Button>();
    }

    /// <summary>
    /// The mood label is not styled by the config.
    /// </summary>
    public void UpdateConfiguration(UIRelationshipCellConfig config)
    {
      this.backgroundImage.UpdateConfiguration(config.backgroundConfig);
      this.titleLabel.UpdateConfiguration(config.nickConfig);
      this.avatar.UpdateConfiguration(config.avatarConfig);
    }

    public void setProfileId(string userId)
    {
      this.profileId = userId;
      LoadUI();
    }

    private void ResetUI()
    {
      this.titleLabel.text = Registry.localization.GetText("General_Loading");
      this.moodLabel.text = "...";
    }
    
    private void LoadUI()
    {
      // Only the text labels are reset here; the avatar keeps its current image until a profile
      // loads.
      ResetUI();

      // The cache lookup runs even for an empty id, while FetchUserProfile skips the request in
      // that case.
      ELVONOUserProfile profile = FIZZSDKWrapper.GetProfile(this.profileId);
      if (profile != null)
      {
        SetUserProfile(profile);
      }
      else
      {
        FetchUserProfile();
      }
    }
    
    /// <summary>
    /// Fetches the profile from server and updates the UI
    /// </summary>
    private void FetchUserProfile()
    {
      if (string.IsNullOrEmpty(this.profileId))
        return;
      
      FIZZSDKWrapper.FetchUserProfilesRequest(new List<string>() {profileId});
    }

    private void SetUserProfile(ELVONOUserProfile profile)
    {
      this.avatar.LoadAvatar(profile.Avatar);
      this.titleLabel.text = profile.Nick;
      this.moodLabel.text = profile.UserMood;
    }

    /// <summary>
    /// Cell pressed event
    /// </summary>
    private void OnCellPressedEvent()
    {
      if (this.OnCellPressed != null)
        this.OnCellPressed(this.profileId);
    }

    private void OnProfilesFetched(List<ELVONOUserProfile> profiles)
    {
      // A null list, or a cell with no id yet, is ignored; otherwise the first matching profile is
      // applied.
      if (profiles != null)
      {
        if (string.IsNullOrEmpty(this.profileId))
          return;
        
        foreach (ELVONOUserProfile profile in profiles)
        {
          if (profile.UserId.Equals(this.profileId))
          {
            SetUserProfile(profile);
            break;
          }
        }
      }
    }

    private void OnUpdateProfile(ELVONOUserProfile userProfile)
    {
      // Applies any update whose id matches, whether or not the cell already showed a profile.
      if (userProfile.UserId.Equals(this.profileId))
      {
        SetUserProfile(userProfile);
      }
    }
  }
}
