/*
 * Holds a slot's wooden, silver and golden chest sprite renderers.
 */
using UnityEngine;

public class TrasiHouseSlotView : MonoBehaviour
{
    public SpriteRenderer WoodenChest;
    public SpriteRenderer SilverChest;
    public SpriteRenderer GoldenChest;
}
