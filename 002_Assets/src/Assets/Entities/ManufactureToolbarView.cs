/*
 * Inspector-filled component holding the manufacture toolbar widgets: name, producing cells, boost
 * timer and button, producible grid, and no-recipes label.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Entities
{
    public class ManufactureToolbarView : MonoBehaviour
    {
        public UILabel ProductionName;
        public List<ManufactureProducingCellView> ProducingCells;

        public UILabel BoostTimeLeftLabel;
        public ButtonWithConfirmationAndCost BoostButton;
        public GameObject BoostPanel;

        public UIGrid Producibles;

        public UILocalize NoRecipesLabel;
    }
}
