/*
 * Base of every chat model, request and action: the object id the native side knows it by, the
 * JSON reading and writing every Impl extends, and the release of the native object when the model
 * is collected.
 */
using System;
using ELVONO.Bridge;
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Models
{
    public abstract class ELVONOObject : IFIZZObject
    {
        private const string KEY_OBJECT_ID = "objectId";

        protected ELVONOObject()
        {
        }

        ~ELVONOObject()
        {
            ELVONOFinalizer();
        }

        /// <summary>
        /// Id of the native object this model was built from.
        /// </summary>
        public string ObjectId { get; protected set; }

        internal string ClassName
        {
            get { return this.GetType().Name; }
        }

        protected virtual void Init(JSONClass dict)
        {
            if (dict == null)
            {
                return;
            }
            ObjectId = FIZZJSONParser.GetString(dict, KEY_OBJECT_ID, ClassName);
        }

        public virtual JSONClass ToJson()
        {
            JSONClass dict = new JSONClass();
            dict.Add(KEY_OBJECT_ID, ObjectId);
            return dict;
        }

        /// <summary>
        /// Runs when the model is collected: the native side may let go of its object.
        /// </summary>
        protected virtual void ELVONOFinalizer()
        {
            if (string.IsNullOrEmpty(ObjectId))
            {
                return;
            }
            try
            {
                ELVONOBridge.Instance.RemoveElvonoObjectReference(ObjectId);
            }
            catch (Exception e)
            {
                ELVONOLogger.E(e);
            }
        }
    }
}
