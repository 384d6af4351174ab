/*
 * Profile fetch request for a list of user ids.
 */
using System.Collections.Generic;
using ELVONO.Models;

namespace ELVONO.Requests
{
    public interface IFIZZFetchUserProfilesRequest : IFIZZRequest
    {
        List<string> UserIds { get; }
    }
}
