/*
 * Holds the scene references of a craft cell: icon sprite, count label and border.
 */
using UnityEngine;

namespace Assets.Entities
{
    public class CraftCellView : MonoBehaviour
    {
        public UISprite CraftIcon;
        public UILabel CraftCount;
        public GameObject Border;
    }
}
