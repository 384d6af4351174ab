/*
 * Shows a friend row with the shared relationship cell behaviour and applies the friend config in
 * Start when applyConfig is set.
 */
using ELVONO.UI.Config;
using UnityEngine;

namespace ELVONO.UI.Components
{
  /// <summary>
  /// Represents the UI for the Friend user cell in UIRelationshipView
  /// </summary>
  public class UIRelationshipFriendUserCell : UIRelationshipCell
  {
    private void Start()
    {
      if (applyConfig)
      {
        UpdateConfiguration(UIConfig.relationshipFriendUserCellConfig);
      }
    }
  }
}
