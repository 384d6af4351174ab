/*
 * Room settings action with a privacy setting, a user limit held as a string, a password flag, a
 * name and an avatar. Each of these has a DidUpdate method that tells whether that field changed.
 */
using ELVONO.Models;
using ELVONO.ELVONOEnum;

namespace ELVONO.Actions
{
    public interface IFIZZRoomSettingsAction : IFIZZAction
    {
        ELVONORoomPrivacySetting RoomSettings { get; }
        string UserLimit { get; }

        bool PasswordUpdated { get; }
        string Name { get; }
        ELVONOAvatarInfo Avatar {get;}
        bool DidUpdateRoomSettings();
        bool DidUpdateUserLimit();
        bool DidUpdatePassword();
        bool DidUpdateName();
        bool DidUpdateAvatar();
    }
}
