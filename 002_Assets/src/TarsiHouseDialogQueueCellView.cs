/*
 * Shows one chest in the burning queue. Fill lazily spawns a chest view, restacks its widget
 * depths onto the pivot, and shows either the head-of-queue border or the next-in-queue arrow,
 * plus the burn timer.
 */
using UnityEngine;
using Assets.Common;
using Assets.Entities;

public class TarsiHouseDialogQueueCellView : MonoBehaviour
{
    public UIWidget ChestPivot;
    public GameObject FirstInQueueBorder;
    public GameObject NextInQueueArrow;
    public GameObject BurnTimerObject;
    public UILabel BurnTimerLabel;

    public TarsiChestDialogView Chest { get; private set; }

	public void Fill(TarsiChestItem currentChest, bool isFirst)
    {
        if (Chest == null)
        {
            var chestGo = Resources.Load<GameObject>("TarsiChestView");
            var chestViewGo = NGUITools.AddChild(ChestPivot.gameObject, chestGo);
            Chest = chestViewGo.GetComponent<TarsiChestDialogView>();

            // Depths are shifted so the lowest widget lands on the pivot's depth while keeping
            // relative order: depths 5 and 7 under a pivot at 20 become 20 and 22.
            var widgets = chestViewGo.GetComponentsInChildren<UIWidget>(true);

            var minDepth = int.MaxValue;

            for (int i = 0; i < widgets.Length; i++)
            {
                var uiWidget = widgets[i];
                if (uiWidget.depth < minDepth)
                {
                    minDepth = uiWidget.depth;
                }
            }

            for (int i = 0; i < widgets.Length; i++)
            {
                widgets[i].depth = widgets[i].depth - minDepth + ChestPivot.depth;
            }
        }
        
        // currentChest must not be null; its type supplies the sprites.
        Chest.Fill(currentChest.Type.SpriteBase, currentChest.Type.SpriteOpened, currentChest.Type.SpriteClosed);
        Chest.SetState(TarsiChestDialogView.State.ClosedHot, false);
        
        FirstInQueueBorder.SetActive(isFirst);
        NextInQueueArrow.SetActive(!isFirst);

	    // The timer is hidden once burn time left reaches zero, but the label is still written.
	    BurnTimerObject.SetActive(currentChest.BurnTimeLeft > 0);
	    BurnTimerLabel.text = TimeUtils.FormatTime(currentChest.BurnTimeLeft, 1, true);
	}
}
