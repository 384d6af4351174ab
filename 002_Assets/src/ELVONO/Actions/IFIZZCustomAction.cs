/*
 * Custom action whose only added member is a data string.
 */
using ELVONO.Models;
using ELVONO.ELVONOEnum;

namespace ELVONO.Actions
{
      public interface IFIZZCustomAction : IFIZZAction
    {
        string Data { get; }
    }
}
