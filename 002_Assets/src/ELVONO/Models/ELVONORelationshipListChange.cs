using System.Collections.Generic;
using ELVONO.ELVONOEnum;

namespace ELVONO.Models
{
    /// <summary>
    /// The users added to and removed from one relationship list.
    /// </summary>
    public abstract class ELVONORelationshipListChange : ELVONOObject
    {
        protected ELVONORelationshipListChange()
        {
        }

        public ELVONORelationshipListType ListId { get; protected set; }

        public List<string> AddedUsers { get; protected set; }

        public List<string> RemovedUsers { get; protected set; }
    }
}
