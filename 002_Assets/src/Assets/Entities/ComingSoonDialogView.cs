/*
 * NGUI widgets that ComingSoonDialogController.Fill sets beyond the title.
 */
namespace Assets.Entities
{
    public class ComingSoonDialogView : DialogView
    {
        public UITexture Background;
        public UILocalize Description;       
        public UILabel SubDescription;
    }
}
