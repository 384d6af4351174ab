/*
 * Base of the chat list rows: holds the action the row shows and its row number in the list.
 */
using ELVONO.Actions;
using ELVONO.UI.Core;

namespace ELVONO.UI.Components
{
    public class UIChatCellView : UIComponent
    {
        /// <summary>
        /// Row index in the chat list, reported back when the row is tapped.
        /// </summary>
        public int rowNumber;

        protected IFIZZAction _model;

        protected override void Awake()
        {
            base.Awake();
        }

        public virtual void SetData(IFIZZAction model, bool appTranslationEnabled, bool autoTranslationEnabled)
        {
            _model = model;
        }
    }
}
