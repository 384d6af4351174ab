namespace ELVONO.Models
{
    /// <summary>
    /// The chat service state sent with the service active, suspension imminent and suspended
    /// events.
    /// </summary>
    public abstract class ELVONOStatus : ELVONOObject
    {
        protected ELVONOStatus()
        {
        }
    }
}
