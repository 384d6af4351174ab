/*
 * Scene-side controller for one field chest. It spawns the chest prefab and forwards pushes to
 * ChestItem.Open. While the item is blocked, it greys the chest out and stops its input. On the
 * item's finish event it plays the opening visuals, drops the rewards and removes itself after a
 * delay. ChestItem raises BlockChest and FinishOpeningChest, and this class only reacts to them.
 */
using UnityEngine;
using Assets.Common;
using Message;
using Assets.Arch.Events;
using Assets.Arch.Interop.Timers;

namespace Assets.Entities
{
    public class ChestController : PlaceableController
    {
        InputListener _inputListener;
        ChestLabels _chestScript;
        public ChestController(ChestItem item) : base(item, Toolbox.Instance.SceneController)
        {
            // The prefab path comes from the chest type; a missing resource leaves Prefab null,
            // and InstantiateController then skips building the view.
            Prefab = Resources.Load<GameObject>(item.Type.PrefabForFieldName);
            // Only friend chests may sit near the order tree.
            CanBePlacedNearOrderTree = item.Type.Subtype == ChestSubtype.FRIEND_CHEST;
        }

        public override bool Instantiate()
        {
            // View setup, place occupation and event wiring happen only if the base placement
            // succeeded, and that result is returned to the caller.
            bool canBeInstantiated = base.Instantiate();
            if (canBeInstantiated)
            {
                InstantiateController();
                OccupyPlace();
                LinkEvents();
            }
            return canBeInstantiated;
        }

        public override void InstantiateController()
        {
            if (Prefab != null)
            {
                base.InstantiateController();
                _chestScript = GameObject.GetComponentInChildren<ChestLabels>();
                // The chest starts closed; FinishOpening switches to the open and effect objects.
                _chestScript.CloseChest.SetActive(true);
                _chestScript.OpenChest.SetActive(false);
                _chestScript.WOOWChest.SetActive(false);
            }
        }

        public override void LinkEvents()
        {
            base.LinkEvents();
            ChestItem chest = (ChestItem)Item;
            _inputListener = GameObject.GetComponentInChildren<InputListener>();
            if (_inputListener != null)
            {
                // A push asks the item to open; the item decides whether storage has room.
                _inputListener.AddListener<PushEvent>(StartOpening);
            }
            chest.FinishOpeningChest += FinishOpening;
            chest.BlockChest += Block;
        }

        private void Block(bool shouldBeBlocked)
        {
            if (GameObject != null)
            {
                // A blocked chest is tinted with the shared blocked colour and stops taking input,
                // and unblocking restores white.
                Color renderersColor = shouldBeBlocked ? UnityColorExt.BlockedColor : Color.white;
                _inputListener.IsBlocked = shouldBeBlocked;
                foreach (var renderer in GameObject.GetComponentsInChildren<Renderer>())
                {
                    // Sprite renderers are tinted through their own colour, other renderers
                    // through their material colour.
                    if (renderer is SpriteRenderer)
                    {
                        (renderer as SpriteRenderer).color = renderersColor;
                        continue;
                    }
                    renderer.material.color = renderersColor;
                }

            }
        }

        public void StartOpening(InputEvent obj)
        {
            ChestItem chest = (ChestItem)Item;
            chest.Open();
        }

        public void FinishOpening()
        {
            ChestItem chest = (ChestItem)Item;
            _chestScript.CloseChest.SetActive(false);
            _chestScript.OpenChest.SetActive(true);
            _chestScript.WOOWChest.SetActive(true);
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Small_Chest_open_with_wow_fx");
            for (int i = 0; i < chest.RewardResources.Count; i++)
            {
                Requirement requirement = chest.RewardResources[i];
                // Each reward is dropped and collected from the chest's world position.
                Toolbox.Instance.RequirementsManager.DropAndCollect(requirement, GameObject.transform.position, true);
            }

            // The info popup appears only for the player's first opened daily chest; setting the
            // flag first keeps it to one showing.
            if (!Toolbox.Instance.PlayerObserverData.PlayerData.Flags.FirstTimeOpenedDailyChest
                && chest.Type.Subtype == ChestSubtype.DAILY_CHEST)
            {
                Toolbox.Instance.PlayerObserverData.PlayerData.Flags.FirstTimeOpenedDailyChest = true;
                PopupTimerPanelController popupPanelController = new PopupTimerPanelController(chest, Toolbox.Instance.UserInterfacesManagerController, "Info_chest_title", "Info_chest", "DailyChest");
                popupPanelController.Instantiate();
            }
            switch (chest.Type.Subtype)
            {
                case ChestSubtype.DAILY_CHEST:
                    Toolbox.Instance.PlayerObserverData.PlayerData.CalculateDailyChestGenerationTimer();
                    break;
            }
            // Input listeners are dropped so the opened chest takes no more pushes during the
            // removal delay.
            _inputListener.RemoveAllListeners();

            // The chest view is destroyed after a delay of 3 through TimerDispatcher.
            TimerDispatcher.Instance.AddListner(3, () => { Destroy(); });
        }
    }
}
