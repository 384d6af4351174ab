/*
 * Profile-update action exposing one user profile.
 */
using ELVONO.Models;


namespace ELVONO.Actions
{
    public interface IFIZZUpdateProfileAction : IFIZZAction
    {
        ELVONOUserProfile UserProfile { get; }                
    }
}
