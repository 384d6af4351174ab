/*
 * Holds the obstacle dialog's Inspector references and the draggable requirement item. The item
 * reports drag start and end through OnMovingProcess and follows the pointer while dragged.
 * Released over a UIDragDropContainer, it dispatches a global event carrying its Cell, then snaps
 * back to its original parent and position.
 */
using System;
using Assets.Arch.Events;
using UnityEngine;

namespace Assets.Entities
{
    public class AltarMinigameObstacleDialogView : MonoBehaviour
    {

        [Header("Common")]
        public UISprite RequirementIcon;
        public UILabel RequirementCountLabel;
        public Transform Arrow;

        [Header("Drag")]
        public GameObject DragContainer;
        public AltarObstacleDialogDragDropItem DragItem;
        public GameObject OnDragHideObject;
    }

    public class AltarObstacleDialogDragDropItem: CommonUIDragDrop
    {
        public event Action<bool> OnMovingProcess;

        [HideInInspector]
        public AltarMinigameCell Cell;
        private Vector3 _startPosition;
        private Transform _parent;


        protected override void OnDragStart()
        {
            // Recorded before the base call, so release can restore the parent and position the
            // item had before the drag.
            this._parent = this.transform.parent;
            this._startPosition = this.transform.position;
            
            base.OnDragStart();

            if (this.OnMovingProcess != null)
            {
                this.OnMovingProcess(true);
            }
        }

        protected override void OnDragDropMove(Vector2 delta)
        {
            // Follows the pointer's absolute position through the UI camera instead of adding up
            // the delta.
            mTrans.position = Toolbox.Instance.UserInterfacesManagerController.UICamera.ScreenToWorldPoint(_inputController.GetPushPosition());
        }

        protected override void OnDragDropRelease(GameObject surface)
        {
            base.OnDragDropRelease(surface);

            if (surface != null)
            {
                var container = surface.GetComponent<UIDragDropContainer>();
                if (container != null)
                {
                    GlobalEventDispatcher.Instance.DispatchEvent(new AltarMinigameObstacleRequirementPutEvent(this.Cell));
                }
            }

            this.transform.parent = _parent;
            this.transform.position = this._startPosition;
            // Disabling and then re-enabling runs the object's OnDisable and OnEnable handlers
            // after it is snapped back.
            this.gameObject.SetActive(false);
            this.gameObject.SetActive(true);

            if (this.OnMovingProcess != null)
            {
                this.OnMovingProcess(false);
            }
        }

    }
}
