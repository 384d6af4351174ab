using ELVONO.ELVONOEnum;
using ELVONO.Models;

namespace ELVONO.Actions
{
    public interface IFIZZAction : IFIZZObject
    {
        /// <summary>
        /// 행동 종류
        /// </summary>
        ELVONOActionType ActionType { get; }

        string Nick { get; }

        string UnixTimeStamp { get; }

        string RoomId { get; }

        /// <summary>
        /// 플랫폼에 상관없이 같은 유저느 같은 Id를 가진다.
        /// </summary>
        string UserId { get; }

        /// <summary>
        /// 해당 값은 플랫폼별로 다른 값이 할당될 수 있다.
        /// </summary>
        string ElvonoUserId { get; }

        /// <summary>
        /// 클라이언트에서 고유 행동 번호로 사용하기 위함으로 서버에서 생성되지 않을 수 있다.
        /// 혹은 0이 될 수 있다.
        /// </summary>
        string ClientActionId { get; }

        /// <summary>
        /// 서버에서 발급하는 행동 번호
        /// </summary>
        string ActionId { get; }

        /// <summary>
        /// UserInfoId 가 자신의 UserInfoId 인 경우
        /// </summary>
        bool IsSelfAction { get; }

        ELVONOActionState DeliveryState { get; }
    }
}
