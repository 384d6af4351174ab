/*
 * Information popup with no item, parented to the user interface manager controller.
 * InstantiateController sets default keys and icon after the base runs. SetData replaces all four
 * fields from a Data object, whose constructor defaults are the same values.
 */
namespace Assets.Entities {
    public class TextPopupPanel : PopupPanelInformationController {

        public TextPopupPanel() : base(null, Toolbox.Instance.UserInterfacesManagerController) {

        }

        public override void InstantiateController() {
            base.InstantiateController();
            // These defaults are written after base.InstantiateController, so data passed to
            // SetData before instantiation is overwritten; SetData has to come afterwards.
            _title = "cant_find_location_title";
            _description = "cant_find_location_text";
            _iconName = "NVTExclamation";
            // Value defaults to an empty string.
            _value = string.Empty;
        }

        public virtual void SetData(Data dataToFill) {
            _title = dataToFill.Title;
            _description = dataToFill.Description;
            _iconName = dataToFill.IconName;
            _value = dataToFill.Value;
        }

        /// <summary>
        /// Read-only bundle of popup texts; any argument left out falls back to the same defaults
        /// InstantiateController uses.
        /// </summary>
        public class Data {
            public Data(string title = "cant_find_location_title",
                        string description = "cant_find_location_text",
                        string iconName = "NVTExclamation",
                        string value = "")
            {
                Title = title;
                Description = description;
                IconName = iconName;
                Value = value;
            }

            public string Title { get; private set; }
            public string Description { get; private set; }
            public string IconName { get; private set; }
            public string Value { get; private set; }
        }
    }
}
