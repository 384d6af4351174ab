/*
 * Base model contract: a read-only string object id.
 */
namespace ELVONO.Models
{
    public interface IFIZZObject
    {
        string ObjectId { get; }
    }
}
