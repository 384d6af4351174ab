/*
 * One cost row in a toolbar. Fill sets the icon sprite and passes the owned and needed counts to
 * the have-or-have-not display.
 */
using Assets.Common;
using Assets.NGUIUtils;
using UnityEngine;

namespace Assets.Entities
{
    public class BasicToolbarRequirementView : MonoBehaviour
    {
        #region Components

        public UISprite Icon;
        public RequirementHaveOrHaveNotView Count;

        #endregion

        public void Fill(string spriteName, int haveCount, int needCount)
        {
            Icon.SetSprite(spriteName);
            Count.SetValue(haveCount, needCount);
        }
    }
}
