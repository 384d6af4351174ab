/*
 * Inspector reference to the sprite that shows a collect tool.
 */
using UnityEngine;

namespace Assets.Entities
{
    public class BasicCollectToolToolbarView : MonoBehaviour
    {
        #region Components

        public UISprite ToolSprite;

        #endregion
    }
}
