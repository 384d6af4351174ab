/*
 * Maps game events to sound clip names and plays one through SoundManager's capped playback.
 * Callers pass one of the string constants to PlaySound, which skips null or empty names, so
 * constants set to "" act as muted events. Level-up and achievement sounds first empty
 * SoundManager.Instance.cappedSFXObjects, and then every name goes to SoundManager.PlayCappedSFX
 * with the same fixed arguments. Several events share one clip name. The character voice sets are
 * static string arrays of clip names, grouped by character and mood.
 */
using UnityEngine;
using AssetBundles;

public class AudioEffectsController {
	/// <summary>
	/// Only non-empty names reach SoundManager; for example, PlaySound(CloseToolbar) returns at
	/// once because CloseToolbar is empty.
	/// </summary>
	public void PlaySound( string soundEffectName ) {
		if( !string.IsNullOrEmpty( soundEffectName ) ) {
			// The match is by string value, so any caller passing the text of LevelUp or Achieve,
			// not only the constants themselves, triggers the clearing.
			if( soundEffectName == LevelUp || soundEffectName == Achieve ) {
				// Emptying cappedSFXObjects comes before the play call, so these two sounds start
				// from an empty collection, whatever other effects had put there.
				SoundManager.Instance.cappedSFXObjects.Clear();
			}

			// The second and third arguments are the same for every effect, so the name is the
			// only thing that varies between calls.
			SoundManager.PlayCappedSFX( soundEffectName, "1", float.MaxValue);
		}
	}

	public const string ButtonClick						= "Click";
	public const string ButtonClickForBigFrequency		= "Click_Inside_Interface";

	public const string OpenDialog						= "Open";
	public const string OpenDialogComingSoon			= "Coming_Soon_Window";
	/// <summary>
	/// Empty constants such as this one are valid arguments to PlaySound but produce no sound.
	/// </summary>
	public const string OpenDialogTalk					= "";

	public const string CloseDialog						= "Closed";
	public const string CloseDialogTalk					= "";

	/// <summary>
	/// Shares its clip name with ButtonClick, so opening the toolbar sounds the same as a button
	/// click.
	/// </summary>
	public const string OpenToolbar						= "Click";
	public const string CloseToolbar					= "";

	public const string OpenPanel						= "";
	public const string ClosePanel						= "";

	public const string StartDrag						= "Click_universal";

	public const string ClickLevelUpGong				= "Crystal_Speed_Up";

	public const string PutCharacterInLocation			= "Put_Character_on_Location_01";

	public const string ResearchCompleted				= "Research_completed";
// Characters
	public const string CollectProducibleType			= "Finished_Product";
	public const string PutProductInCell				= "Put_the_product_in_cell";

	public const string TeaHouseBump					= "Collection_room_bump";

	public const string TentIn							= "Tent_in";
	public const string TentOut							= "Tent_out";
	public const string TentWork						= "Tent_work";

	public const string CollectionExchange				= "Get_Collection_Order_Sent";
	public const string CollectionChestOpened			= "Collection_Chest";

	public const string KeyPointsGotten					= "Key";

// Store	
	public const string UpdateStore						= "Updating_Barn";

// Ferm

	public const string TouchLandGrowingBed				= "Garden_Click";
	public const string TouchWaterGrowingBed			= "Water_Touch";

	public const string CollectGrowingBed				= "Sickle";
	public const string PlantGrowingBed					= "Planting";

	/// <summary>
	/// CollectWaterBed and CollectTlenBed hold the same clip name as separate constants, so
	/// changing one value leaves the other's sound unchanged.
	/// </summary>
	public const string CollectWaterBed					= "Water_Touch_01" ;
	public const string PlantWaterBed					= "Water_Touch_02";
	public const string CollectTlenBed					= "Water_Touch_01";



// Orders 
	public const string RefuseOrder						= "Order_Fail";
	public const string TouchOrder						= "Orders_List";
	public const string OrderChestOpen					= "Small_Chest_open_with_wow_fx";
	public const string OrderQuestRemind				= "Order_quest_remind";

	
	public const string LevelUp							= "Level_Up";
//Achieve
	public const string Achieve							= "Achive";
	public const string GetAchieve						= "Knob";

