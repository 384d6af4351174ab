/*
 * Widgets for one cell of the production dialog's contains-of list: background, icon,
 * have-or-have-not count and a ready marker.
 */
using Assets.Common;
using UnityEngine;

namespace Assets.Entities {
    public class ProductionContainsOfView : MonoBehaviour {
        public GameObject Background;
        public UISprite Icon;
        public RequirementHaveOrHaveNotView Count;
        public GameObject IsReadyObject;
    }
}
