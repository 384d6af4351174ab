/*
 * Drives one order entry in the order tree dialog. It spawns the entry's view under the parent,
 * keeps it in step with its order cell and reports clicks as a selection. Instantiate builds the
 * view, links events, draws once and applies the cell's block state. After linking, the cell's
 * Update and Block events and the order collection's Select event redraw or block this entry, and
 * each redraw also refreshes the parent dialog. Original sprite colours are cached when the view
 * is created, so blocking can gray everything out and unblocking can restore each sprite.
 */
using Assets.Arch.Mvc;
using Assets.NGUIUtils;
using System;
using System.Collections.Generic;
using System.Linq;
using TimeSpan = System.TimeSpan;

namespace Assets.Entities
{
    public class OrderTreeController : Controller
    {
        /// <summary>
        /// Background sprite names for the six combinations of selected or not selected with
        /// rejected, ready or not ready.
        /// </summary>
        private const string _readyToCompleteSelected = "Order_green_label_active";
        private const string _readyToCompleteNotSelected = "Order_green_label_inactive";
        private const string _notReadyToCompleteSelected = "Order_orange_label_active";
        private const string _notReadyToCompleteNotSelected = "Order_orange_label_inactive";
        private const string _rejectedSelected = "Order_orange_label_active_cut_off";
        private const string _rejectedNotSelected = "Order_orange_label_inactive_cut_off";
        private const string _orderNormalRibbon = "order_ribbon_ready";
        /// <summary>
        /// Original colour of every sprite in the view, captured in InstantiateController and used
        /// by Block to undo the blocked tint.
        /// </summary>
        private Dictionary<UISprite, UnityEngine.Color> _cashedSprites;

        public OrderView OrderViewScript;

        /// <summary>
        /// Looks the owner up again through the dialog item's cell on every access.
        /// </summary>
        private CharacterItem _orderOwner { get { OrderCellItem cell = (Item as OrderDialogItem).Cell; return Toolbox.Instance.DynamicData.CharacterItems.FindCharacter(cell.Order.Owner); } }
        private OrderAmplitudeOscillation _animationScript;

        public OrderTreeController(OrderDialogItem item, Controller parent) : base(item, parent) 
        {
            Prefab = UnityEngine.Resources.Load<UnityEngine.GameObject>("OrderTreeOneOrderView");
        }

        /// <summary>
        /// Создаёт controller. Ссылка на entity-объект должна быть корректна. После инициализации контроллера, entity-объект должен быть уже готов к использованию.
        /// </summary>
        /// <returns>Созданный контроллер</returns>
        public override bool Instantiate()
        {
            bool result = base.Instantiate();
            if (result)
            {
                InstantiateController();
                LinkEvents();
                Update();
                OrderDialogItem orderDialogItem = Item as OrderDialogItem;
                // Runs after Update, which blocks by the order's flag, so the cell's flag decides
                // the final state here.
                Block(orderDialogItem.Cell.IsBlocked);
            }
            return result;
        }

        /// <summary>
        /// Инициализирует этот controller. Ссылка на entity-объект все еще валидна.
        /// </summary>
        public override void InstantiateController()
        {
            OrderDialogItem orderDialogItem = Item as OrderDialogItem;
            GameObject = NGUITools.AddChild(Parent.GameObject, Prefab);
            OrderViewScript = GameObject.GetComponent<OrderView>();
            _animationScript = GameObject.GetComponent<OrderAmplitudeOscillation>();
            // Inactive children are included, so sprites that are shown later are also cached.
            UISprite[] allUISprites = GameObject.GetComponentsInChildren<UISprite>(true);
            _cashedSprites = new Dictionary<UISprite, UnityEngine.Color>();
            for (int i = 0; i < allUISprites.Length; ++i)
            {
                UISprite sprite = allUISprites[i];
                _cashedSprites.Add(sprite, sprite.color);
            }
            OrderViewScript.CharacterHeadSprite.SetSprite(orderDialogItem.Cell.Order.Owner.PrefabForUIName);
        }

        /// <summary>
        /// Свзяывает все внешние объекты в тот вид, в котором они должны функционировать.
        /// </summary>
        public void SetParent(UnityEngine.GameObject parent)
        {
            GameObject.transform.parent = parent.transform;
        }

        /// <summary>
        /// Связывает сообщения для обработки
        /// </summary>
        public override void LinkEvents()
        {
            // Clearing first keeps repeated LinkEvents calls from stacking duplicate click
            // handlers.
            OrderViewScript.Button.onClick.Clear();
            OrderViewScript.Button.onClick.Add(new EventDelegate(Select));
            // Handlers run in the order they were added: selection first, then the click animation
            // and sound.
            OrderViewScript.Button.onClick.Add(new EventDelegate(() => {
                _animationScript.MakeClickAnimation(null);
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Orders_List");
            })); 
            OrderDialogItem orderDialogItem = Item as OrderDialogItem;            
            orderDialogItem.Cell.Block += Block;
            orderDialogItem.Cell.Update += Update;            
            // A selection anywhere in the collection reaches UpdateAfterSelecting, so every linked
            // entry redraws its selected or unselected look.
            Toolbox.Instance.DynamicData.OrderCellItems.Select += UpdateAfterSelecting;
            base.LinkEvents();
        }

