/*
 * Holds the room's door, sparkle and entrance objects that AchievementRoomController switches on
 * and off, plus a totem sprite.
 */
using UnityEngine;

public class AchievementRoomView : MonoBehaviour
{
    public GameObject OpenDoor;
    public GameObject Sparkle;
    public GameObject Enter2;
    public SpriteRenderer TotemFull;
}
