/*
 * Base class for request objects. Init parses a shared error field, and ToJson serializes it.
 * Caller-supplied UserData is kept in a global object map under the request's ObjectId, so a
 * request rebuilt from JSON with the same id gets the same user data back. The finalizer removes
 * that map entry.
 */
using ELVONO.FIZZJSON;
using ELVONO.Managers;
using ELVONO.Models;
using ELVONO.Models.Impl;
using ELVONO.Utils;

namespace ELVONO.Requests.Impl
{
    public abstract class ELVONORequestImpl : ELVONOObject, IFIZZRequest
    {
        private const string KEY_ERROR = "error";

        private object m_userData;

        private ELVONOError error;

        protected ELVONORequestImpl()
        {
        }

        public object UserData
        {
            get
            {
                return m_userData;
            }
            set
            {
                m_userData = value;
                // Each assignment also stores the value in the global map under ObjectId. This is
                // why ObjectId must already be set before UserData is assigned.
                ELVONOObjectManager.Instance.SaveObjectInGlobalObjectMap(ObjectId, m_userData);
            }
        }

        public ELVONOError Error
        {
            get
            {
                return error;
            }
        }


        protected override void Init(JSONClass dict)
        {
            base.Init(dict);

            // This runs after base.Init so that ObjectId is already parsed. Going through the
            // setter writes the value it just fetched back into the map.
            UserData = ELVONOObjectManager.Instance.GetObjectInGlobalObjectMap(ObjectId);

            JSONClass jsonError = FIZZJSONParser.GetJSONClass(dict, KEY_ERROR, ClassName);
            if (jsonError != null)
            {
                error = ELVONOErrorImpl.Create(jsonError);
            }
        }

        protected override void ELVONOFinalizer()
        {
            base.ELVONOFinalizer();
            // The map entry is removed when the object is finalized, so user data is not kept
            // after its request is gone.
            ELVONOObjectManager.Instance.RemoveObjectInGlobalObjectMap(ObjectId);
        }

        public override JSONClass ToJson()
        {
            JSONClass dict = base.ToJson();

            // The error key is always written. With no error, an empty string stands in, and on
            // reading back Init only creates an error when GetJSONClass returns an object.
            dict.Add(KEY_ERROR, Error != null ? (JSONNode)Error.ToJson() : (JSONNode)string.Empty);


            return dict;
        }
    }
}