        public override void UnLinkEvents()
        {
            OrderDialogItem orderDialogItem = Item as OrderDialogItem;
            orderDialogItem.Cell.Block -= Block;
            orderDialogItem.Cell.Update -= Update;
            Toolbox.Instance.DynamicData.OrderCellItems.Select -= UpdateAfterSelecting;
            base.UnLinkEvents();
        }

        public void AnimatedDestroy(Action callback = null)
        {
            // The caller's callback runs when the fly-away animation ends, before this controller
            // unlinks and destroys its view.
            _animationScript.MakeFlyAwayAnimation(() =>
            {
                if (callback != null) { callback(); }
                Destroy();
            });
        }

        /// <summary>
        /// Уничтожает контроллер.
        /// </summary>
        public override void Destroy(Item item = null)
        {
            // Events are unlinked whether or not the view still exists.
            UnLinkEvents();
            if (GameObject != null)
            {
                NGUITools.Destroy(GameObject);
            }
        }

        /// <summary>
        /// Отмечает этот ордер как выбранный.
        /// </summary>
        public void Select()
        {
            OrderDialogItem orderDialogItem = Item as OrderDialogItem;            
            Toolbox.Instance.DynamicData.OrderCellItems.MakeSelect(orderDialogItem.Cell.Id);
        }

        /// <summary>
        /// Обновляет представление текущего заказа
        /// </summary>
        public override void Update()
        {
            OrderCellItem cell = (Item as OrderDialogItem).Cell;
            OrderItem order = cell.Order;
            TimeSpan timerForRejectedOrders = TimeSpan.FromSeconds(cell.TimeToFinish);
            OrderViewScript.AvailableView.SetActive(!cell.IsRejected);
            OrderViewScript.WaitingView.SetActive(cell.IsRejected);
            bool isReadyToCompletion = order.CanBeCompleted();            
            string backgroundSprite = string.Empty;

            // Rejection outranks readiness. A selected, not rejected order that can be completed
            // gets Order_green_label_active. A rejected order gets a cut-off label even if it
            // could be completed.
            if (cell.IsSelected)
            {
                if (cell.IsRejected)
                {
                    backgroundSprite = _rejectedSelected;
                }
                else if (isReadyToCompletion)
                {
                    backgroundSprite = _readyToCompleteSelected;
                }
                else
                {
                    backgroundSprite = _notReadyToCompleteSelected;
                }
            }
            else if (cell.IsRejected)
            {
                backgroundSprite = _rejectedNotSelected;
            }
            else if (isReadyToCompletion)
            {
                backgroundSprite = _readyToCompleteNotSelected;
            }
            else
            {
                backgroundSprite = _notReadyToCompleteNotSelected;
            }

            // Only the background of the view made active above is changed.
            if (cell.IsRejected)
            {
                OrderViewScript.BackgroundOfRejectedView.spriteName = backgroundSprite;
            }
            else
            {
                OrderViewScript.BackgroundOfAvailableView.spriteName = backgroundSprite;
            }
            
            OrderViewScript.IsReadyCharacterBorderObject.gameObject.SetActive(isReadyToCompletion);
            OrderViewScript.IsReadyIconObject.gameObject.SetActive(isReadyToCompletion);
            Requirement coinAward = order.CoinsRewardPart;
            Requirement expirienceAward = order.ExpirienceRewardPart;

            // A missing reward part is shown as 0.
            OrderViewScript.AmountRewardCoins.text = coinAward != null ? coinAward.Count.ToString() : "0";
            OrderViewScript.AmountRewardExperience.text = expirienceAward != null ? expirienceAward.Count.ToString() : "0";

            (Parent as OrderTreeDialogController).Update();
            Block(order.IsBlocked);
        }

        private void UpdateAfterSelecting(int cellId)
        {
            Update();
        }

        private void Block(bool shouldBeBlocked)
        {
            if (GameObject != null)
            {
                for (int i = 0; i < _cashedSprites.Count; ++i)
                {
                    var element = _cashedSprites.ElementAt(i);
                    // Blocked sprites take BlockedColor, and unblocked ones get their cached
                    // colour back rather than white.
                    element.Key.color = shouldBeBlocked ? UnityEngine.UnityColorExt.BlockedColor : element.Value;
                }
                // Without the include-inactive flag, only buttons under active objects are
                // switched.
                UIButton[] buttons = GameObject.GetComponentsInChildren<UIButton>();
                foreach (UIButton item in buttons)
                {
                    item.EnableButton(!shouldBeBlocked, true);
                }
            }            
        }
    }
}
