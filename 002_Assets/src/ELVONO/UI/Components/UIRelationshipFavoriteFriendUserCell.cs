/*
 * Favourite-friend row that reuses the shared relationship cell behaviour unchanged.
 */
namespace ELVONO.UI.Components
{
  /// <summary>
  /// Represents the UI for the Favourite friend user cell in UIRelationshipView
  /// </summary>
  public class UIRelationshipFavoriteFriendUserCell : UIRelationshipCell
  {
    private void Start()
    {
      if (applyConfig)
      {
      }
    }
  }
}
