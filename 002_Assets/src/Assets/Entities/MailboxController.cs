/*
 * Places a mailbox in the scene and ties its view, input, toolbar bubble and dialog to a shared
 * MailboxItem. Instantiate builds the object and then subscribes to item events, so later item
 * changes reach Update. Update keeps the animation and the bubble in step with unread letters. A
 * push both plays a bump animation and opens the letters dialog. After a move the position goes to
 * the server, and the controller stays blocked until the item reports the server answer.
 */
using UnityEngine;
using Assets.Arch.Events;
using Assets.Entities;
using System;

namespace Assets.Entities
{
    public class MailboxController : MovableController
    {
        private MailboxView _view;
        private MailboxNVT _nvt;

        public MailboxController(MailboxItem item) : base(item, Toolbox.Instance.SceneController)
        {
            Prefab = Resources.Load<GameObject>(item.Type.PrefabForSceneName);
        }


        public override bool Instantiate()
        {
            bool result = base.Instantiate();
            if (result)
            {
                InstantiateController();

                _view = GameObject.GetComponent<MailboxView>();

                _mainInputListener = GameObject.GetComponent<InputListener>();

                OccupyPlace();
                LinkEvents();
                // No bubble is spawned in friend mode, so _nvt stays null there and Update skips
                // it.
                if (!Toolbox.Instance.isFriendModeActive)
                    SpawnNVT();
                Update();
                
            }


            return result;
        }

        #region events

        public override void LinkEvents()
        {
            base.LinkEvents();
            // Both handlers listen for the same push, so one tap both bumps the mailbox and opens
            // the dialog.
            _mainInputListener.AddListener<PushEvent>(Bump);
            _mainInputListener.AddListener<PushEvent>(Interact);
            MailboxItem item = Item as MailboxItem;
            item.Update += Update;
            item.Block += BlockPlaceableController;

            ItemMoved += ThisThingMoved;
        }

        public override void Interact(InputEvent e)
        {
            base.Interact(e);
            MailboxDialogController _dialog = MailboxDialogController.CreateDialog(Item as MailboxItem, this);
            _dialog.Instantiate();
        }

        public override void Bump(InputEvent e)
        {
            base.Bump(e);
            MailboxItem item = Item as MailboxItem;
            _view.SwitchToBumpAnimation(item.IsFull);
        }

        public override void Update()
        {
            base.Update();
            MailboxItem item = Item as MailboxItem;

            if (_view != null)
                _view.SwitchToIdleAnimation(item.IsFull);
            // The bubble shows only while some letter is unread, as IsFull reports.
            if (_nvt != null)
                _nvt.GameObject.SetActive(item.IsFull);
        }

        private void SpawnNVT()
        {
            DestroyNVT();
            _nvt = new MailboxNVT(Item as MailboxItem, this);
            _nvt.Instantiate();
        }

        private void DestroyNVT()
        {
            if (_nvt != null)
                _nvt.Destroy();
        }

        public override void UnLinkEvents()
        {
            base.UnLinkEvents();
            // Removes every listener on the input listener, not only the two added in LinkEvents.
            _mainInputListener.RemoveAllListeners();
            MailboxItem item = Item as MailboxItem;
            item.Update -= Update;
            item.Block -= BlockPlaceableController;
            ItemMoved -= ThisThingMoved;
        }

        #endregion

        private void ThisThingMoved()
        {
            MailboxItem mailbox = (MailboxItem)Item;
            mailbox.FinishMovingQueryToServer(_lastSavedPosition, IsRotated); //Отправка на сервер позиции почтового ящика
            // Stays blocked until FinishMovingServerAnswer raises the item's Block event with
            // false.
            BlockPlaceableController(true);
        }
    }
}
