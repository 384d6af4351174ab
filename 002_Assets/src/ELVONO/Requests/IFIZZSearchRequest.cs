/*
 * Search request by name and search type, reporting whether another result page is available.
 */
using ELVONO.Models;
using ELVONO.ELVONOEnum;

namespace ELVONO.Requests
{
    public interface IFIZZSearchRequest : IFIZZRequest, IFIZZObject
    {
        string Name { get; }
        ELVONOSearchType Type { get; }
        bool IsNextPageAvailable { get;  }      
    }
}
