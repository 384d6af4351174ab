/*
 * Blocking dialog built from the BlockingDialogWithLoader prefab that also shows an animated
 * progress-bar loader. CreateDialog reuses an open instance of this type or builds a new one under
 * the interfaces manager controller. After a successful Instantiate it links events and calls
 * Fill, which reads the BlockingWithLoaderView from the dialog object, creates the loader on the
 * view's pivot widget and adds that widget's depth to it. ClearDialog destroys the loader after
 * the base cleanup.
 */
using System;
using UnityEngine;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.Entities;

public class BlockingWithLoaderDialogController : DialogController
{
    #region ATTR
    /// <summary>
    /// Both are set in Fill and stay null until Instantiate succeeds.
    /// </summary>
    private BlockingWithLoaderView _view;
    private LoaderAnimatedProgressBarController _loaderController;
    #endregion ATTR


    private BlockingWithLoaderDialogController(DialogItem item, Controller parent) 
        : base(item, parent)
    {
        Prefab = Resources.Load<GameObject>("BlockingDialogWithLoader");

        _openInterfaceSoundName = String.Empty;
        _closeInterfaceSoundName = String.Empty;
    }

    public static BlockingWithLoaderDialogController CreateDialog(DialogItem item, Controller parent)
    {
        // Passed-in item and parent are not used for a new dialog; it gets its own GeneralBlack
        // DialogItem and the interfaces manager controller.
        BlockingWithLoaderDialogController blockingHardDialogController = null;
        if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(BlockingWithLoaderDialogController)))
        {
            blockingHardDialogController = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(BlockingWithLoaderDialogController)) as BlockingWithLoaderDialogController;
        }
        else
        {
            blockingHardDialogController = new BlockingWithLoaderDialogController(new DialogItem(false, DialogItem.Background.GeneralBlack),
                Toolbox.Instance.UserInterfacesManagerController);
        }

        return blockingHardDialogController;
    }

    #region implemented abstract members of Controller
    public override bool Instantiate ()
    {
        bool result = base.Instantiate();
        if (result)
        {
            LinkEvents();

            // Fill runs after the base call because it reads components from the instantiated
            // GameObject.
            Fill();
        }

        return result;
    }
    #endregion

    public void Fill()
    {
        // If the prefab has no BlockingWithLoaderView, GetComponent returns null and the next line
        // throws.
        _view = GameObject.GetComponent<BlockingWithLoaderView>();
        _loaderController = new LoaderAnimatedProgressBarController(_view.PivotWidget.gameObject);
        _loaderController.Instantiate();
        _loaderController.AddDepth(_view.PivotWidget.depth);
    }

    protected override void ClearDialog()
    {
        base.ClearDialog();
        // The check covers a dialog cleared before Fill created the loader.
        if (_loaderController != null)
        {
            _loaderController.Destroy(null);
        }
    }
}
