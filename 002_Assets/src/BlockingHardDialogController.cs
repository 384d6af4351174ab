/*
 * Dialog controller that shows the BlockingDialog prefab with both interface sound names set to
 * empty. CreateDialog returns the instance of this type that is already open, when the interfaces
 * manager reports one, so only one exists at a time; otherwise it builds a new controller.
 * Instantiate links events only when the base instantiation succeeds.
 */
using System;
using UnityEngine;
using Assets.Entities;

public class BlockingHardDialogController : DialogController
{
    private BlockingHardDialogController(DialogItem item, Assets.Arch.Mvc.Controller parent) 
        : base(item, parent)
    {
        Prefab = Resources.Load<GameObject>("BlockingDialog");

        _openInterfaceSoundName = String.Empty;
        _closeInterfaceSoundName = String.Empty;
    }

    /// <summary>
    /// A new dialog is built from its own DialogItem (false, GeneralBlack background) under the
    /// interfaces manager controller, not from the item and parent passed in.
    /// </summary>
    public static BlockingHardDialogController CreateDialog(DialogItem item, Assets.Arch.Mvc.Controller parent)
    {
        BlockingHardDialogController blockingHardDialogController = null;

        if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(BlockingHardDialogController)))
        {
            // The as-cast yields null if the found dialog is not of this type.
            blockingHardDialogController = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(BlockingHardDialogController)) as BlockingHardDialogController;
        }
        else
        {
            blockingHardDialogController = new BlockingHardDialogController(new DialogItem(false, DialogItem.Background.GeneralBlack),
                Toolbox.Instance.UserInterfacesManagerController);
        }

        return blockingHardDialogController;
    }

    #region implemented abstract members of Controller
    public override bool Instantiate ()
    {
        bool result = base.Instantiate();
        // A failed base Instantiate is returned unchanged and events stay unlinked.
        if (result)
        {
            LinkEvents();
        }

        return result;
    }
    #endregion


}
