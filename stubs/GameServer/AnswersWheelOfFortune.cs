// Stand-in for the game server (a host these machines lack): the wheel of fortune's waiting time.
// The server keeps when the player's wheel began to wait (from the player's data, then the first spin
// of a wheel that has come); an arrival sped up with crystals is due now, one sped up by an ad comes
// the type's skip time earlier.
using Assets.Entities;
using Message;

namespace GameServer
{
    public partial class ClientSession
    {
        private int _wheelWaitStart = int.MinValue;

        private void AnswerWheelOfFortuneTimes(WheelOfFortuneMessage_Proto message, Message_Proto answer)
        {
            if (_wheelWaitStart == int.MinValue)
            {
                WheelOfFortuneItem_Proto wheel = _server.ReadPlayerData().WheelOfFortuneItem;
                _wheelWaitStart = wheel != null ? wheel.StartTimeBetweenUse : 0;
            }

            if (message.Function == WheelOfFortuneFunction.WHEEL_OF_FORTUNE_SPIN_THE_WHEEL
                && Now() - _wheelWaitStart >= _server.AdminData.WheelOfFortuneType.TimeBetweenFreeUsage)
            {
                _wheelWaitStart = Now();
                answer.Time = _wheelWaitStart;
            }
            else if (message.Function == WheelOfFortuneFunction.WHEEL_OF_FORTUNE_BOOST_ARRIVAL)
            {
                _wheelWaitStart = Now() - _server.AdminData.WheelOfFortuneType.TimeBetweenFreeUsage;
                answer.Time = _wheelWaitStart;
            }
            else if (message.Function == WheelOfFortuneFunction.WHEEL_OF_FORTUNE_WATCH_ADS_ARRIVAL)
            {
                _wheelWaitStart -= _server.AdminData.WheelOfFortuneType.TimeToSkipAfterAds;
                answer.Time = _wheelWaitStart;
            }
        }
    }
}
