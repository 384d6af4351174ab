/*
 * Models an action carrying an app-defined data string.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    /// <summary>
    /// Built only through Create, which runs the full Init chain before returning.
    /// </summary>
    internal class ELVONOCustomActionImpl : ELVONOActionImpl, IFIZZCustomAction
    {
        const string KEY_DATA = "data";

        /// <summary>
        /// Kept as an opaque string; this class does not parse it.
        /// </summary>
        string data;

        ELVONOCustomActionImpl() {}

        public string Data { get { return this.data; } }

        public static ELVONOCustomActionImpl Create(JSONClass dict)
        {
            ELVONOCustomActionImpl result = new ELVONOCustomActionImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            // Read after base.Init, so the common fields are already set.
            this.data = FIZZJSONParser.GetString(dict, KEY_DATA, ClassName);
        }

        public override JSONClass ToJson()
        {
            JSONClass json = base.ToJson();
            // Written back under the key Init reads.
            json.Add(KEY_DATA, this.Data);
            return json;
        }
    }
}
