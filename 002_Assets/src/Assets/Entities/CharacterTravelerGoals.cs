/*
 * Destinations a traveler character can aim for, numbered 0 to 5 in order.
 */
namespace Assets.Entities {
    public enum CharacterTravelerGoals {
        AchievementRoom,
        Library,
        CommunityRoom,
        LightTemple,
        CraftRoom,
        Fire
    }

}
