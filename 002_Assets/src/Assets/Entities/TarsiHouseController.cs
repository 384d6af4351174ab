/*
 * Scene controller for the house: it places the house view, shows which chest sits in each slot
 * and opens the house dialog on a tap. Instantiate creates the view, links events, occupies the
 * grid place and draws the slots once, after which the item's Update event redraws them. A tap
 * both bumps and interacts; interacting asks the item to raise its open-dialog event, which
 * reaches ShowDialog, where level and zone checks choose between the house dialog, a closed-zone
 * popup and a coming-soon dialog.
 */
using System.Linq;
using UnityEngine;

namespace Assets.Entities
{
    public class TarsiHouseController : PlaceableController
    {
        private global::TarsiHouseView _view;

        public TarsiHouseController(TarsiHouseItem item) : base(item, MonoSingleton<Toolbox>.Instance.SceneController)
        {
            Prefab = Resources.Load<GameObject>(item.Type.PrefabForSceneName);
        }

        #region Factory

        public override bool Instantiate()
        {
            var isInstantiate = base.Instantiate();
            if (isInstantiate)
            {
                InstantiateController();
                LinkEvents();
                OccupyPlace();

                Update();
            }

            return isInstantiate;
        }

        public override void InstantiateController()
        {
            base.InstantiateController();

            // Update returns early while this view component is null, so slots are drawn only once
            // it is found.
            _view = GameObject.GetComponent<global::TarsiHouseView>();
        }

        public override void LinkEvents()
        {
            base.LinkEvents();

            var listener = GameObject.GetComponent<Assets.Arch.Events.InputListener>();
            // Both handlers listen to the same push event, so one tap plays the bump animation and
            // also requests the dialog.
            listener.AddListener<Assets.Arch.Events.PushEvent>(Bump);
            listener.AddListener<Assets.Arch.Events.PushEvent>(Interact);

            var tarsiHouseItem = Item as TarsiHouseItem;
            tarsiHouseItem.OpenMainDialog += ShowDialog;
            tarsiHouseItem.Update += Update;
            tarsiHouseItem.Block += BlockPlaceableController;
        }

        public override void UnLinkEvents()
        {
            base.UnLinkEvents();

            var listener = GameObject.GetComponent<Assets.Arch.Events.InputListener>();
            // Removes every listener on the input component, not only the two added here.
            listener.RemoveAllListeners();

            var tarsiHouseItem = Item as TarsiHouseItem;
            tarsiHouseItem.OpenMainDialog -= ShowDialog;
            tarsiHouseItem.Update -= Update;
            tarsiHouseItem.Block -= BlockPlaceableController;
        }

        #endregion

        public override void Update()
        {
            base.Update();

            if (_view == null)
            {
                return;
            }

            // Сундуки в ячейках домика видны на сцене
            var tarsiHouseItem = Item as TarsiHouseItem;
            // Pairs view slots with item slots by position; extra slots on either side are left
            // untouched, and item slot order follows the dictionary's enumeration.
            for (int i = 0; i < _view.Slots.Count && i < tarsiHouseItem.Slots.Count; i++)
            {
                TarsiChestItem chest = null;
                int chestId = tarsiHouseItem.Slots.ElementAt(i).Value;
                // An id of 0 or below marks an empty slot, and an id with no matching chest is
                // drawn as empty too.
                if (chestId > 0)
                {
                    MonoSingleton<Toolbox>.Instance.PlayerObserverData.TarsiChestItems.Rows.TryGetValue(chestId, out chest);
                }

                // An empty slot yields the enum value 0; each model shows only when the subtype
                // equals its own value, so at most one model shows per slot.
                var subtype = chest == null ? 0 : (TarsiHouseType.ChestSubtype)chest.Type.Id;
                _view.Slots[i].WoodenChest.gameObject.SetActive(subtype == TarsiHouseType.ChestSubtype.Wooden);
                _view.Slots[i].SilverChest.gameObject.SetActive(subtype == TarsiHouseType.ChestSubtype.Silver);
                _view.Slots[i].GoldenChest.gameObject.SetActive(subtype == TarsiHouseType.ChestSubtype.Golden);
            }
        }

        public override void Bump(Assets.Arch.Events.InputEvent e)
        {
            base.Bump(e);

            if (_view != null && _view.Animator != null)
            {
                _view.Animator.Play(Animator.StringToHash("bump"));
            }
        }

        public override void Interact(Assets.Arch.Events.InputEvent e)
        {
            base.Interact(e);

            var tarsiHouseItem = Item as TarsiHouseItem;
            tarsiHouseItem.MakeOpenMainDialog();
        }

        private void ShowDialog()
        {
            var tarsiHouseItem = Item as TarsiHouseItem;
            var levelForAvailable = tarsiHouseItem.Type.LevelForAvailable;
            // Below the required level a coming-soon dialog opens with the level put into its
            // text; otherwise the cells under the house shape decide between the dialog and the
            // closed-zone popup.
            if (MonoSingleton<Toolbox>.Instance.PlayerObserverData.PlayerData.Level >= levelForAvailable)
            {
                var positions = Assets.Common.GridUtils.CalculatePositionWithShape(tarsiHouseItem.Type.Shape, tarsiHouseItem.Position);
                if (MonoSingleton<Toolbox>.Instance.DynamicData.ZoneItems.IsOnOpenedZone(positions))
                {
                    // The dialog is created only in the callback, after the camera move has
                    // finished.
                    Assets.Common.CameraUtils.MoveToObject(GameObject, Vector3.zero, () =>
                    {
                        var dialog = TarsiHouseDialogController.CreateDialog(tarsiHouseItem, this);
                        dialog.Instantiate();
                    });
                }
                else
                {
                    ComingSoonFabric.InstantiateZoneClosedPopup(positions);
                }
            }
            else
            {
                var comingSoon = ComingSoonFabric.CreateDialog(tarsiHouseItem.Type.Name, tarsiHouseItem.Type.ComingSoonLocalizationKey,
                    tarsiHouseItem.Type.PrefabForComingSoonDialog, string.Format(global::Localization.Get("coming_soon_everything"), levelForAvailable));
                comingSoon.Instantiate();
            }
        }
    }
}
