/*
 * Declares the protobuf-net enum contracts that name game actions and their failure codes, so they
 * can be exchanged as Protocol Buffers enum values. Most areas come as a pair: a Function enum
 * whose member 1 is a NONE entry, and an Error enum whose members 1 and 2 are MISSING_DATA and
 * INCORRECT_FUNCTION. The Subtype enums and QuestRequirementPlace hold classification values
 * instead. Each member's ProtoEnum Value is the number written to the wire, and the ProtoContract
 * and ProtoEnum Name strings supply the schema names. No member anywhere is numbered 0, so
 * default(T) of any of these enums is a value with no named member.
 */
namespace Assets.Entities
{
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;
	using global::ProtoBuf;
	
	/// <summary>
	/// Numbers run from 1 to 8 with no gaps, so a new action should take 9. Renumbering or reusing
	/// an existing number changes what stored or peer-sent values decode as, because the binary
	/// encoding carries only the number. Each member states its number twice, once in the attribute
	/// and once in the C# initializer. The two agree everywhere in this file, so a new member
	/// should repeat the same number in both.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"LocationFunction")]
	public enum LocationFunction
	{
		
		/// <summary>
		/// Because the lowest member is 1, a field of this type that is never assigned holds 0
		/// rather than LOCATION_NONE. Code that treats "no action" as NONE must set it explicitly.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"LOCATION_NONE", Value=1)]
		LOCATION_NONE = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"LOCATION_START_RESTORE", Value=2)]
		LOCATION_START_RESTORE = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"LOCATION_BOOST_RESTORE", Value=3)]
		LOCATION_BOOST_RESTORE = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"LOCATION_COMPLETE_RESTORE", Value=4)]
		LOCATION_COMPLETE_RESTORE = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"LOCATION_START_RESEARCH", Value=5)]
		LOCATION_START_RESEARCH = 5,
		
		[global::ProtoBuf.ProtoEnum(Name=@"LOCATION_ACCELERATE_RESEARCH", Value=6)]
		LOCATION_ACCELERATE_RESEARCH = 6,
		
		[global::ProtoBuf.ProtoEnum(Name=@"LOCATION_COMPLETE_RESEARCH", Value=7)]
		LOCATION_COMPLETE_RESEARCH = 7,
		
		[global::ProtoBuf.ProtoEnum(Name=@"LOCATION_LIST", Value=8)]
		LOCATION_LIST = 8
	}
	
	/// <summary>
	/// Members 1 and 2 repeat the same two codes found in every other Error enum here, each under
	/// its own prefix. In a .proto schema, enum value names share the package scope, so a bare
	/// MISSING_DATA appearing in two enums would clash in a generated schema.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"MailboxError")]
	public enum MailboxError
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"MAILBOX_MISSING_DATA", Value=1)]
		MAILBOX_MISSING_DATA = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MAILBOX_INCORRECT_FUNCTION", Value=2)]
		MAILBOX_INCORRECT_FUNCTION = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MAILBOX_INCORRECT_ID", Value=3)]
		MAILBOX_INCORRECT_ID = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MAILBOX_INCORRECT_POSITION", Value=4)]
		MAILBOX_INCORRECT_POSITION = 4
	}
	
	/// <summary>
	/// Each number is written on the wire as a varint. Values up to 127 take a single byte, so
	/// MAILBOX_MOVE (6) encodes as the one byte 0x06 after its field tag, as does every member in
	/// this file, where the largest number is 16.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"MailboxFunction")]
	public enum MailboxFunction
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"MAILBOX_NONE", Value=1)]
		MAILBOX_NONE = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MAILBOX_RESET_VIEW_COUNT", Value=2)]
		MAILBOX_RESET_VIEW_COUNT = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MAILBOX_INTERACT", Value=3)]
		MAILBOX_INTERACT = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MAILBOX_ON_LETTER_ARRIVED", Value=4)]
		MAILBOX_ON_LETTER_ARRIVED = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MAILBOX_FETCH_LETTERS", Value=5)]
		MAILBOX_FETCH_LETTERS = 5,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MAILBOX_MOVE", Value=6)]
		MAILBOX_MOVE = 6
	}
	
	/// <summary>
	/// Every member has a distinct number from 1 to 14. A switch over received values should
	/// include a default branch, because any int can be cast to this type:
	/// Enum.IsDefined(typeof(ManufactureError), 15) is false, yet (ManufactureError)15 compiles.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ManufactureError")]
	public enum ManufactureError
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_MISSING_DATA", Value=1)]
		MANUFACTURE_MISSING_DATA = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_INCORRECT_FUNCTION", Value=2)]
		MANUFACTURE_INCORRECT_FUNCTION = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_INCORRECT_ID", Value=3)]
		MANUFACTURE_INCORRECT_ID = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_INCORRECT_TYPE", Value=4)]
		MANUFACTURE_INCORRECT_TYPE = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_INCORRECT_POSITION", Value=5)]
		MANUFACTURE_INCORRECT_POSITION = 5,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_INCORRECT_PRODUCIBLE", Value=6)]
		MANUFACTURE_INCORRECT_PRODUCIBLE = 6,
		
		/// <summary>
		/// These names share stage words with ManufactureFunction, but the numbers do not line up.
		/// MANUFACTURE_FINISH_BUILD is 4 there, while MANUFACTURE_NOT_FINISH_BUILD is 7 here, so an
		/// int cast between the two enums lands on an unrelated member.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_NOT_FINISH_BUILD", Value=7)]
		MANUFACTURE_NOT_FINISH_BUILD = 7,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_NOT_FINISH_RESTORE", Value=8)]
		MANUFACTURE_NOT_FINISH_RESTORE = 8,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_NOT_FINISH_PRODUCE", Value=9)]
		MANUFACTURE_NOT_FINISH_PRODUCE = 9,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_NOT_ENOUGH_REQUIREMENT", Value=10)]
		MANUFACTURE_NOT_ENOUGH_REQUIREMENT = 10,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_NOT_ENOUGH_PLACE_IN_STORAGE", Value=11)]
		MANUFACTURE_NOT_ENOUGH_PLACE_IN_STORAGE = 11,
		
		/// <summary>
		/// In the same way, 12 is MANUFACTURE_LIMIT_OF_CELLS_REACHED here but
		/// MANUFACTURE_BUY_READY_CELL in ManufactureFunction. Map between the enums by name, not by
		/// number.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_LIMIT_OF_CELLS_REACHED", Value=12)]
		MANUFACTURE_LIMIT_OF_CELLS_REACHED = 12,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_LIMIT_OF_READY_CELLS_REACHED", Value=13)]
		MANUFACTURE_LIMIT_OF_READY_CELLS_REACHED = 13,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_NOTHING_COLLECT", Value=14)]
		MANUFACTURE_NOTHING_COLLECT = 14
	}
	
	/// <summary>
	/// Twelve members form one unbroken run from 1 to 12, the longest Function enum in the file.
	/// Member 1 is the NONE entry, as in every other Function enum.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ManufactureFunction")]
	public enum ManufactureFunction
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_NONE", Value=1)]
		MANUFACTURE_NONE = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_BUY", Value=2)]
		MANUFACTURE_BUY = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_ACCELERATE_BUILD", Value=3)]
		MANUFACTURE_ACCELERATE_BUILD = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_FINISH_BUILD", Value=4)]
		MANUFACTURE_FINISH_BUILD = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_START_RESTORE", Value=5)]
		MANUFACTURE_START_RESTORE = 5,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_ACCELERATE_RESTORE", Value=6)]
		MANUFACTURE_ACCELERATE_RESTORE = 6,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_MOVE", Value=7)]
		MANUFACTURE_MOVE = 7,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_START_PRODUCE", Value=8)]
		MANUFACTURE_START_PRODUCE = 8,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_ACCELERATE_PRODUCE", Value=9)]
		MANUFACTURE_ACCELERATE_PRODUCE = 9,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_COLLECT_PRODUCE", Value=10)]
		MANUFACTURE_COLLECT_PRODUCE = 10,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_BUY_CELL", Value=11)]
		MANUFACTURE_BUY_CELL = 11,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MANUFACTURE_BUY_READY_CELL", Value=12)]
		MANUFACTURE_BUY_READY_CELL = 12
	}
	
	/// <summary>
	/// Only three codes. A new market failure would take 4, because 1 and 2 keep the shared
	/// missing-data and incorrect-function meaning.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"MarketError")]
	public enum MarketError
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"MARKET_MISSING_DATA", Value=1)]
		MARKET_MISSING_DATA = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MARKET_INCORRECT_FUNCTION", Value=2)]
		MARKET_INCORRECT_FUNCTION = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MARKET_IMPOSSIBLE_REQUIREMENT", Value=3)]
		MARKET_IMPOSSIBLE_REQUIREMENT = 3
	}
	
	/// <summary>
	/// Five actions, numbered 1 to 5. MARKET_BOOST_UPDATE (3) and MARKET_WATCH_ADS_UPDATE (4) are
	/// separate numbers, so a switch covering market updates must list both.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"MarketFunction")]
	public enum MarketFunction
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"MARKET_NONE", Value=1)]
		MARKET_NONE = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MARKET_LIST", Value=2)]
		MARKET_LIST = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MARKET_BOOST_UPDATE", Value=3)]
		MARKET_BOOST_UPDATE = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MARKET_WATCH_ADS_UPDATE", Value=4)]
		MARKET_WATCH_ADS_UPDATE = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MARKET_NEW", Value=5)]
		MARKET_NEW = 5
	}
	
	/// <summary>
	/// Nine codes from 1 to 9. ORDER_INCORRECT_CELL (5) and ORDER_CELL_IS_NOT_AVAILABLE (8) are
	/// distinct values, so callers that match on cell failures need both.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"OrderError")]
	public enum OrderError
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"ORDER_MISSING_DATA", Value=1)]
		ORDER_MISSING_DATA = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ORDER_INCORRECT_FUNCTION", Value=2)]
		ORDER_INCORRECT_FUNCTION = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ORDER_INCORRECT_ID", Value=3)]
		ORDER_INCORRECT_ID = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ORDER_INCORRECT_TYPE", Value=4)]
		ORDER_INCORRECT_TYPE = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ORDER_INCORRECT_CELL", Value=5)]
		ORDER_INCORRECT_CELL = 5,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ORDER_IMPOSSIBLE_REQUIREMENT", Value=6)]
		ORDER_IMPOSSIBLE_REQUIREMENT = 6,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ORDER_NOT_ENOUGH_REQUIREMENT", Value=7)]
		ORDER_NOT_ENOUGH_REQUIREMENT = 7,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ORDER_CELL_IS_NOT_AVAILABLE", Value=8)]
		ORDER_CELL_IS_NOT_AVAILABLE = 8,
		
		/// <summary>
		/// The name echoes OrderFunction.ORDER_ACCELERATE_AFTER_ADS, but the numbers differ: 9 here
		/// against 5 there.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"ORDER_CAN_NOT_ACCELERATE_AFTER_ADS", Value=9)]
		ORDER_CAN_NOT_ACCELERATE_AFTER_ADS = 9
	}
	
	/// <summary>
	/// OrderFunction, OrderError and OrderSubtype all use the ORDER_ prefix. Because of the shared
	/// .proto scope, a new ORDER_ name must be checked against all three, not just the enum it goes
	/// into.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"OrderFunction")]
	public enum OrderFunction
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"ORDER_NONE", Value=1)]
		ORDER_NONE = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ORDER_COMPLETE", Value=2)]
		ORDER_COMPLETE = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ORDER_CANCEL", Value=3)]
		ORDER_CANCEL = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ORDER_ACCELERATE", Value=4)]
		ORDER_ACCELERATE = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ORDER_ACCELERATE_AFTER_ADS", Value=5)]
		ORDER_ACCELERATE_AFTER_ADS = 5,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ORDER_LIST", Value=6)]
		ORDER_LIST = 6
	}
	
	/// <summary>
	/// This enum has no NONE or MISSING_DATA entry, so its lowest value, ORDER_EASY = 1, is a real
	/// subtype. A zeroed field matches no subtype at all.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"OrderSubtype")]
	public enum OrderSubtype
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"ORDER_EASY", Value=1)]
		ORDER_EASY = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ORDER_MIDDLE", Value=2)]
		ORDER_MIDDLE = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ORDER_HARD", Value=3)]
		ORDER_HARD = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ORDER_DISH", Value=4)]
		ORDER_DISH = 4
	}
	
	/// <summary>
	/// Sixteen members numbered from 1 to 16 without gaps. That makes this the largest enum in the
	/// file, and 16 is the highest number used anywhere here.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"PlantError")]
	public enum PlantError
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_MISSING_DATA", Value=1)]
		PLANT_MISSING_DATA = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_INCORRECT_FUNCTION", Value=2)]
		PLANT_INCORRECT_FUNCTION = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_INCORRECT_ID", Value=3)]
		PLANT_INCORRECT_ID = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_INCORRECT_TYPE", Value=4)]
		PLANT_INCORRECT_TYPE = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_INCORRECT_POSITION", Value=5)]
		PLANT_INCORRECT_POSITION = 5,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_INCORRECT_FRUIT", Value=6)]
		PLANT_INCORRECT_FRUIT = 6,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_INCORRECT_FRIEND", Value=7)]
		PLANT_INCORRECT_FRIEND = 7,
		
		/// <summary>
		/// The Name string repeats the identifier letter for letter. Protobuf binary encoding
		/// carries only the number 8, so renaming both would change generated schema text, but not
		/// bytes already exchanged.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_IMPOSIBLE_TO_BUY", Value=8)]
		PLANT_IMPOSIBLE_TO_BUY = 8,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_IMPOSSIBLE_REQUIREMENT", Value=9)]
		PLANT_IMPOSSIBLE_REQUIREMENT = 9,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_LIMIT_OF_AVALIABLE_TO_BUY", Value=10)]
		PLANT_LIMIT_OF_AVALIABLE_TO_BUY = 10,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_NOTHING_TO_ACCELERATE", Value=11)]
		PLANT_NOTHING_TO_ACCELERATE = 11,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_NOT_READY_TO_COLLECT", Value=12)]
		PLANT_NOT_READY_TO_COLLECT = 12,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_INCORRECT_STATE", Value=13)]
		PLANT_INCORRECT_STATE = 13,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_CAN_NOT_CALL_HELP", Value=14)]
		PLANT_CAN_NOT_CALL_HELP = 14,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_CAN_NOT_RESTORE", Value=15)]
		PLANT_CAN_NOT_RESTORE = 15,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_CAN_NOT_THANK_FRIEND", Value=16)]
		PLANT_CAN_NOT_THANK_FRIEND = 16
	}
	
	/// <summary>
	/// Function and error numbers for the same action word differ. PLANT_CALL_HELP is 7 here but
	/// PLANT_CAN_NOT_CALL_HELP is 14 in PlantError, and PLANT_THANK_FRIEND is 9 here against
	/// PLANT_CAN_NOT_THANK_FRIEND at 16.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"PlantFunction")]
	public enum PlantFunction
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_NONE", Value=1)]
		PLANT_NONE = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_BUY", Value=2)]
		PLANT_BUY = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_MOVE", Value=3)]
		PLANT_MOVE = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_ACCELERATE", Value=4)]
		PLANT_ACCELERATE = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_COLLECT", Value=5)]
		PLANT_COLLECT = 5,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_CUT", Value=6)]
		PLANT_CUT = 6,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_CALL_HELP", Value=7)]
		PLANT_CALL_HELP = 7,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_FRIEND_RESTORE", Value=8)]
		PLANT_FRIEND_RESTORE = 8,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_THANK_FRIEND", Value=9)]
		PLANT_THANK_FRIEND = 9,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_HAS_BEEN_RESTORED", Value=10)]
		PLANT_HAS_BEEN_RESTORED = 10,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANT_RESTORE_PLANT_OF_BOT", Value=11)]
		PLANT_RESTORE_PLANT_OF_BOT = 11
	}
	
	/// <summary>
	/// These names put the shared word last (TREE_PLANT, BUSH_PLANT) instead of first. They are
	/// still unique across the file, which is what the shared .proto scope requires. As with
	/// OrderSubtype, 0 is not a named value.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"PlantSubtype")]
	public enum PlantSubtype
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"TREE_PLANT", Value=1)]
		TREE_PLANT = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"BUSH_PLANT", Value=2)]
		BUSH_PLANT = 2
	}
	
	/// <summary>
	/// PLANTATION_NOTHING_RESTORE (5) and PLANTATION_NOT_RESTORED_YET (6) are separate numbers, so
	/// a switch that covers restore failures must list both.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"PlantationError")]
	public enum PlantationError
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANTATION_MISSING_DATA", Value=1)]
		PLANTATION_MISSING_DATA = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANTATION_INCORRECT_FUNCTION", Value=2)]
		PLANTATION_INCORRECT_FUNCTION = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANTATION_INCORRECT_ID", Value=3)]
		PLANTATION_INCORRECT_ID = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANTATION_INCORRECT_FRUIT", Value=4)]
		PLANTATION_INCORRECT_FRUIT = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANTATION_NOTHING_RESTORE", Value=5)]
		PLANTATION_NOTHING_RESTORE = 5,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANTATION_NOT_RESTORED_YET", Value=6)]
		PLANTATION_NOT_RESTORED_YET = 6,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANTATION_NOTHING_COLLECT", Value=7)]
		PLANTATION_NOTHING_COLLECT = 7
	}
	
	/// <summary>
	/// This enum uses the same range, 1 to 8, as LocationFunction. An explicit cast between the two
	/// therefore maps purely by number: (LocationFunction)PlantationFunction.PLANTATION_PLANT gives
	/// LOCATION_START_RESEARCH, since both are 5.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"PlantationFunction")]
	public enum PlantationFunction
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANTATION_NONE", Value=1)]
		PLANTATION_NONE = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANTATION_START_RESTORE", Value=2)]
		PLANTATION_START_RESTORE = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANTATION_ACCELERATE_RESTORE", Value=3)]
		PLANTATION_ACCELERATE_RESTORE = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANTATION_FINISH_RESTORE", Value=4)]
		PLANTATION_FINISH_RESTORE = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANTATION_PLANT", Value=5)]
		PLANTATION_PLANT = 5,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANTATION_ACCELERATE_PRODUCE", Value=6)]
		PLANTATION_ACCELERATE_PRODUCE = 6,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANTATION_COLLECT", Value=7)]
		PLANTATION_COLLECT = 7,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLANTATION_LIST", Value=8)]
		PLANTATION_LIST = 8
	}
	
	/// <summary>
	/// Members 3 to 6 share words with PlayerDataFunction actions that have different numbers. For
	/// example, PLAYER_DATA_INCORRECT_USERNAME is 3 here, while PLAYER_DATA_SET_USERNAME is 4
	/// there.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"PlayerDataError")]
	public enum PlayerDataError
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLAYER_DATA_MISSING_DATA", Value=1)]
		PLAYER_DATA_MISSING_DATA = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLAYER_DATA_INCORRECT_FUNCTION", Value=2)]
		PLAYER_DATA_INCORRECT_FUNCTION = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLAYER_DATA_INCORRECT_USERNAME", Value=3)]
		PLAYER_DATA_INCORRECT_USERNAME = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLAYER_DATA_NOT_ENOUGH_EXPERIENCE", Value=4)]
		PLAYER_DATA_NOT_ENOUGH_EXPERIENCE = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLAYER_DATA_CAN_NOT_TUTPRIAL_STAGE_UP", Value=5)]
		PLAYER_DATA_CAN_NOT_TUTPRIAL_STAGE_UP = 5,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLAYER_DATA_INCORRECT_AVATAR", Value=6)]
		PLAYER_DATA_INCORRECT_AVATAR = 6
	}
	
	/// <summary>
	/// Eight actions, numbered 1 to 8. A further action would take 9, and existing numbers must
	/// stay fixed so that values already exchanged keep their meaning.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"PlayerDataFunction")]
	public enum PlayerDataFunction
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLAYER_DATA_NONE", Value=1)]
		PLAYER_DATA_NONE = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLAYER_DATA_LEVEL_UP", Value=2)]
		PLAYER_DATA_LEVEL_UP = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLAYER_DATA_TUTORIAL_STAGE_UP", Value=3)]
		PLAYER_DATA_TUTORIAL_STAGE_UP = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLAYER_DATA_SET_USERNAME", Value=4)]
		PLAYER_DATA_SET_USERNAME = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLAYER_DATA_SET_AVATAR", Value=5)]
		PLAYER_DATA_SET_AVATAR = 5,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLAYER_DATA_RESTORE_PLANT_CALL_HELP_ATTEMPTS", Value=6)]
		PLAYER_DATA_RESTORE_PLANT_CALL_HELP_ATTEMPTS = 6,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLAYER_DATA_FIRST_VISIT_BUY_CURRENCY", Value=7)]
		PLAYER_DATA_FIRST_VISIT_BUY_CURRENCY = 7,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLAYER_DATA_USE_PROMO_CODE", Value=8)]
		PLAYER_DATA_USE_PROMO_CODE = 8
	}
	
	/// <summary>
	/// This enum holds only the two codes that every Error enum here starts with. Its members use
	/// the LIKE_ prefix rather than the type name, and PlayerLikesDataFunction uses the same
	/// prefix, so new LIKE_ names must be unique across both enums.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"PlayerLikesDataError")]
	public enum PlayerLikesDataError
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"LIKE_MISSING_DATA", Value=1)]
		LIKE_MISSING_DATA = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"LIKE_INCORRECT_FUNCTION", Value=2)]
		LIKE_INCORRECT_FUNCTION = 2
	}
	
	/// <summary>
	/// Six actions from 1 to 6. The member names keep the LIKE_ prefix even where the next word
	/// repeats it, as in LIKE_LIKE_TARGET_PLAYER. The Name strings match the identifiers exactly.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"PlayerLikesDataFunction")]
	public enum PlayerLikesDataFunction
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"LIKE_NONE", Value=1)]
		LIKE_NONE = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"LIKE_LIKE_TARGET_PLAYER", Value=2)]
		LIKE_LIKE_TARGET_PLAYER = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"LIKE_FETCH", Value=3)]
		LIKE_FETCH = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"LIKE_GET_TARGET_PLAYERS_LIKE_COUNT", Value=4)]
		LIKE_GET_TARGET_PLAYERS_LIKE_COUNT = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"LIKE_GET_IF_I_LIKED_TARGET_PLAYER", Value=5)]
		LIKE_GET_IF_I_LIKED_TARGET_PLAYER = 5,
		
		[global::ProtoBuf.ProtoEnum(Name=@"LIKE_LIST", Value=6)]
		LIKE_LIST = 6
	}
	
	/// <summary>
	/// QUEST_IMPOSSIBLE_REQUIREMENT is 4 here, while the same suffix is 3 in MarketError, 6 in
	/// OrderError and 9 in PlantError. A shared suffix never implies a shared number across areas.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"QuestError")]
	public enum QuestError
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"QUEST_MISSING_DATA", Value=1)]
		QUEST_MISSING_DATA = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"QUEST_INCORRECT_FUNCTION", Value=2)]
		QUEST_INCORRECT_FUNCTION = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"QUEST_INCORRECT_ID", Value=3)]
		QUEST_INCORRECT_ID = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"QUEST_IMPOSSIBLE_REQUIREMENT", Value=4)]
		QUEST_IMPOSSIBLE_REQUIREMENT = 4
	}
	
	/// <summary>
	/// Five actions from 1 to 5. Member 1 is the NONE entry, as in the other Function enums, so a
	/// new quest action would take 6.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"QuestFunction")]
	public enum QuestFunction
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"QUEST_NONE", Value=1)]
		QUEST_NONE = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"QUEST_FETCH_QUESTS", Value=2)]
		QUEST_FETCH_QUESTS = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"QUEST_WATCH", Value=3)]
		QUEST_WATCH = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"QUEST_COMPLETE_QUEST", Value=4)]
		QUEST_COMPLETE_QUEST = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"QUEST_TASK_GIVE_RESOURCES", Value=5)]
		QUEST_TASK_GIVE_RESOURCES = 5
	}
	
	/// <summary>
	/// The members use mixed-case names with a QuestRequirement_ prefix, unlike the upper-case
	/// members elsewhere, and the Name strings keep that casing in generated schemas. There is no
	/// NONE entry, so value 1, QuestRequirement_ZoneOpened, is a real requirement.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"QuestRequirementPlace")]
	public enum QuestRequirementPlace
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"QuestRequirement_ZoneOpened", Value=1)]
		QuestRequirement_ZoneOpened = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"QuestRequirement_CharacterOpened", Value=2)]
		QuestRequirement_CharacterOpened = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"QuestRequirement_LibraryRestored", Value=3)]
		QuestRequirement_LibraryRestored = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"QuestRequirement_LaboratoryRestored", Value=4)]
		QuestRequirement_LaboratoryRestored = 4
	}
}
