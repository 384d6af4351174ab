/*
 * Shows a blocked-user row with the shared relationship cell behaviour and applies the
 * blocked-user config in Start when applyConfig is set.
 */
using ELVONO.UI.Config;
using UnityEngine;

namespace ELVONO.UI.Components
{
  /// <summary>
  /// Represents the UI for Blocked user cell in UIRelationshipView
  /// </summary>
  public class UIRelationshipBlockedUserCell : UIRelationshipCell
  {
    private void Start()
    {
      if (applyConfig)
      {
        UpdateConfiguration(UIConfig.relationshipBlockedUserCellConfig);
      }
    }
  }
}
