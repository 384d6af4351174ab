/*
 * Copies a pointer's id, text key and orientation from its proto; cells find it by Id.
 */
namespace Assets.Entities
{
    public class AltarMinigamePointer
    {
        public int Id;

        public string TextKey;

        public AltarMinigamePointerOrientation Orientation;

        public AltarMinigamePointer(AltarMinigamePointer_Proto proto)
        {
            Id = proto.Id;
            TextKey = proto.Text;
            Orientation = proto.Orientation;
        }
    }
}
