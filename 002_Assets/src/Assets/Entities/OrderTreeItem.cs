/*
 * Represents the placed order tree. Its Id and scene position come from proto data, while its type
 * is read from shared admin data. Views listen to Update and Block, which MakeUpdate and MakeBlock
 * raise, and GetController builds a scene controller for it.
 */
using Assets.Arch.Interop;
using Assets.Arch.Mvc;
using Assets.Common;
using System;

namespace Assets.Entities
{
    public class OrderTreeItem : Item, ICalculate
    {
        #region Events

        public event Action Update;
        public event Action<bool> Block;

        #endregion

        #region Properties

        public int Id { get; set; }

        public Vector3 Position { get; set; }

        public OrderTreeType OrderTreeType
        {
            get
            {
                return Toolbox.Instance.AdminData.OrderTreeType;
            }
        }

        public bool IsBlocked { get; private set; }

        #endregion

        public OrderTreeItem(OrderTreeItem_Proto orderTreeItem)
        {
            Id = orderTreeItem.Id;
            Position = new Vector3(orderTreeItem.Position);         
        }

        #region Methods

        public void CalculateData()
        {
            
        }

        /// <summary>
        /// Builds a new controller on each call.
        /// </summary>
        public OrderTreeSceneController GetController()
        {
            return new OrderTreeSceneController(this);
        }

        public void MakeBlock(bool willBeBlocked)
        {
            // IsBlocked is set before Block is raised, so handlers that read it see the new state.
            IsBlocked = willBeBlocked;
            if (Block != null)
            {
                Block(willBeBlocked);
            }
        }

        public void MakeUpdate()
        {
            if (Update != null)
            {
                Update();
            }
        }

        #endregion
    }
}