	public const string WheelOfFortuneBump				= "Air_balloon_dock_bump";
	public const string WheelOfFortuneRotateOneClick	= "Roulette_one_Click";
	public const string WheelOfFortuneRotation			= "Roulette";
	public const string WheelOfFortuneWinObject			= "Wow_3sec";

// Garbage
	public const string TreeBump						= "Tree_Bump";
	public const string BushBump						= "Bush_Bump";
	public const string CollectFruits					= "Secateurs";
	public const string PuddleTouch						= "Mud_squish";
	public const string GarbageTreeTouch				= "Tree_Creak";
	public const string GarbageCloudTouch				= "Thunder";
	public const string GarbageRockTouch				= "Rocks";
	public const string DestroyGarbage					= "Ash_drop";

// Quest 
	public const string QuestShowCloud					= "questtaskcomplete";
	
// Locations
	public const string OpenZoneSound					= "Zone_open";
	public const string UseToolbox						= "Toolbox";

// Tasks
	public const string BarnStockBump					= "A_sack_of_grain";

	public const string PutObjectOnScene				= "Put_Any_Objects_on_Scene";
	public const string Grade = "Sound_of_grade";
	
	/// <summary>
	/// Uses the same clip name as OpenDialog.
	/// </summary>
	public const string SayThanksToFriend				= "Open";

	// Tutorial
	public const string IntroMail						= "mail";

		/// <summary>
		/// These voice arrays are static and not readonly, so their contents can be replaced at
		/// runtime. Their lengths differ by set: GirlHappiness2 has one entry and GirlYesNo2 has
		/// three, so any index into them must stay below that array's Length.
		/// </summary>
		public static string[] ManHappiness1 = new string[] {"Man_01-Joy_01", "Man_01-Joy_02", "Man_01-Joy_03"};
		public static string[] ManSadness1 = new string[] {"Man_01-Sadness_01", "Man_01-Sadness_02"};
		public static string[] ManYesNo1 = new string[] {"Man_01-Yes_No_01", "Man_01-Yes_No_02"};
		public static string[] ManHappiness2 = new string[] {"Man_02-Joy_01", "Man_02-Joy_02", "Man_02-Joy_03"};
		public static string[] ManSadness2 = new string[] {"Man_02-Sadness_01", "Man_02-Sadness_02"};
		public static string[] ManYesNo2 = new string[] {"Man_02-Yes_No_01", "Man_02-Yes_No_02"};
		public static string[] ManHappiness3 = new string[] {"Man_03-Joy_01", "Man_03-Joy_02", "Man_03-Joy_03"};
		public static string[] ManSadness3 = new string[] {"Man_03-Sadness_01", "Man_03-Sadness_02"};
		public static string[] ManYesNo3 = new string[] {"Man_03-Yes_No_01", "Man_03-Yes_No_02"};

		public static string[] GirlHappiness1 = new string[] {"Girl_01-Joy_01", "Girl_01-Joy_02", "Girl_01-Joy_03"};
		public static string[] GirlSadness1 = new string[] {"Girl_01-Sadness_01", "Girl_01-Sadness_02"};
		public static string[] GirlYesNo1 = new string[] {"Girl_01-Yes_No_01", "Girl_01-Yes_No_02"};
		public static string[] GirlHappiness2 = new string[] {"Girl_02-Joy_01"};
		public static string[] GirlSadness2 = new string[] {"Girl_02-Sadness_01", "Girl_02-Sadness_02"};
		public static string[] GirlYesNo2 = new string[] {"Girl_02-Yes_No_01", "Girl_02-Yes_No_02", "Girl_02-Yes_No_03"};
		public static string[] GirlHappiness3 = new string[] {"Girl_03-Joy_01", "Girl_03-Joy_02", "Girl_03-Joy_03"};
		public static string[] GirlSadness3 = new string[] {"Girl_03-Sadness_01", "Girl_03-Sadness_02"};
		public static string[] GirlYesNo3 = new string[] {"Girl_03-Yes_No_01", "Girl_03-Yes_No_02"};
}
