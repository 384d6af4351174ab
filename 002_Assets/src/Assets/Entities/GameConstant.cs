/*
 * Builds the game's tunable parameters from a GameConstant_Proto, copying scalars and converting
 * community creation tolls into Requirement objects, and computes the cost of boosting a timer.
 */
using System.Collections.Generic;
using Assets.Arch.Mvc;
using UnityEngine;


namespace Assets.Entities {
	/// <summary>
	/// Параметры игры
	/// </summary>
	public class GameConstant : Type {

		public GameConstant (GameConstant_Proto gameConstant) {

			// A null proto is replaced with a fresh default, so the copies below read that
			// default's values.
			if (gameConstant == null)
				gameConstant = new GameConstant_Proto ();

			Version						= gameConstant.Version;
			CountOfNaturalResourceForOpenOnLevelUp = gameConstant.CountOfNaturalResourceForOpenOnLevelUp;

			HourBoostCost				= gameConstant.HourBoostCoefficient;
			DayBoostCost				= gameConstant.DayBoostCoefficient;

			DailyChestGenerationTime	= gameConstant.DailyChestTimeToRenew;
			GarbageGenerationTime		= gameConstant.GarbageGeneratorTimeToRenew;

			TimeToRestoreAcceptingAltarHelpAttempt = gameConstant.TimeToRestoreAcceptingAltarHelpAttempt;

			CommunityMaxSize			= gameConstant.CommunityConstants.MaxSize;
			CommunitySearchCount		= gameConstant.CommunityConstants.SearchCount;
			CommunityCreateToll			= new List<Requirement>();

			for (int i = 0, l = gameConstant.CommunityConstants.TollForCreate.Count; i < l; i++)
				CommunityCreateToll.Add (new Requirement(gameConstant.CommunityConstants.TollForCreate[i]));

			GeneratedQuestsTitles = new List<string>();

			// Missing titles leave an empty list, never null, so callers can iterate without a
			// check.
			if (gameConstant.QuestGeneratedTitles != null) {
				GeneratedQuestsTitles.AddRange(gameConstant.QuestGeneratedTitles);
			}

		}


		#region public properties

		public GameConstantVersion_Proto	Version { get; private set; }

		public int HourBoostCost 							{ get; private set; }

		public int CountOfNaturalResourceForOpenOnLevelUp	{ get; private set; }

		public int DayBoostCost 							{ get; private set; }

		public int DailyChestGenerationTime					{ get; private set; }
		public int GarbageGenerationTime					{ get; private set; }


		public int TimeToRestoreAcceptingAltarHelpAttempt	{ get; private set; }

		public int CommunityMaxSize							{ get; private set; }
		public int CommunitySearchCount						{ get; private set; }
		public List<Requirement>	CommunityCreateToll		{ get; private set; }

		public List<string> GeneratedQuestsTitles			{ get; private set; }

		#endregion



		/// <summary>
		/// Returns 0 when 10 or less remains or a tutorial stage is active, 1 up to 60, else 0.9
		/// times the square root of whole 60-unit blocks, ceiled; e.g. 3600 gives sqrt(60)×0.9 ≈
		/// 6.97, so 7, and 90 gives 1×0.9, so 1. Negative input falls into the first case.
		/// </summary>
		public int CalculateBoostCost (int timeLeft) {

			var boostCost = 0f;

			if (timeLeft <= 10 || MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow) {
				boostCost = 0;
			} else if (timeLeft <= 60) {
				boostCost = 1;
			} else {
				boostCost = Mathf.Sqrt (Mathf.Floor (timeLeft / 60.0f)) * 0.9f;
			}

			return Mathf.CeilToInt (boostCost);

		}
			

	}

}
