namespace ELVONO.Models
{
    /// <summary>
    /// An avatar picture of a user or a room; requests name it by its ObjectId.
    /// </summary>
    public abstract class ELVONOAvatarInfo : ELVONOObject
    {
        protected ELVONOAvatarInfo()
        {
        }

        public string AvatarUrl { get; protected set; }

        public string AvatarThumbUrl { get; protected set; }
    }
}
