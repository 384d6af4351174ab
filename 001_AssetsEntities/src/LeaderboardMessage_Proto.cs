/*
 * Leaderboard request and response messages for protobuf-net, with one row type and one envelope
 * type. LeaderboardMessage_Proto carries the required Function selector and a set of optional
 * paging and sort values. It also carries an Error value and a list of
 * LeaderboardPlayerPlank_Proto rows, each of which nests a FriendableItem_Proto with its points
 * and position. Optional members are left off the wire when they equal their DefaultValue, and the
 * receiver rebuilds them from the field initializers. Both types keep unknown fields in an
 * extension object so they survive a decode and re-encode.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace Assets.Entities
{
    /// <summary>
    /// Every member of this row is required, so PointsCount and PlayerPositionIndex are written
    /// even when they are zero.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LeaderboardPlayerPlank_Proto")]
    public class LeaderboardPlayerPlank_Proto : global::ProtoBuf.IExtensible
    {
        private FriendableItem_Proto _FriendableItem;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"FriendableItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public FriendableItem_Proto FriendableItem
        {
            get { return _FriendableItem; }
            set { _FriendableItem = value; }
        }
        private long _PointsCount;
        /// <summary>
        /// Plain varint encoding: a non-negative count takes a few bytes, but any negative count
        /// would take ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"PointsCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long PointsCount
        {
            get { return _PointsCount; }
            set { _PointsCount = value; }
        }
        private long _PlayerPositionIndex;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"PlayerPositionIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long PlayerPositionIndex
        {
            get { return _PlayerPositionIndex; }
            set { _PlayerPositionIndex = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// protobuf-net calls this to store or read fields whose tags this class does not declare;
        /// the extension object is created only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LeaderboardMessage_Proto")]
    public class LeaderboardMessage_Proto : global::ProtoBuf.IExtensible
    {
        private LeaderboardFunction _Function;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public LeaderboardFunction Function
        {
            get { return _Function; }
            set { _Function = value; }
        }
        /// <summary>
        /// The initializer and DefaultValue must name the same enum value, because a message left
        /// at this sort type is not written and the receiver takes the value back from the
        /// initializer.
        /// </summary>
        private LeaderboardSortType _SortType = LeaderboardSortType.GLOBAL_ACHIEVEMENT_SCORE;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"SortType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(LeaderboardSortType.GLOBAL_ACHIEVEMENT_SCORE)]
        public LeaderboardSortType SortType
        {
            get { return _SortType; }
            set { _SortType = value; }
        }

        /// <summary>
        /// Example: a sender that leaves this at 50 writes no tag 3, and the receiver's constructor
        /// sets 50 again; a sender that sets 20 writes tag 3 with the value 20.
        /// </summary>
        private int _PlanksCountToFetch = 50;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"PlanksCountToFetch", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(50)]
        public int PlanksCountToFetch
        {
            get { return _PlanksCountToFetch; }
            set { _PlanksCountToFetch = value; }
        }

        /// <summary>
        /// The literal is 0L so that the attribute's type matches the long property; a value of
        /// zero is omitted on the wire.
        /// </summary>
        private long _StartPositionToFetch = 0;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"StartPositionToFetch", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0L)]
        public long StartPositionToFetch
        {
            get { return _StartPositionToFetch; }
            set { _StartPositionToFetch = value; }
        }

        /// <summary>
        /// Starts as an empty list, so callers can Add without a null check; on decode, each tag-5
        /// entry is appended to this list in order.
        /// </summary>
        private List<LeaderboardPlayerPlank_Proto> _Planks = new List<LeaderboardPlayerPlank_Proto>();
        [global::ProtoBuf.ProtoMember(5, Name = @"Planks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<LeaderboardPlayerPlank_Proto> Planks
        {
            get { return _Planks; }
            set { _Planks = value; }
        }

        /// <summary>
        /// Defaults to the missing-data error, so a message that never sets Error reports that
        /// value on both ends without writing tag 6.
        /// </summary>
        private LeaderboardError _Error = LeaderboardError.LEADERBOARD_MISSING_DATA;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(LeaderboardError.LEADERBOARD_MISSING_DATA)]
        public LeaderboardError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }

        /// <summary>
        /// A null Position is omitted, and the receiver keeps null; callers must check for null
        /// before reading its coordinates.
        /// </summary>
        private Assets.Common.Vector3_Proto _Position = null;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"Position", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public Assets.Common.Vector3_Proto Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        /// <summary>
        /// false is not written, so only a rotated flag costs bytes on the wire.
        /// </summary>
        private bool _Rotated = false;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"Rotated", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(false)]
        public bool Rotated
        {
            get { return _Rotated; }
            set { _Rotated = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
