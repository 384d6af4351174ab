/*
 * Makes working copies of the active player's state, for code to use instead of the loaded
 * sections in DynamicData. The Deploy coroutine clones selected sections from the DynamicData held
 * by Toolbox and spreads the work over several frames. AfterDeployingActions then uses the cloned
 * PlayerData for a Kongregate login check, so it must run after Deploy has finished.
 */
using System.Collections;
using System.Collections.Generic;

namespace Assets.Entities
{
	public class PlayerObserverData
	{
		public FriendableItem CurrentlyVisitingFriend;
		public FriendableItem PreviousVisitedFriend;

		public ResourceStorageItems ResourceStorageItems { get; private set; }
		public ResourceItems ResourceItems { get; private set; }
		public CraftItems CraftItems { get; private set; }
		public TeaChipItems TeaChipItems { get; private set; }

		public DecorationItems DecorationItems { get; private set; }

		public LightTemplePuzzlePieceItems LightTemplePuzzlePieceItems { get; private set; }
		public TarsiChestItems TarsiChestItems { get; private set; }

		public MailboxItem MailboxItem { get; private set; }
		public QuestItems QuestItems { get; private set; }
		public List<string> PlayerIdsThatLikedMe { get; private set; }
		public CustomizeManagerItem CustomizeManagerItem { get; private set; }
		public BuyCurrencyOffers BuyCurrencyOffers { get; private set; }
		public AchievementItems AchievementItems { get; private set; }
		public PlayerData PlayerData { get; private set; }

		/// <summary>
		/// Must run after DynamicData.Deploy, since it reads those sections with no null check. Two
		/// clones also recompute their own data right after copying: tarsi chests compute item
		/// data, and player data computes its timers.
		/// </summary>
		public IEnumerator Deploy()
		{
			var dd = MonoSingleton<Toolbox>.Instance.DynamicData;

			ResourceItems = dd.ResourceItems.Clone();
			CraftItems = dd.CraftItems.Clone();
			TeaChipItems = dd.TeaChipItems.Clone();
			DecorationItems = dd.DecorationItems.Clone();
			LightTemplePuzzlePieceItems = dd.LightTemplePuzzlePieceItems.Clone();

			TarsiChestItems = dd.TarsiChestItems.Clone();
			TarsiChestItems.CalculateItemsData();
			yield return null;

			MailboxItem = dd.MailboxItem.Clone();
			CustomizeManagerItem = dd.CustomizeManagerItem.Clone();
			yield return null;

			PlayerData = dd.PlayerData.Clone();
			PlayerData.CalculateTimers();

			yield return null;

			ResourceStorageItems = dd.ResourceStorageItems.Clone();
			AchievementItems = dd.AchievementItems.Clone();

			yield return null;

			QuestItems = dd.QuestItems.Clone(true);
			// A new list copy, so edits to it do not reach the loaded list. DynamicData.Deploy
			// never leaves that list null, which the List constructor requires.
			PlayerIdsThatLikedMe = new List<string>(dd.PlayersThatLikedMe);
			BuyCurrencyOffers = dd.BuyCurrencyOffers.Clone();
		}

		public void AfterDeployingActions()
		{
			var kongregateManager = MonoSingleton<Toolbox>.Instance.AllSocialNetworksManager.KongregateManager;

			// Needs PlayerData from Deploy. Authorises with the Kongregate id only when the player
			// is logged in there and the first-time flag is still false.
			if (!PlayerData.Flags.FirstTimeAuthorisedInKongregate && kongregateManager.IsLoggedIn())
				MonoSingleton<Toolbox>.Instance.UserDataManager.AuthoriseInSocial(kongregateManager.Id, true);
		}
	}
}
