/*
 * Dialog item that carries the quest; the controller may replace Quest to reuse an open dialog.
 */
namespace Assets.Entities
{
    public class QuestDetailDialogItem : DialogItem
    {
        public QuestItem Quest;

        public QuestDetailDialogItem(QuestItem quest)
            : base(true, Background.GeneralBlack)
        {
            Quest = quest;
        }
    }
}
