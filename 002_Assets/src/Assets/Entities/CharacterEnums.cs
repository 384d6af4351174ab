/*
 * Character animation identifiers: common ones numbered explicitly from 1, including traveler
 * poses near each location, plus two special named animations.
 */
namespace Assets.Entities {
    public enum CharacterCommonAnimationType {
        Stand = 1,
        Walk = 2,
        Push = 3,

        TravelerNearLibrary = 4,
        TravelerNearCommunityRoom = 5,
        TravelerNearLightTemple = 6,
        TravelerNearCraftRoom = 7,

        TravelerNearFire = 8,
    }

    public enum CharacterSpecialAnimationType {
        ArgaliStandWithFan,
        RenLevelUp
    }
}
