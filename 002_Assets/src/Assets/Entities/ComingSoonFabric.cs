/*
 * Static entry points for coming-soon UI: a full dialog, a text popup, or a zone-locked popup that
 * is instantiated at once; the first two return their controllers without instantiating them.
 */
using System.Collections.Generic;
using Assets.Common;

namespace Assets.Entities
{
    public static class ComingSoonFabric
    {
        public static ComingSoonDialogController CreateDialog(string titleLocalizationKey,
            string descriptionLocalizationKey, string imageName, string subDescription)
        {
            return ComingSoonDialogController.CreateDialog(new ComingSoonDialogItem(titleLocalizationKey, imageName, descriptionLocalizationKey, subDescription));
        }

        public static PopupPanelSimpleTextController CreatePopup(string titleLocalizationKey, string localizedDescription)
        {
            // No image or description key is passed, so the description falls back to the
            // universal key and the popup body is localizedDescription.
            return new ComingSoonPopupPanelController(new ComingSoonDialogItem(titleLocalizationKey, null, null, localizedDescription));
        }

        public static void InstantiateZoneClosedPopup(List<Vector3> worldShape)
        {
            var blockingZones = ((Toolbox)Toolbox.Instance).DynamicData.ZoneItems.ZonesThatControllerItersect(worldShape);

            // With several intersecting zones, the button selects only the first; with none, only
            // a debug message is written.
            if (blockingZones != null && blockingZones.Count > 0)
            {
                EventDelegate zoneButtonCallback = new EventDelegate(() =>
                {
                    blockingZones[0].MakeSelect(true);
                });
                var popup = new ComingSoonPopupPanelWithButton(new ComingSoonDialogItem("Text_zone_locked_territory", null, null, Localization.Get("coming_soon_zone_not_available", true)), "Buttons_go_ahead", zoneButtonCallback);
                popup.Instantiate();
            }
            else
            {
                SystemInformationController.Debug("No blocking zone found for this shape");
            }
        }
    }
}
