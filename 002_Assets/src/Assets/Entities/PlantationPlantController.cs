/*
 * Offers the planting action for a plantation through a reused or new action toolbar.
 * CreateToolbar either retargets an already open instance to the given item and parent or
 * constructs a new one. Instantiate fills the toolbar with the planting cost, the producing time
 * and the total yield. The button plants, closes the toolbar and refreshes the parent. The item's
 * Block event enables or disables the button until UnLinkEvents removes the handler.
 */
using System.Collections.Generic;
using Assets.Common;
using Assets.Arch.Mvc;
using UnityEngine;
using Assets.Arch.Interop;
using Assets.Arch.Events;
using Assets.NGUIUtils;

namespace Assets.Entities
{
    public class PlantationPlantController : BasicActionToolbarController
    {
        /// <summary>
        /// Private, so instances come only through CreateToolbar.
        /// </summary>
        private PlantationPlantController(PlantationItem item, Controller parent)
            : base(item, parent)
        {
            _actionButtonText = "Buttons_plant";
        }

        public static PlantationPlantController CreateToolbar(PlantationItem item, Controller parent)
        {
            PlantationPlantController returnToolbar = null;
            // Reuses the open toolbar of this type instead of creating a second one, overwriting
            // its Item and Parent with the new ones.
            if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(PlantationPlantController)))
            {
                returnToolbar = MonoSingleton<Toolbox>.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(PlantationPlantController)) as PlantationPlantController;
                returnToolbar.Item = item;
                returnToolbar.Parent = parent;
            }
            else
            {
                returnToolbar = new PlantationPlantController(item, parent);
            }

            return returnToolbar;
        }

        public override bool Instantiate()
        {
            var ans = base.Instantiate();
            if (ans)
            {
                var currentItem = (PlantationItem) Item;
                // The yield shown is each producing resource's count times FruitsCount; e.g. 5 per
                // fruit with 4 fruits lists 20.
                var allCost = new List< Requirement>();
                for (var i = 0; i < currentItem.PlantationType.ProducingGatherable.ProducingResources.Count; i++)
                {
                    var currResource = currentItem.PlantationType.ProducingGatherable.ProducingResources[i];
                    allCost.Add(new  Requirement(currResource.Type, currResource.Element, currResource.Count * currentItem.PlantationType.ProducingGatherable.FruitsCount));
                }
                Fill(currentItem.PlantationType.Name, currentItem.PlantationType.ProducingGatherable.ProducingTime, currentItem.PlantationType.ResourcesForPlanting, false, allCost);

                TutorialHandle();

                // Applies the item's current blocked state right away, since the Block event only
                // reports later changes.
                Block(currentItem.IsBlocked);
            }
            return ans;
        }

        public override void LinkEvents()
        {
            base.LinkEvents();

            var currentItem = (PlantationItem)Item;

            currentItem.Block += Block;

            if (_view != null)
            {
                var currentParent = (PlantationController)Parent;
                // The item and the parent are captured when events are linked, so the handler acts
                // on those objects even if Item or Parent is reassigned later.
                _view.Button.onClick.Add(new EventDelegate(() =>
                {
                    MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
                    currentItem.Plant();
                    MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar(false);
                    currentParent.Update();
                }));
            }
        }

        /// <summary>
        /// During a tutorial stage, points a hand at the plant button and adds a second click
        /// handler that reports the goal and removes the hand, but only if the stage is still
        /// active at click time.
        /// </summary>
        private void TutorialHandle()
        {
            if (MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow)
            {
                var shopButtonTouchHandle = new TouchingHandleStatic(0.2f, TouchingHandleStatic.HandOrientation.RightBottom, 1f);
                shopButtonTouchHandle.Instantiate();
                shopButtonTouchHandle.GameObject.transform.parent = GameObject.transform;
                shopButtonTouchHandle.SetPosition(_view.Button.transform.position);

                _view.Button.onClick.Add(new EventDelegate(() =>
                {
                    if (MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow)
                    {
                        GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(this));
                        shopButtonTouchHandle.Destroy();
                    }
                }));
            }
        }

        /// <summary>
        /// Shows the parent's NVT again and re-enables the button before the base teardown.
        /// </summary>
        public override void Destroy(Item item = null)
        {
            var currentParent = (PlantationController)Parent;
            currentParent.ShowNVT(true);
            Block(false);
            base.Destroy(item);
        }

        public override void UnLinkEvents()
        {
            var currentItem = (PlantationItem)Item;
            currentItem.Block -= Block;
            base.UnLinkEvents();
        }

        private void Block(bool willBeBlocked)
        {
            if (_view != null)
            {
                _view.Button.EnableButton(!willBeBlocked);
            }
        }
    }
}
