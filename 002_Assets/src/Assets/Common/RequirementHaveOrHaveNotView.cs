/*
 * Shows a have/need count and toggles two object groups so that only the set matching whether the
 * requirement is met is active.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Common
{
    public class RequirementHaveOrHaveNotView : MonoBehaviour
    {
        
        //-- Parameters
        public UILabel ValueLabel;
        public List<GameObject> HaveValueObjects;
        public List<GameObject> HaveNotValueObjects;


        //-- Constants
        private static readonly Color _haveValueColor = Color.white;
        /// <summary>
        /// Warning colour used when the requirement is not met.
        /// </summary>
        private static readonly Color _haveNotValueColor = default(Color).FromHex("ff7038");


        //-- Public Methods
        public void SetValue(int haveCount, int needCount)
        {
            // Equal counts count as met, e.g. 5/5 is met, 4/5 is not.
            var haveNeed = haveCount >= needCount;
            // "N0" prints whole numbers with group separators, e.g. 1200 and 1500 become
            // "1,200/1,500" in an English culture.
            ValueLabel.text = haveCount.ToString("N0") + "/" + needCount.ToString("N0");
            ValueLabel.color = haveNeed ? _haveValueColor : _haveNotValueColor;

            // An unassigned list becomes empty, so the loop below simply does nothing.
            if (HaveValueObjects == null)
            {
                HaveValueObjects = new List<GameObject>();
            }

            for (int i = 0; i < HaveValueObjects.Count; i++)
            {
                GameObject haveValueObject = HaveValueObjects[i];

                // Empty or destroyed slots in the list are skipped.
                if (haveValueObject != null)
                {
                    HaveValueObjects[i].SetActive(haveNeed);
                }
            }


            if (HaveNotValueObjects == null)
            {
                HaveNotValueObjects = new List<GameObject>();
            }

            for (int i = 0; i < HaveNotValueObjects.Count; i++)
            {
                GameObject haveNotValueObject = HaveNotValueObjects[i];

                if (haveNotValueObject != null)
                {
                    // Opposite state to the have group, so only one group shows.
                    HaveNotValueObjects[i].SetActive(!haveNeed);
                }
            }
            
        }
    }
}
