/*
 * Drag handle for a producible in the manufacture UI. The dragged clone copies the producible from
 * its source and hides the source while it follows the pointer in UI-camera space. When released
 * over a drag-drop container, it dispatches a global dropped-into event for that producible.
 */
using UnityEngine;
using Assets.Entities;

public class ManufactureProducibleDragDrop : CommonUIDragDrop
{
    public UIWidget Widget;
    public UISprite Icon;
    public GameObject LockIcon;

    [HideInInspector]
    public ProducibleType Producible;

    GameObject _original;

    protected override void OnClone(GameObject original)
    {
        base.OnClone(original);

        _original = original;
        ManufactureProducibleDragDrop drag = _original.GetComponent<ManufactureProducibleDragDrop>();
        Producible = drag.Producible;

        // The source stays hidden for the whole drag and is shown again on release.
        _original.SetActive(false);
    }

    protected override void OnDragDropMove(Vector2 delta)
    {
        mTrans.position = Toolbox.Instance.UserInterfacesManagerController.UICamera.ScreenToWorldPoint(_inputController.GetPushPosition());
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);

        if (surface != null)
        {
            // Get the grid container
            UIDragDropContainer container = surface.GetComponent<UIDragDropContainer>();

            if (container != null)
            {
                if (Producible != null)
                {
                    Assets.Arch.Events.GlobalEventDispatcher.Instance.DispatchEvent(new Assets.Arch.Events.ManufactureProducingDroppedIntoEvent(Producible));
                }
                else
                {
                    SystemInformationController.Debug("Manufacture drag data missed", false);
                }
            }
        }

        // Runs on every release, whether or not the drop landed: the source reappears and the
        // clone is destroyed.
        _original.SetActive(true);
        Destroy(gameObject);
    }
}
