using System.Collections.Generic;
using ELVONO.ELVONOEnum;

namespace ELVONO.Models
{
    /// <summary>
    /// One relationship list of a user (friends, favourites, blocked, friend requests).
    /// </summary>
    public abstract class ELVONORelationshipList : ELVONOObject
    {
        protected ELVONORelationshipList()
        {
        }

        public string OwnerId { get; protected set; }

        public ELVONORelationshipListType ListId { get; protected set; }

        public string Name { get; protected set; }

        public List<string> Users { get; protected set; }
    }
}
