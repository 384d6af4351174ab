/*
 * One tea batch in production: its tea type and start time. Remaining time is derived from the
 * start time and the tea's producing time.
 */
using System.Linq;
using Assets.Common;

namespace Assets.Entities
{
    public class TeaProducingItem
    {
        #region Properties

        public TeaType TeaType { get; private set; }
        public int StartTime { get; set; }
        public int TimeToFinish { get { return TimeUtils.CalculateTimeToFinish(StartTime, TeaType.ProducingTea.ProducingTime); } }

        #endregion

        public TeaProducingItem(TeaProducingItem_Proto proto)
        {
            StartTime = proto.StartTime;
            TeaType = null;

            // Linear search through the admin tea types by position, stopping at the first Id
            // equal to proto.Type. TeaType stays null when no row matches.
            for (int i = 0; i < MonoSingleton<Toolbox>.Instance.AdminData.TeaTypes.Rows.Count && TeaType == null; i++)
            {
                TeaType teaHouseType = MonoSingleton<Toolbox>.Instance.AdminData.TeaTypes.Rows.ElementAt(i).Value;

                if (teaHouseType.Id == proto.Type)
                {
                    TeaType = teaHouseType;
                }
            }
        }

        public TeaProducingItem(TeaType teaType, int startTime)
        {
            StartTime = startTime;
            TeaType = teaType;
        }
    }
}
