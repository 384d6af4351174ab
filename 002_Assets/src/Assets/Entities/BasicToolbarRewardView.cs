/*
 * One reward row in a toolbar. Fill shows the reward's sprite and its count formatted with
 * thousands separators, or a fixed placeholder sprite and localized text when secret.
 */
using Assets.NGUIUtils;
using UnityEngine;

namespace Assets.Entities
{
    public class BasicToolbarRewardView : MonoBehaviour
    {
        #region Components

        public UISprite Icon;
        public UILabel Count;

        #endregion

        public void Fill(string spriteName, int count, bool isSecret = false)
        {
            if (!isSecret)
            {
                Icon.SetSprite(spriteName);
                Count.text = count.ToString("N0");
            } else
            {
                // The secret case ignores spriteName and count entirely.
                Icon.SetSprite("tf_ceremony_UI_secret_prise");
                Count.text = Localization.Get("Text_toolbar_number");
            }
        }
    }
}
