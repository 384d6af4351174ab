/*
 * A producible being made, with its start time. The proto constructor resolves the type by
 * scanning each manufacture type's producible list for a matching Id, stopping at the first match.
 * TimeToFinish derives the remaining time from StartTime and the type's ProducingTime.
 */
using System.Linq;
using Assets.Common;

namespace Assets.Entities {
    public class ProducibleItem {
        public ProducibleItem(ProducibleItem_Proto proto) {
            StartTime = proto.StartTime;
            Producible = null;
            // Both loop conditions check Producible, so the scan ends at the first match; if no Id
            // matches, Producible stays null.
            for (var i = 0; i < Toolbox.Instance.AdminData.ManufactureTypes.Rows.Count && Producible == null; i++) {
                var manufactureType = Toolbox.Instance.AdminData.ManufactureTypes.Rows.ElementAt(i).Value;
                for (var j = 0; j < manufactureType.ProducibleTypes.Count && Producible == null; j++) {
                    var producibleType = manufactureType.ProducibleTypes[j];
                    if (producibleType.Id == proto.Type) {
                        Producible = producibleType;
                    }
                }
            }
        }

        /// <summary>
        /// Takes an already resolved type and skips the lookup.
        /// </summary>
        public ProducibleItem(ProducibleType producible, int startTime) {
            StartTime = startTime;
            Producible = producible;
        }

        public ProducibleType Producible { get; private set; }

        public int StartTime { get; set; }

        public int TimeToFinish { get { return TimeUtils.CalculateTimeToFinish(StartTime, Producible.ProducingTime); } }
    }
}
