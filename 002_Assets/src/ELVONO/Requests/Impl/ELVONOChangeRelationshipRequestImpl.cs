/*
 * Request that targets a single user by id. Init reads the id after the base request fields, and
 * ToJson writes it back under the same key.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Requests.Impl
{
    internal class ELVONOChangeRelationshipRequestImpl : ELVONORequestImpl, IFIZZChangeRelationshipRequest
    {
        private const string KEY_USER_ID = "userId";
        private string userId;

        private ELVONOChangeRelationshipRequestImpl()
        {
        }

        public string UserId { get { return userId; } }

        public static ELVONOChangeRelationshipRequestImpl Create(JSONClass dict)
        {
            var request = new ELVONOChangeRelationshipRequestImpl();
            request.Init(dict);
            return request;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            userId = FIZZJSONParser.GetString(dict, KEY_USER_ID, ClassName);
        }

        public override JSONClass ToJson()
        {
            JSONClass dict = base.ToJson();
            // The key is added even when UserId is null, whatever the JSON library then does with
            // a null value.
            dict.Add(KEY_USER_ID, UserId);
            return dict;
        }
    }
}
