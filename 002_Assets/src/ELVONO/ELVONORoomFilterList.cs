/*
 * Collects room filters into a list through the static Create factories, since the constructor is
 * private; FIZZSDK.GetRoomIds takes the object as its filter query.
 */
using System.Collections.Generic;

namespace ELVONO
{
    public class ELVONORoomFilterList
    {
        List<ELVONOEnum.ELVONORoomFilter> mRoomFilterList = new List<ELVONOEnum.ELVONORoomFilter>();
        private ELVONORoomFilterList()
        {}

        public static ELVONORoomFilterList Create()
        {
            ELVONORoomFilterList roomFilterList = new ELVONORoomFilterList();
            roomFilterList.Init();

            return roomFilterList;
        }

        public static ELVONORoomFilterList Create(params ELVONOEnum.ELVONORoomFilter[] roomFilters)
        {
            ELVONORoomFilterList roomFilterList = new ELVONORoomFilterList();
            roomFilterList.Init(roomFilters);

            return roomFilterList;
        }

        void Init()
        {
        }

        void Init(params ELVONOEnum.ELVONORoomFilter[] roomFilters)
        {
            // Keeps argument order; calling with no arguments leaves the list empty.
            mRoomFilterList.AddRange(roomFilters);
        }

        public void AddFilter(ELVONOEnum.ELVONORoomFilter roomFilter)
        {
            // Duplicates are kept.
            mRoomFilterList.Add(roomFilter);
        }

        public void RemoveFilter(ELVONOEnum.ELVONORoomFilter roomFilter)
        {
            // Removes only the first match; a filter not in the list is ignored.
            mRoomFilterList.Remove(roomFilter);
        }

        public List<ELVONOEnum.ELVONORoomFilter> GetRoomFilterList()
        {
            // Returns the live list, not a copy, so caller edits change this object.
            return mRoomFilterList;
        }
    }

}
