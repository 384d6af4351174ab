/*
 * Soft counterpart of the hard blocking dialog: it uses the same BlockingDialog prefab and the
 * same empty sound names. CreateDialog hands back the already open instance of this type when the
 * interfaces manager has one, and otherwise creates a new controller. Events are linked only after
 * base Instantiate reports success.
 */
using System;
using UnityEngine;
using Assets.Entities;

public class BlockingSoftDialogController : DialogController
{
    private BlockingSoftDialogController(DialogItem item, Assets.Arch.Mvc.Controller parent) 
        : base(item, parent)
    {
        Prefab = Resources.Load<GameObject>("BlockingDialog");

        _openInterfaceSoundName = String.Empty;
        _closeInterfaceSoundName = String.Empty;
    }

    /// <summary>
    /// The item and parent arguments are not used; a new dialog always gets a DialogItem (false,
    /// GeneralBlack background) and the interfaces manager controller as parent.
    /// </summary>
    public static BlockingSoftDialogController CreateDialog(DialogItem item, Assets.Arch.Mvc.Controller parent)
    {
        BlockingSoftDialogController blockingHardDialogController = null;

        if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(BlockingSoftDialogController)))
        {
            // Yields null through the as-cast if the dialog found is of another type.
            blockingHardDialogController = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(BlockingSoftDialogController)) as BlockingSoftDialogController;
        }
        else
        {
            blockingHardDialogController = new BlockingSoftDialogController(new DialogItem(false, DialogItem.Background.GeneralBlack),
                Toolbox.Instance.UserInterfacesManagerController);
        }

        return blockingHardDialogController;
    }

    #region implemented abstract members of Controller

    public override bool Instantiate ()
    {
        bool result = base.Instantiate();
        // LinkEvents is skipped when base instantiation fails, and that false result is returned.
        if (result)
        {
            LinkEvents();
        }

        return result;
    }

    #endregion
}
