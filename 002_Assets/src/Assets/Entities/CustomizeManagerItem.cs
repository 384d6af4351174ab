/*
 * Holds the player's customization state on the client: element ownership flags keyed by item id
 * and set reward flags keyed by set id, built from a server proto and topped up with defaults for
 * every set and element the admin catalog knows. The public actions (SaveOutfit, BuySetElement,
 * UnlockSetElement, ViewNewSetElement and CollectReward) raise BlockDialog(true) and send a
 * CUSTOMIZE message. The matching ServerAnswer methods update local state, notify listeners
 * through OnNewItemAdded or OnUpdateView, and raise BlockDialog(false). Lookups from a catalog
 * element type go through a type-id-to-item-id map filled in the constructor, so the constructor
 * must finish before any GetSetElementItem call.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#endregion

namespace Assets.Entities
{
    public class CustomizeManagerItem : Assets.Arch.Mvc.Item
    {
        public CustomizeManagerItem(CustomizeManagerItem_Proto proto)
        {
            // All three maps are created before any filling because the loops below add into them.
            // An id repeated in the proto makes Dictionary.Add throw an ArgumentException.
            RowsSetElementItems = new Dictionary<int, SetElementItem>();
            RowsSetItems = new Dictionary<int, CustomizeSetItem>();
            _typeIdItemIdPairs = new Dictionary<int, int>();
            // The catalog is read from the Toolbox admin data, so it must be loaded before this
            // item is built; the proto only overrides the defaults taken from it.
            CustomizeManagerType = MonoSingleton<Toolbox>.Instance.AdminData.CustomizeManagerType;
            if (proto.CustomizeSetItems != null)
                for (var i = 0; i < proto.CustomizeSetItems.Count; i++)
                {
                    var setItem = new CustomizeSetItem(proto.CustomizeSetItems[i]);
                    // Set items are keyed by catalog set id, the same key the catalog uses in
                    // CustomizeSets.
                    RowsSetItems.Add(setItem.CustomizeSetType.Id, setItem);
                }
            //Серверу можно не говорить о каждом новом сете, который может потребоваться в будущем. 
            foreach (var customizeSetType in CustomizeManagerType.CustomizeSets)
            {
                // Sets the proto did not mention get a fresh item with RewardForSetReceived false,
                // so every catalog set id later resolves in RowsSetItems.
                if (!RowsSetItems.ContainsKey(customizeSetType.Key))
                {
                    RowsSetItems.Add(customizeSetType.Key,
                        new CustomizeSetItem(customizeSetType.Value));
                }
            }
            if (proto.AllElements != null)
                for (var i = 0; i < proto.AllElements.Count; i++)
                {
                    var elementItem = new SetElementItem(proto.AllElements[i]);
                    // Each element item is stored under its own Id, so a key always equals the Id
                    // of the item it holds.
                    RowsSetElementItems.Add(elementItem.Id, elementItem);
                }

            //Серверу можно не говорить о каждом новом элементе для сета, который может появиться в будущем. 
            foreach (var customizeSetType in CustomizeManagerType.CustomizeSetsOfSetElements)
            {
                // Keys here are set element type ids. When no item sits under that id, a default
                // item is created that is not received, locked and unreviewed, with Id equal to
                // the type id. Example: catalog element 17 with no proto item gives
                // RowsSetElementItems[17] holding an item with Id 17.
                if (!RowsSetElementItems.ContainsKey(customizeSetType.Key))
                {
                    RowsSetElementItems.Add(customizeSetType.Key,
                        new SetElementItem(CustomizeManagerType.FindSetElementById(customizeSetType.Key)));
                }
                // Every entry of RowsSetElementItems is stored under its own Id, so each pair
                // recorded here maps a type id to the same number. GetSetElementItem depends on
                // every catalog element having a pair.
                _typeIdItemIdPairs.Add(customizeSetType.Key, RowsSetElementItems[customizeSetType.Key].Id);
            }
        }

        /// <summary>
        /// Used only by Clone, which fills every property through an object initializer.
        /// </summary>
        private CustomizeManagerItem()
        {
        }
        public Dictionary<int, SetElementItem> RowsSetElementItems { get; private set; }
        public Dictionary<int, CustomizeSetItem> RowsSetItems { get; private set; }
        public CustomizeManagerType CustomizeManagerType { get; private set; }

        /// <summary>
        /// Raised with the stored item after an element is received, bought or unlocked.
        /// </summary>
        public event Action<SetElementItem> OnNewItemAdded;
        public event Action OnUpdateView;
        /// <summary>
        /// Carries true when a request is sent and false when its answer has been handled.
        /// </summary>
        public event Action<bool> BlockDialog;

        /// <summary>
        /// Flattens the elements of every set that the catalog assigns to the character's type into
        /// their stored items, in set order. A type with no sets gives an empty list.
        /// </summary>
        public List<SetElementItem> GetElementsForCharacter(CharacterItem character)
        {
            var sets = CustomizeManagerType.GetSetsForCharacter(character.CharacterType.Id);
            var elements = new List<SetElementItem>();
            for (var i = 0; i < sets.Count; i++)
                for (var j = 0; j < sets[i].SetElements.Count; j++)
                    elements.Add(GetSetElementItem(sets[i].SetElements[j]));
            return elements;
        }

        public List<CustomizeSetItem> GetSetsForCharacter(CharacterItem character)
        {
            var sets = CustomizeManagerType.GetSetsForCharacter(character.CharacterType.Id);
            var setItems = new List<CustomizeSetItem>();
            for (var i = 0; i < sets.Count; i++)
            {
                // This index cannot miss for catalog sets, because the constructor added an item
                // for every id in CustomizeSets.
                setItems.Add(RowsSetItems[sets[i].Id]);
            }
            return setItems;
        }
        [Obsolete("Use RequirementManager.Add() instead of this")]
        public void Add(List<Requirement> requirements)
        {
            // Only CUSTOMIZE_SET_ELEMENT requirements are handled and other types are skipped.
            // Each match is marked received and not yet reviewed, then announced through
            // OnNewItemAdded.
            for (var i = 0; i < requirements.Count; i++)
            {
                var requirement = requirements[i];
                if (requirement.Type == RequirementType.CUSTOMIZE_SET_ELEMENT)
                {
                    var setElement = CustomizeManagerType.FindSetElementById(requirement.Element);
                    var setElementItem = GetSetElementItem(setElement);
                    if (setElementItem!=null)
                    {
                        setElementItem.Receive();
                        setElementItem.Reviewed = false;
                        if (OnNewItemAdded != null)
                            OnNewItemAdded(setElementItem);
                    }
                }
            }
        }

        [Obsolete("Use RequirementManager.Has() instead of this")]
        public bool Has(Requirement requirement)
        {
            // Допустимо только для типа SET_ELEMENT
            var setElement = CustomizeManagerType.FindSetElementById(requirement.Element);
            var setElementItem = GetSetElementItem(setElement);
            // Returns the Received flag of the stored item for the requirement's element id.
            return setElementItem.Received;
        }

        public void SaveOutfit(int characterItemId, List<SetElementType> equippedElements)
        {
            // Converts the equipped types to their ids, keeping their order, because the request
            // carries ids only.
            var idsOfElements = new List<int>(equippedElements.Count);
            for (var i = 0; i < equippedElements.Count; i++)
                idsOfElements.Add(equippedElements[i].Id);

            // The dialog stays blocked until SaveOutfitServerAnswer runs.
            MakeDialogBlock(true);
            SaveOutfitServerQuery(characterItemId, idsOfElements);
        }

        public void ViewNewSetElement(SetElementItem setElement)
        {
            MakeDialogBlock(true);
            ViewNewSetElementServerQuery(setElement.Id);
        }

        public void BuySetElement(SetElementItem setElement)
        {
            // Shared continuation that blocks the dialog and sends the buy request. It is passed
            // to Spend as the third argument. It also runs at the end of the fourth-argument
            // callback, which first calls Spend again with the same price and no callbacks.
            Action actionIfSucceed = () =>
            {
                MakeDialogBlock(true);
                BuySetElementServerQuery(setElement.Id);
            };
            MonoSingleton<Toolbox>.Instance.RequirementsManager.Spend(setElement.SetElementType.PurchasePrice, null,
                actionIfSucceed,
                () =>
                {
                    MonoSingleton<Toolbox>.Instance.RequirementsManager.Spend(setElement.SetElementType.PurchasePrice,
                        null, null, null);
                    actionIfSucceed();
                });
        }

        public void UnlockSetElement(SetElementItem setElement)
        {
            // Same pattern as BuySetElement, but it uses UnlockPrice and sends the unlock request.
            Action actionIfSucceed = () =>
            {
                MakeDialogBlock(true);
                UnlockSetElementServerQuery(setElement.Id);
            };
            MonoSingleton<Toolbox>.Instance.RequirementsManager.Spend(setElement.SetElementType.UnlockPrice, null,
                actionIfSucceed,
                () =>
                {
                    MonoSingleton<Toolbox>.Instance.RequirementsManager.Spend(setElement.SetElementType.UnlockPrice,
                        null, null,
                        null);
                    actionIfSucceed();
                });
        }

        public void CollectReward(CustomizeSetItem setItem)
        {
            MakeDialogBlock(true);
            CollectRewardServerQuery(setItem.CustomizeSetType.Id);
        }

        /// <summary>
        /// Sends the character id and the full list of equipped element ids in a single message.
        /// </summary>
        private void SaveOutfitServerQuery(int characterItemId, List<int> equippedElements)
        {
            var customizeProto = new CustomizeMessage_Proto();
            customizeProto.Function = CustomizeFunction.CUSTOMIZE_OUTFIT_SAVE;
            customizeProto.CharacterId = characterItemId;
            customizeProto.SetElementItemIds = equippedElements;
            Debug.Log("Start send message CUSTOMIZE_OUTFIT_SAVE");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.CUSTOMIZE, customizeProto);
        }

        public bool CheckCharacterHasNewItem(CharacterItem characterItem)
        {
            // Returns true at the first element whose Reviewed flag is false. Example: elements
            // with Reviewed true, false, true stop the loop at index 1 and return true. A
            // character with no elements returns false.
            var result = false;
            var characterSetElements = GetElementsForCharacter(characterItem);
            for (var i = 0; i < characterSetElements.Count; i++)
            {
                if (!characterSetElements[i].Reviewed)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Sends a one-element id list; the view and unlock requests below use the same message
        /// shape.
        /// </summary>
        private void BuySetElementServerQuery(int elementSetIdToBuy)
        {
            var customizeProto = new CustomizeMessage_Proto();
            customizeProto.Function = CustomizeFunction.CUSTOMIZE_BUY;
            var idsOfElements = new List<int> { elementSetIdToBuy };
            customizeProto.SetElementItemIds = idsOfElements;

            Debug.Log("Start send message CUSTOMIZE_BUY");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.CUSTOMIZE, customizeProto);
        }

        private void ViewNewSetElementServerQuery(int elementSetIdToBuy)
        {
            var customizeProto = new CustomizeMessage_Proto();
            customizeProto.Function = CustomizeFunction.CUSTOMIZE_OUTFIT_VIEW;
            var idsOfElements = new List<int> { elementSetIdToBuy };
            customizeProto.SetElementItemIds = idsOfElements;

            Debug.Log("Start send message CUSTOMIZE_OUTFIT_VIEW");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.CUSTOMIZE, customizeProto);
        }

        private void UnlockSetElementServerQuery(int elementSetIdToUnlock)
        {
            var customizeProto = new CustomizeMessage_Proto();
            customizeProto.Function = CustomizeFunction.CUSTOMIZE_UNLOCK;
            var idsOfElements = new List<int> { elementSetIdToUnlock };
            customizeProto.SetElementItemIds = idsOfElements;

            Debug.Log("Start send message CUSTOMIZE_UNLOCK");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.CUSTOMIZE, customizeProto);
        }

        /// <summary>
        /// Sends the set id in SetIds rather than in SetElementItemIds.
        /// </summary>
        private void CollectRewardServerQuery(int customizeSetItemId)
        {
            var customizeProto = new CustomizeMessage_Proto();
            customizeProto.Function = CustomizeFunction.CUSTOMIZE_COLLECT_REWARD_FOR_FULL_SET;
            var setIds = new List<int> { customizeSetItemId };
            customizeProto.SetIds = setIds;

            Debug.Log("Start send message CUSTOMIZE_COLLECT_REWARD_FOR_FULL_SET");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.CUSTOMIZE, customizeProto);
        }

        /// <summary>
        /// Applies the saved outfit only when the character id is found in the dynamic character
        /// rows. In that case it clears any preview, equips the given element ids, unblocks the
        /// dialog and refreshes views.
        /// </summary>
        public void SaveOutfitServerAnswer(int characterItemId, List<int> equippedElements)
        {
            CharacterItem characterItem = null;
            if (MonoSingleton<Toolbox>.Instance.DynamicData.CharacterItems.Rows.TryGetValue(characterItemId, out characterItem))
            {
                characterItem.ResetOutfitPreview();
                characterItem.EquipSetElements(equippedElements);
                MakeDialogBlock(false);
                if (OnUpdateView != null)
                    OnUpdateView();
                Debug.Log("OUTFIT SAVED");
            }
            else
            {
                SystemInformationController.Debug("Cannot Find CharacterItem with id: " + characterItemId);
            }
        }

        public void ViewNewSetElementServerAnswer(List<int> elementSetItemIds)
        {
            // Only the first id of the answer is used. Its stored item is marked reviewed, so
            // CheckCharacterHasNewItem stops counting it.
            if (RowsSetElementItems[elementSetItemIds[0]] != null)
            {
                RowsSetElementItems[elementSetItemIds[0]].Reviewed = true;
            }

            if (OnUpdateView != null)
                OnUpdateView();

            MakeDialogBlock(false);
        }

        public void BuySetElementServerAnswer(SetElementItem elementSetItem)
        {
            // Ownership is recorded only when the answer's item reports Received. A requirement of
            // count 1 for the item's id is then added to the RequirementsManager, and the stored
            // item is marked reviewed.
            if (RowsSetElementItems[elementSetItem.Id] != null && elementSetItem.Received)
            {
                MonoSingleton<Toolbox>.Instance.RequirementsManager.Add(new Requirement(RequirementType.CUSTOMIZE_SET_ELEMENT,
                    elementSetItem.Id, 1));
                RowsSetElementItems[elementSetItem.Id].Reviewed = true;
            }
            else
            {
                Debug.Log("Set element Item not found");
            }

            // Если элемент был куплен во время примерки, то он автоматически одевается
            var setOfSetElement = CustomizeManagerType.FindSetBySetElementId(elementSetItem.SetElementType.Id);
            // The character row is looked up with the set's CharacterTypeId. If it is found, the
            // preview is cleared and the bought element is equipped.
            CharacterItem characterItem = null;
            if (MonoSingleton<Toolbox>.Instance.DynamicData.CharacterItems.Rows.TryGetValue(setOfSetElement.CharacterTypeId, out characterItem))
            {
                characterItem.ResetOutfitPreview();
                characterItem.EquipSetElement(elementSetItem.SetElementType);
            }

            // Listeners get the stored item, not the instance that came with the answer.
            if (OnNewItemAdded != null)
                OnNewItemAdded(RowsSetElementItems[elementSetItem.Id]);

            MakeDialogBlock(false);
        }

        public void UnlockSetElementServerAnswer(SetElementItem elementSetItem)
        {
            // The stored item's Unlocked flag is set only when the answer reports the element as
            // unlocked.
            if (RowsSetElementItems[elementSetItem.Id] != null && elementSetItem.Unlocked)
            {
                RowsSetElementItems[elementSetItem.Id].Unlock();
            }
            else
            {
                Debug.Log("Set element Item not found");
            }

            if (OnNewItemAdded != null)
                OnNewItemAdded(RowsSetElementItems[elementSetItem.Id]);

            MakeDialogBlock(false);
        }

        public void CollectRewardServerAnswer(CustomizeSetItem setItem)
        {
            // The answer's set item replaces the stored one. The reward window is shown only if
            // the answer says the reward was received.
            if (RowsSetItems[setItem.CustomizeSetType.Id] != null)
            {
                RowsSetItems[setItem.CustomizeSetType.Id] = setItem;
                if (setItem.RewardForSetReceived)
                    MonoSingleton<Toolbox>.Instance.RequirementsManager.ShowDialogRewardWindow(
                        setItem.CustomizeSetType.RewardForCompleteSet);
            }

            if (OnUpdateView != null)
                OnUpdateView();

            MakeDialogBlock(false);
            // Achievement progress rises by one on every answer, whether or not the reward flag
            // was set.
            MonoSingleton<Toolbox>.Instance.AchievementManager.ChangeAchievementProgress(MonoSingleton<Toolbox>.Instance.AchievementManager.AchievementId_CollectCustomizeFullSet, 1);
        }

        /// <summary>
        /// Copies the three maps into new dictionaries but keeps the same item instances and the
        /// same catalog. Changing Received or Reviewed on an item through the clone therefore
        /// changes it here too, while replacing a dictionary entry does not.
        /// </summary>
        public CustomizeManagerItem Clone()
        {
            return new CustomizeManagerItem
            {
                RowsSetElementItems = new Dictionary<int, SetElementItem>(RowsSetElementItems),
                RowsSetItems = new Dictionary<int, CustomizeSetItem>(RowsSetItems),
                CustomizeManagerType = CustomizeManagerType,
                _typeIdItemIdPairs = new Dictionary<int, int>(_typeIdItemIdPairs)
            };
        }

        /// <summary>
        /// Resolves a catalog element type to its stored item through _typeIdItemIdPairs. A type id
        /// missing from the catalog's element-to-set map throws KeyNotFoundException.
        /// </summary>
        public SetElementItem GetSetElementItem(SetElementType setElementType)
        {
            var setElementItemId = _typeIdItemIdPairs[setElementType.Id];
            var setElementItem = RowsSetElementItems[setElementItemId];
            return setElementItem;
        }

        public SetElementItem GetSetElementItem(int setElementItemId)
        {
            return RowsSetElementItems[setElementItemId];
        }

        /// <summary>
        /// Filled once in the constructor from the catalog's element ids.
        /// </summary>
        private Dictionary<int, int> _typeIdItemIdPairs;

        /// <summary>
        /// Raises BlockDialog with the given flag; with no subscribers it does nothing.
        /// </summary>
        public void MakeDialogBlock(bool shouldBeBlocked)
        {
            if (BlockDialog != null)
                BlockDialog(shouldBeBlocked);
        }
    }
}
