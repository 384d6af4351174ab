/*
 * Relationship request whose only added member is a user id.
 */
using ELVONO.ELVONOEnum;
using ELVONO.Models;

namespace ELVONO.Requests
{
    public interface IFIZZChangeRelationshipRequest : IFIZZRequest, IFIZZObject
    {
        string UserId { get; }
    }
}
