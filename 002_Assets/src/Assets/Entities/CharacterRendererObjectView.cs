/*
 * Render-to-texture view that exposes separate pivot transforms for character legs and heads.
 */
using UnityEngine;

namespace Assets.Entities
{
    public class CharacterRendererObjectView : BaseRendererToTextureView
    {
        public Transform PivotForLegs;
        public Transform PivotForHeads;
    }
}
