using UnityEngine;
using Assets.Arch.Mvc;
using Assets.NGUIUtils;

namespace Assets.Entities
{
    /// <summary>
    /// Контроллер, нужный для того, что бы показать игроку новый элемент библиотеки, с
    /// простой информацией по нему и кнопкой, ведущей на библиотеку.
    /// Управляет view.
    /// </summary>
    public class NewItemOpenedDialogController : DialogController
    {
        private NewItemOpenedView _view;
        private NewItemOpenedAnimation _animation;
        private NewItemOpenedDialogController(NewItemOpenedItem item, Controller parent) : base(item, parent)
        {
            Prefab = Resources.Load<GameObject>("NewItemOpenedDialog");
        }

        /// <summary>
        /// Создаёт диалоговое окно.
        /// </summary>
        /// <param name="item">Item с информацией по выводимым данным.</param>
        /// <param name="parent">Контроллер-родитель.</param>
        /// <returns>Созданный контроллер.</returns>
        public static NewItemOpenedDialogController CreateDialog(NewItemOpenedItem item, Controller parent)
        {
            NewItemOpenedDialogController result = null;
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(NewItemOpenedDialogController)))
            {
                result = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(NewItemOpenedDialogController)) as NewItemOpenedDialogController;
                bool isOpened = Toolbox.Instance.UserInterfacesManager.IsSpecialDialogOpened(typeof(NewItemOpenedDialogController));
                var previousViewData = (result.Item as NewItemOpenedItem).ViewData;
                if (isOpened)
                    result.AddCloseCallback(() => { previousViewData.FinishAction(); });
                (result.Item as NewItemOpenedItem).ViewData = item.ViewData;
                if (isOpened)
                    result.FillDialog();
            }
            else
            {
                result = new NewItemOpenedDialogController(item, parent);
            }

            return result;
        }

        /// <summary>
        /// Создаёт controller и заполняет его по item`у.
        /// </summary>
        /// <returns>Созданный controller.</returns>
        public override bool Instantiate()
        {
            bool result = base.Instantiate();
            if (result)
            {
                FillDialog();
                LinkEvents();
            }
            // звук в конце
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Wow_3sec");
            return result;
        }

        /// <summary>
        /// Заполняет диалоговое информацией.
        /// </summary>
        private void FillDialog()
        {
            NewItemOpenedItem myItem = Item as NewItemOpenedItem;
            _view = GameObject.GetComponent<NewItemOpenedView>();
            _view.Icon.SetSprite(myItem.ViewData.IconName);
            _view.TitleLabel.SetKey(myItem.ViewData.TitleKey);
            _view.NameLabel.SetKey(myItem.ViewData.ItemName);
            _view.ActionButtonLabel.SetKey(myItem.ViewData.DoActionButtonKey);
            _view.TitleRibbon.color = myItem.ViewData.TitleRibbonColor;
            _view.MainRibbon.color = myItem.ViewData.MainRibbonColor;

            _animation = GameObject.GetComponentInChildren<NewItemOpenedAnimation>();
            _animation.StartAnimation(AddButtonInBackground);

            _view.DoActionButton.gameObject.SetActive(!Toolbox.Instance.TutorialManager.IsTutorialStageNow);                                    
        }

        /// <summary>
        /// Связывает события.
        /// </summary>
        public override void LinkEvents()
        {                                    
            base.LinkEvents();                      
            NewItemOpenedItem myItem = Item as NewItemOpenedItem;            
            AddCloseCallback(() => { myItem.ViewData.FinishAction(); });
            _view.DoActionButton.onClick.Add(new EventDelegate(() => {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                Close();                
            }));
            _view.ShareButton.onClick.Add(new EventDelegate(() => { 
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                Toolbox.Instance.AllSocialNetworksManager.FacebookManager.API_ShareEvent(
                    string.Format(Localization.Get("share_new_tea_assembled_name"),
                    Localization.Get(myItem.ViewData.ItemName)), string.Format(Localization.Get("share_new_tea_assembled_description"),
                    Localization.Get(myItem.ViewData.ItemName)), "http://tea-share.example/share/find_new_recipe.jpg");
            }));
        }

        /// <summary>
        /// Останавливает связку событий.
        /// </summary>
        public override void UnLinkEvents()
        {
            _view.DoActionButton.onClick.Clear();
            _view.ShareButton.onClick.Clear();
            base.UnLinkEvents();
        }

        /// <summary>
        /// Добавляет кнопку закрытия диалога за его пределами.
        /// Должен быть вызван после того, как заполнена информация в диалоговом окне.
        /// </summary>
        public void AddButtonInBackground()
        {
            if (_background.GetComponent<UIButton>() != null)
                return;
            var button = _background.AddComponent<UIButton>();
            button.onClick.Add(new EventDelegate(() => { Close(); }));
        }

        /// <summary>
        /// Очищает диалоговое окно. Если нужно украсить закрытие анимацией - то в этом месте стоит это сделать.
        /// </summary>
        protected override void ClearDialog()
        {
            _animation.Clear();            
            base.ClearDialog();
        }
    }
}
