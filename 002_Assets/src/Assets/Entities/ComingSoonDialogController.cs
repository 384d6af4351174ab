/*
 * Drives the coming-soon dialog. CreateDialog returns the open instance with its item replaced, or
 * a new controller whose prefab and opening sound are set in the constructor. Instantiate then
 * fills the view from the item and links events.
 */
using Assets.Arch.Mvc;
using Assets.NGUIUtils;
using UnityEngine;

namespace Assets.Entities
{
    public class ComingSoonDialogController : DialogController
    {
        private ComingSoonDialogController(ComingSoonDialogItem item)
            : base(item, ((Toolbox)Toolbox.Instance).UserInterfacesManagerController)
        {
            Prefab = Resources.Load<GameObject>("ViewComingSoonDialog");
            _openInterfaceSoundName = "Coming_Soon_Window";
        }

        ComingSoonDialogView _view
        {
            get { return _uniView as ComingSoonDialogView; }
        }

        ComingSoonDialogItem _item
        {
            get { return Item as ComingSoonDialogItem; }
        }

        public static ComingSoonDialogController CreateDialog(ComingSoonDialogItem item)
        {
            ComingSoonDialogController dialogController = null;
            // Only one coming-soon dialog exists at a time; on reuse only Item changes, and the
            // view shows the new item the next time Fill runs.
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(ComingSoonDialogController)))
            {
                dialogController =
                    Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(ComingSoonDialogController)) as ComingSoonDialogController;
                dialogController.Item = item;
            }
            else
            {
                dialogController = new ComingSoonDialogController(item);
            }

            return dialogController;
        }

        public override bool Instantiate()
        {
            bool instantiated = base.Instantiate();

            // Fill and LinkEvents run only when base.Instantiate succeeded, since Fill reads the
            // view that call created.
            if (instantiated)
            {
                Fill(new DialogView.Settings(true, false));
                LinkEvents();
            }
            return instantiated;
        }

        public override void Fill(DialogView.Settings settings)
        {
            base.Fill(settings);

            _view.TitleView.Title.SetKey(_item.TitleKey);
            // The background texture is loaded from the asset bundle by the item's sprite name;
            // the sub-description is set as plain text, while the title and description go through
            // localization keys.
            _view.Background.mainTexture =  AssetBundleLoader.GetAsset<Texture2D>(_item.ComingSoonSprite);
            _view.Description.SetKey( _item.Description);
            _view.SubDescription.text = _item.SubDescription; 
        }
    }
}
