/*
 * Request that carries one action model. Init parses the nested "model" object into an action
 * through the parser's factory, and ToJson serializes it back after the base request fields.
 */
using System;
using ELVONO.Actions;
using ELVONO.Actions.Impl;
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Requests.Impl
{
    internal class ELVONOActionRequestImpl : ELVONORequestImpl, IFIZZActionRequest
    {
        private const string KEY_ACTION_MODEL = "model";

        private IFIZZAction action;

        protected ELVONOActionRequestImpl()
        {
        }

        public IFIZZAction Action
        {
            get
            {
                return action;
            }
        }

        public static ELVONOActionRequestImpl Create(JSONClass dict)
        {
            var request = new ELVONOActionRequestImpl();
            request.Init(dict);
            return request;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);

            JSONClass jsonAction = FIZZJSONParser.GetJSONClass(dict, KEY_ACTION_MODEL, ClassName);
            // When the model object is absent, action stays null, and ToJson then leaves the key
            // out entirely.
            if (jsonAction != null)
            {
                action = FIZZJSONParser.CreateELVONOAction(jsonAction);
            }
        }

        public override JSONClass ToJson()
        {
            JSONClass dict = base.ToJson();

            if (Action != null)
            {
                // ToJson requires the action to be an ELVONOActionImpl. Any other IFIZZAction
                // implementation would throw InvalidCastException here.
                dict.Add(KEY_ACTION_MODEL, ((ELVONOActionImpl)Action).ToJson());
            }

            return dict;
        }
    }
}
