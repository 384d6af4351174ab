/*
 * Describes one character type read from its proto: role, behaviours, zone, prefab names, size,
 * gender, opening dialogs, buffs and an optional fixed position. Static tables shared by every
 * type map animation kinds and emotions to animation names. Other tables tie each traveler goal to
 * three delegates: one gives the cells around the goal, one says whether the goal is available,
 * and one gives the goal's zone id. These delegates read Toolbox state each time they are called.
 * CharacterItems uses them to build the travel cells. The instance methods pick a happy, sad or
 * waiting sound by gender and size.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Interop;
using Assets.Arch.Mvc;
using Assets.Common;
using Facebook.Unity;
using UnityEngine;
using Type = Assets.Arch.Mvc.Type;
using Vector3 = Assets.Common.Vector3;

namespace Assets.Entities
{
	/// <summary>
	/// Обозначение конкретного тайпа межу обьектов\цел
	/// </summary>
	public class CharacterType : Type
	{
		public int Id { get; private set; }
		public CharacterRole Role { get; private set; }
		public List<CharacterBehaviour> Behaviours { get; private set; }
		public int ZoneAvaliable { get; private set; }
		public string PrefabForSceneName { get; private set; }
		public CharacterSize Size { get; private set; }
		public CharacterGender Gender { get; private set; }
		public List<TalkItem> OpenCharacterDialogs { get; private set; }
		public List<BuffType> Abilities { get; private set; }
		public string SpriteForWorldMap { get; private set; }
		public Vector3 CharacterFixedPosition { get; private set; }

		public CharacterType(CharacterType_Proto characterType)
		{
			// A missing proto becomes a default one, so the fields below take its default values
			// and the copy loops still run.
			if (characterType == null)
				characterType = new CharacterType_Proto();

			this.Behaviours = new List<CharacterBehaviour>();
			for (int i = 0; i < characterType.Behaviours.Count; i++)
				this.Behaviours.Add(characterType.Behaviours[i]);

			this.Abilities = new List<BuffType>();
			for (int i = 0; i < characterType.Buffs.Count; i++)
				this.Abilities.Add(new BuffType(characterType.Buffs[i]));

			this.Gender = characterType.Gender;
			this.Id = characterType.Id;
			// Name and PrefabForUIName belong to the base Type.
			this.Name = characterType.Name;
			this.PrefabForSceneName = characterType.PrefabForScene;
			this.Role = characterType.Role;
			this.Size = characterType.Size;
			this.PrefabForUIName = characterType.SpriteForUI;
			this.ZoneAvaliable = characterType.Zone;
			this.SpriteForWorldMap = characterType.SpriteForWorldMap;

			this._timeForBehaviours = new Dictionary<CharacterBehaviour, float>();
			// Each behaviour may appear once; a repeated Behaviour makes Dictionary.Add throw.
			for (int i = 0; i < characterType.TimeForBehaviours.Count; i++)
				this._timeForBehaviours.Add(characterType.TimeForBehaviours[i].Behaviour, characterType.TimeForBehaviours[i].Time);

			this.OpenCharacterDialogs = new List<TalkItem>();
			for (int i = 0; i < characterType.OpenCharacterDialogs.Count; i++)
				this.OpenCharacterDialogs.Add(new TalkItem(characterType.OpenCharacterDialogs[i]));

			// Without a proto position, CharacterFixedPosition keeps its default value.
			if (characterType.CharacterPosition != null)
				this.CharacterFixedPosition = new Vector3(characterType.CharacterPosition);
		}

		public static readonly string BasicAnimation = "stand";

		/// <summary>
		/// Most traveler-goal kinds share the "stand" animation; only the fire kind uses a distinct
		/// one.
		/// </summary>
		public static Dictionary<CharacterCommonAnimationType, string> CommonAnimationActions =
			new Dictionary<CharacterCommonAnimationType, string>
			{
				{CharacterCommonAnimationType.Stand, "stand"},
				{CharacterCommonAnimationType.TravelerNearFire, "fry"},
				{CharacterCommonAnimationType.TravelerNearLibrary, "stand"},
				{CharacterCommonAnimationType.TravelerNearCommunityRoom, "stand"},
				{CharacterCommonAnimationType.TravelerNearLightTemple, "stand"},
				{CharacterCommonAnimationType.TravelerNearCraftRoom, "stand"},
				{CharacterCommonAnimationType.Walk, "walk"},
				{CharacterCommonAnimationType.Push, "hello"},
			};

		public static Dictionary<CharacterSpecialAnimationType, string> SpecialAnimationActions =
			new Dictionary<CharacterSpecialAnimationType, string>
			{
				{CharacterSpecialAnimationType.ArgaliStandWithFan, "stand_fan"},
				{CharacterSpecialAnimationType.RenLevelUp, "lvl_up"},
			};

		/// <summary>
		/// AchievementRoom maps to plain Stand. Fire maps to the fire kind, so its animation is
		/// "fry".
		/// </summary>
		public static Dictionary<CharacterTravelerGoals, CharacterCommonAnimationType> AnimationAndTravelerGoalLinks =
			new Dictionary<CharacterTravelerGoals, CharacterCommonAnimationType>
			{
				{CharacterTravelerGoals.AchievementRoom, CharacterCommonAnimationType.Stand},
				{CharacterTravelerGoals.Library, CharacterCommonAnimationType.TravelerNearLibrary},
				{CharacterTravelerGoals.CommunityRoom, CharacterCommonAnimationType.TravelerNearCommunityRoom},
				{CharacterTravelerGoals.LightTemple, CharacterCommonAnimationType.TravelerNearLightTemple},
				{CharacterTravelerGoals.Fire, CharacterCommonAnimationType.TravelerNearFire},
			};

		public static Dictionary<CharacterEmotion, string> AnimationEmotions =
			new Dictionary<CharacterEmotion, string>
			{
				{CharacterEmotion.Stand, "stand"},
				{CharacterEmotion.Happy, "happy"},
				{CharacterEmotion.Sad, "sad"},
				{CharacterEmotion.Greeting, "hello"},
				{CharacterEmotion.Speaking, "talk"},
				{CharacterEmotion.Walking, "walk"},
				{CharacterEmotion.Point, "point"},
			};

		/// <summary>
		/// Starts empty, so lookups find nothing until entries are added.
		/// </summary>
		public static Dictionary<CharacterCommonAnimationType, string[]> AdditionalAnimationEffects =
			new Dictionary<CharacterCommonAnimationType, string[]>();

		/// <summary>
		/// Each lambda runs on every call, so it returns the goal's cells as they are at that
		/// moment.
		/// </summary>
		public static Dictionary<CharacterTravelerGoals, System.Func<List<Vector3>>> GoalPlacesForTraveler =
			new Dictionary<CharacterTravelerGoals, System.Func<List<Vector3>>>
			{
				{CharacterTravelerGoals.AchievementRoom, () => Toolbox.Instance.DynamicData.AchievementRoomItem.PositionsAroundTemple},
				{CharacterTravelerGoals.Library, () => Toolbox.Instance.DynamicData.LibraryItem.PositionsAroundTemple},
				{CharacterTravelerGoals.CommunityRoom, () => Toolbox.Instance.DynamicData.AirTempleItem.PositionsAroundTemple},
				{CharacterTravelerGoals.LightTemple, () => Toolbox.Instance.DynamicData.LightTempleItem.PositionsAroundTemple},
				{CharacterTravelerGoals.Fire, () =>
					{
						// One cell per garbage item whose CurrentState is 1, offset by +1 X and -1
						// Y; garbage at (4, 7) gives (5, 6, 0).
						List<Vector3> positions = new List<Vector3>();

						for (int i = 0; i < Toolbox.Instance.DynamicData.GarbageItems.Rows.Count; i++)
						{
							GarbageItem currGarbage = Toolbox.Instance.DynamicData.GarbageItems.Rows.ElementAt(i).Value;

							if (currGarbage.CurrentState == 1)
								positions.Add(new Vector3(currGarbage.Position.X + 1, currGarbage.Position.Y - 1, 0));
						}

						return positions;
					}
				}
			};

		/// <summary>
		/// AchievementRoom is always available; the other goals first check that their item exists
		/// before reading its state.
		/// </summary>
		public static Dictionary<CharacterTravelerGoals, System.Func<bool>> GoalPlacesForTravelerAvaliability =
			new Dictionary<CharacterTravelerGoals, System.Func<bool>>
			{
				{CharacterTravelerGoals.AchievementRoom, () => true},
				{CharacterTravelerGoals.Library, () => Toolbox.Instance.DynamicData.LibraryItem != null && Toolbox.Instance.DynamicData.LibraryItem.IsRestored },
				{CharacterTravelerGoals.CommunityRoom, () => Toolbox.Instance.DynamicData.AirTempleItem != null && Toolbox.Instance.DynamicData.AirTempleItem.State == StructureState.COMPLETE },
				{CharacterTravelerGoals.LightTemple, () => Toolbox.Instance.DynamicData.LightTempleItem != null && Toolbox.Instance.DynamicData.LightTempleItem.State == StructureState.COMPLETE },
				{CharacterTravelerGoals.Fire, () => Toolbox.Instance.DynamicData.GarbageItems != null && Toolbox.Instance.DynamicData.GarbageItems.HaveBurningGarbage()}
			};

		/// <summary>
		/// Fire has no entry, so loops over these keys in CharacterItems never visit it.
		/// </summary>
		public static Dictionary<CharacterTravelerGoals, System.Func<int>> IdOfZoneForTravelerGoal =
			new Dictionary<CharacterTravelerGoals, System.Func<int>>
			{
				{CharacterTravelerGoals.AchievementRoom, () => Toolbox.Instance.AdminData.AchievementRoomType.Zone},
				{CharacterTravelerGoals.Library, () => Toolbox.Instance.AdminData.LibraryRoomType.Zone},
				{CharacterTravelerGoals.CommunityRoom, () => Toolbox.Instance.AdminData.AirTempleType.Zone},
				{CharacterTravelerGoals.LightTemple, () => Toolbox.Instance.AdminData.LightTempleType.Zone}
			};

		private Dictionary<CharacterBehaviour, float> _timeForBehaviours;
		/// <summary>
		/// Used when the type has no AfterBehaviourEnd time.
		/// </summary>
		private const float _defaultBetweenBehaviourTime = 5f;

		public CharacterItem Create()
		{
			return new CharacterItem(this);
		}

		/// <summary>
		/// Reads the AfterBehaviourEnd entry; a type without one gets 5 seconds.
		/// </summary>
		public float GetTimeAfterBehaviour(CharacterBehaviour behaviour)
		{
			float time = 0;
			if (!this._timeForBehaviours.TryGetValue(CharacterBehaviour.AfterBehaviourEnd, out time))
				time = _defaultBetweenBehaviourTime;

			return time;
		}

		public void PlayCharacterHappiness(CharacterSize size, CharacterGender gender)
		{
			// The capped sound effects are cleared before the new happiness clip plays.
			SoundManager.Instance.cappedSFXObjects.Clear();
			// The integer Random.Range excludes its upper bound, so the index is 0 to 2; arrays
			// indexed with it need at least three clips.
			int playRandomCAW = Random.Range(0, 3);

			if (gender == CharacterGender.MALE)
			{
				switch (size)
				{
					case CharacterSize.SMALL:
						Toolbox.Instance.MusicManager.AudioController.PlaySound(
							AudioEffectsController.ManHappiness1[playRandomCAW]);
						break;
					case CharacterSize.MEDIUM:
						Toolbox.Instance.MusicManager.AudioController.PlaySound(
							AudioEffectsController.ManHappiness2[playRandomCAW]);
						break;
					case CharacterSize.LARGE:
						Toolbox.Instance.MusicManager.AudioController.PlaySound(
							AudioEffectsController.ManHappiness3[playRandomCAW]);
						break;
				}
			}
			else if (gender == CharacterGender.FEMALE)
			{
				switch (size)
				{
					case CharacterSize.SMALL:
						Toolbox.Instance.MusicManager.AudioController.PlaySound(
							AudioEffectsController.GirlHappiness1[playRandomCAW]);
						break;
					case CharacterSize.MEDIUM:
						// The female medium case always plays clip 0.
						Toolbox.Instance.MusicManager.AudioController.PlaySound(
							AudioEffectsController.GirlHappiness2[0]);
						break;
					case CharacterSize.LARGE:
						Toolbox.Instance.MusicManager.AudioController.PlaySound(
							AudioEffectsController.GirlHappiness3[playRandomCAW]);
						break;
				}
			}
		}

		public void PlayCharacterSad(CharacterSize size, CharacterGender gender)
		{
			// Index is 0 or 1, so each sadness array indexed here needs at least two clips.
			int playRandomCAW = Random.Range(0, 2);

			if (gender == CharacterGender.MALE)
			{
				switch (size)
				{
					case CharacterSize.SMALL:
						Toolbox.Instance.MusicManager.AudioController.PlaySound(AudioEffectsController.ManSadness1[playRandomCAW]);
						break;
					case CharacterSize.MEDIUM:
						Toolbox.Instance.MusicManager.AudioController.PlaySound(AudioEffectsController.ManSadness2[playRandomCAW]);
						break;
					case CharacterSize.LARGE:
						Toolbox.Instance.MusicManager.AudioController.PlaySound(AudioEffectsController.ManSadness3[playRandomCAW]);
						break;
				}
			}
			else if (gender == CharacterGender.FEMALE)
			{
				switch (size)
				{
					case CharacterSize.SMALL:
						Toolbox.Instance.MusicManager.AudioController.PlaySound(AudioEffectsController.GirlSadness1[playRandomCAW]);
						break;
					case CharacterSize.MEDIUM:
						Toolbox.Instance.MusicManager.AudioController.PlaySound(AudioEffectsController.GirlSadness2[playRandomCAW]);
						break;
					case CharacterSize.LARGE:
						Toolbox.Instance.MusicManager.AudioController.PlaySound(AudioEffectsController.GirlSadness3[playRandomCAW]);
						break;
				}
			}
		}

		public void PlayCharacterWait(CharacterSize size, CharacterGender gender)
		{
			// Index is 0 or 1, except for the female medium case below.
			int playRandomCAW = Random.Range(0, 2);

			if (gender == CharacterGender.MALE)
			{
				switch (size)
				{
					case CharacterSize.SMALL:
						Toolbox.Instance.MusicManager.AudioController.PlaySound(AudioEffectsController.ManYesNo1[playRandomCAW]);
						break;
					case CharacterSize.MEDIUM:
						Toolbox.Instance.MusicManager.AudioController.PlaySound(AudioEffectsController.ManYesNo2[playRandomCAW]);
						break;
					case CharacterSize.LARGE:
						Toolbox.Instance.MusicManager.AudioController.PlaySound(AudioEffectsController.ManYesNo3[playRandomCAW]);
						break;
				}
			}
			else if (gender == CharacterGender.FEMALE)
			{
				switch (size)
				{
					case CharacterSize.SMALL:
						Toolbox.Instance.MusicManager.AudioController.PlaySound(AudioEffectsController.GirlYesNo1[playRandomCAW]);
						break;
					case CharacterSize.MEDIUM:
						{
							// The female medium case picks a new index from 0 to 2, so GirlYesNo2
							// needs at least three clips.
							playRandomCAW = Random.Range(0, 3);
							Toolbox.Instance.MusicManager.AudioController.PlaySound(AudioEffectsController.GirlYesNo2[playRandomCAW]);
						};
						break;
					case CharacterSize.LARGE:
						Toolbox.Instance.MusicManager.AudioController.PlaySound(AudioEffectsController.GirlYesNo3[playRandomCAW]);
						break;
				}
			}
		}
	}
}
