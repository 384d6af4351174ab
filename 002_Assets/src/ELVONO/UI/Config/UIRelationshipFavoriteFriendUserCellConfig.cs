/*
 * Favorite-friend row styling that adds nothing to UIRelationshipCellConfig and keeps all of its
 * defaults.
 */
namespace ELVONO.UI.Config
{
    using ELVONO.FIZZJSON;

    public class UIRelationshipFavoriteFriendUserCellConfig : UIRelationshipCellConfig
    {
        public UIRelationshipFavoriteFriendUserCellConfig()
        {
        }
    }
}
