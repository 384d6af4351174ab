using System.Collections.Generic;
namespace ELVONO.Models
{
    /// <summary>
    /// This class represents a Room Search Result class.
    /// </summary>
    public abstract class ELVONORoomSearchResult : ELVONOObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ELVONORoomSearchResult"/> class.
        /// </summary>
        protected ELVONORoomSearchResult()
        {
        }

        /// <summary>
        /// Gets the list of searched rooms.
        /// </summary>
        public List<ELVONOSearchedRoom> RoomSearchList { get; protected set; }
    }
}
