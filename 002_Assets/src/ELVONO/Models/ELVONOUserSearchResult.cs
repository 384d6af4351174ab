using System.Collections.Generic;

namespace ELVONO.Models
{
    /// <summary>
    /// This class represents a User Search Result class.
    /// </summary>
    public abstract class ELVONOUserSearchResult : ELVONOObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ELVONOUserSearchResult"/> class.
        /// </summary>
        protected ELVONOUserSearchResult()
        {
        }

        /// <summary>
        /// Gets the list of searched users.
        /// </summary>
        public List<ELVONOUserProfile> UserSearchList { get; protected set; }
    }
}
