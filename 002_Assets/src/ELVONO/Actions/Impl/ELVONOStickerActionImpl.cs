/*
 * Models a sticker sent in a room, holding just the sticker id on top of the base action fields.
 * Create runs Init on the parsed dictionary. ToJson writes the id back under the same stickerId
 * key that Init reads.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    internal class ELVONOStickerActionImpl : ELVONOActionImpl, IFIZZStickerAction
    {
        const string KEY_STICKER_ID = "stickerId";

        string stickerId;

        /// <summary>
        /// Private, so Create is the only way to build an instance.
        /// </summary>
        ELVONOStickerActionImpl() {}

        public string StickerId { get { return this.stickerId; } }
        
        public static ELVONOStickerActionImpl Create(JSONClass dict)
        {
            ELVONOStickerActionImpl result = new ELVONOStickerActionImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init (dict);
            this.stickerId = FIZZJSONParser.GetString(dict, KEY_STICKER_ID, ClassName);
        }

        public override JSONClass ToJson()
        {
            JSONClass json = base.ToJson();
            json.Add(KEY_STICKER_ID, this.stickerId);
            return json;
        }
        
    }
}
