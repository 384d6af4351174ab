/*
 * Shows a clickable bubble over a mailbox in the UI layer that opens the mailbox dialog. It is
 * created under the shared bubble parent and positioned from the parent controller's pivot script,
 * so the parent's GameObject must exist first.
 */
using UnityEngine;
using Assets.Entities;
using Assets.Arch.Mvc;

public class MailboxNVT : NotVanishingToolbarController {
    public MailboxNVT(MailboxItem item, Assets.Arch.Mvc.Controller parent) : base(item, parent)
    {
        Prefab = Resources.Load<GameObject>("MailboxNVT");
    }
    
    private WindowToControllerPivotPoint _windowPivotScript;
    private UISprite _nvtSprite;
    private UIButton _nvtButton;

    public bool IsCollectTeaChip = false;

    public override Vector3 GetPivotPosition()
    {
        if (_windowPivotScript == null)
        {
            // Falls back to the bubble's own position until a pivot script is found.
            return GameObject.transform.position;
        }
        else
        {
            return _windowPivotScript.PivotPoint.position;
        }
    }

    public override void LinkEvents()
    {
        MailboxItem item = Item as MailboxItem;
        // The controller is looked up once, when events are linked. A click then plays a sound and
        // calls its Interact with a null event.
        MailboxController mailboxController = (MailboxController)Item.FindExistingController(item, typeof(MailboxController));
        item.Block += Block;
        UIButton button = GameObject.GetComponent<UIButton>();
        if (button != null)
        {
            button.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                if (mailboxController != null)
                {
                    mailboxController.Interact(null);
                }
            }));
        }
        base.LinkEvents();
    }

    public override void InstantiateController()
    {
        GameObject = NGUITools.AddChild(Toolbox.Instance.UserInterfacesManagerController.ParentForNVT, Prefab);
        // Throws when the parent has no pivot script, which stops the bubble from being built.
        _windowPivotScript = Parent.GameObject.GetComponent<WindowToControllerPivotPoint>();
        if (_windowPivotScript == null)
        {
            throw new System.Exception("Pivot script lost!");
        }
        _nvtSprite = GameObject.GetComponent<UISprite>();
        _nvtButton = GameObject.GetComponent<UIButton>();

        RecalculateNVTPosition();
    }

    public override void UnLinkEvents()
    {
        base.UnLinkEvents();
        MailboxItem item = Item as MailboxItem;
        item.Block -= Block;
    }
}
