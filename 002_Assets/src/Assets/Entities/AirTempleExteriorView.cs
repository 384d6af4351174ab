/*
 * Sets the temple exterior from two inputs. If the temple is not restored, the _gobelens sprites,
 * the pedestal and the ghosts are all hidden. If it is restored, the ghosts show when the player
 * has no community; otherwise the _gobelens sprites and the pedestal show, each sprite tinted with
 * the community icon's background colour.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.NGUIUtils;
using DG.Tweening;

namespace Assets.Entities
{
    public class AirTempleExteriorView : MonoBehaviour
    {
        [SerializeField]
        private List<SpriteRenderer> _gobelens;
        [SerializeField]
        private GameObject _ghostsHolder;
        [SerializeField]
        private GameObject _pedestal;
        //-----------------------------
        public void SetView(bool templeIsRestored, CommunityItem myCommunity)
        {
            bool showGhosts = templeIsRestored && myCommunity == null;
            bool showGobelens = templeIsRestored && myCommunity != null;
            if (_gobelens != null)
            {
                // Every entry is toggled; the colour is read only when showGobelens is true, which
                // already implies myCommunity is non-null.
                foreach (SpriteRenderer gobelen in _gobelens)
                {
                    gobelen.gameObject.SetActive(showGobelens);
                    if (showGobelens)
                    {
                        gobelen.color = myCommunity.Icon.BackgroundColor;
                    }
                }
            }
            _pedestal.SetActive(showGobelens);
            _ghostsHolder.SetActive(showGhosts);
        }


    }
}
