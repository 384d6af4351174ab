/*
 * Fills a recycling scroll list with the users of one relationship list (friends, favourites or
 * blocked), serving as that list's data source. SetRelationshipType picks the list, loads the
 * matching cell prefab and pulls the current users from the SDK wrapper. The scroll rect then
 * calls GetItemCount and GetListItem to build the rows. While enabled, the view reloads when
 * relationships become available or when its own list changes. Pressing a row opens that user's
 * profile, or for blocked users an action menu that offers unblock.
 */
using ELVONO.Events;
using ELVONO.ELVONOEnum;
using ELVONO.Models;
using ELVONO.UI.Components;
using ELVONO.UI.Components.Extentions;
using ELVONO.UI.Config;
using ELVONO.UI.Core;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ELVONO.UI.Components
{
	public class UIRelationshipView : UIComponent, ICustomScrollRectDataSource
	{
		[SerializeField]
		protected UnityEngine.UI.Image backgroundImage;


		[SerializeField]
		private CustomScrollRect scrollRect;

        private ELVONORelationshipListType relationshipType;
        private ELVONORelationshipList relationshipList;
		private UIRelationshipCell relationshipCell;
		private static Action<UIActionMenuItemModel> bog;

		void Initialize() {
			scrollRect.Initialize (this);
			LoadResources ();
		}

		public void OnEnable() {
			ELVONOEvents.OnRelationshipsAvailable += OnRelationshipsAvailable;
			ELVONOEvents.OnRelationshipsChanged += OnRelationshipsChanged;
		}

		public void OnDisable() {
			ELVONOEvents.OnRelationshipsAvailable -= OnRelationshipsAvailable;
			ELVONOEvents.OnRelationshipsChanged -= OnRelationshipsChanged;
		}

		/// <summary>
		/// The type must be set before Initialize, since LoadResources picks the cell prefab from
		/// it; a type not in the switch leaves relationshipCell null.
		/// </summary>
		public void SetRelationshipType(ELVONORelationshipListType relationshipType) {
			this.relationshipType = relationshipType;
			Initialize ();
			LoadUI ();
		}

		void LoadResources() {
			switch(relationshipType) {
				case ELVONORelationshipListType.RelationshipListTypeFriends :
					relationshipCell = Utils.LoadPrefabs<UIRelationshipCell> ("Widgets/RelationshipCells/FriendUserCell");
					break;
				case ELVONORelationshipListType.RelationshipListTypeFavFriends :
					relationshipCell = Utils.LoadPrefabs<UIRelationshipCell> ("Widgets/RelationshipCells/FavoriteFriendUserCell");
					break;
				case ELVONORelationshipListType.RelationshipListTypeBlocked:
					relationshipCell = Utils.LoadPrefabs<UIRelationshipCell>("Widgets/RelationshipCells/BlockedUserCell");
					break;
			}

		}

		void LoadUI() {
            relationshipList = FIZZSDKWrapper.GetRelationshipList (relationshipType);
			scrollRect.RefreshContent ();
			scrollRect.GoToFirstScrollItem ();
		}

		void OnCellPressed(string userId) {
			if(relationshipType == ELVONORelationshipListType.RelationshipListTypeBlocked) {
				HandleBlockedUserClick(userId);
			} else {
				if (FIZZUISDK.Instance.ProfileView != null) {
					FIZZUISDK.Instance.ProfileView.ShowProfile(userId);
				}
			}
		}

		protected void OnRelationshipsAvailable() {
			LoadUI ();
		}

		/// <summary>
		/// Each matching change reloads the whole list, so several matching entries in one change
		/// set reload it several times.
		/// </summary>
		protected virtual void OnRelationshipsChanged(List<ELVONORelationshipListChange> changeSet) {
			foreach(ELVONORelationshipListChange change in changeSet) {
				if(change.ListId == relationshipType) {
					LoadUI ();
				}
			}
		}

		void HandleBlockedUserClick(string userId) {
			List<UIActionMenuItemModel> items = new List<UIActionMenuItemModel> ();
			items.Add(new UIActionMenuItemModel() { id = userId, text = Registry.localization.GetText("Contact_Unblock") });
			if (FIZZUISDK.Instance.ActionMenu != null) {
				FIZZUISDK.Instance.ActionMenu.Show (string.Empty, items, (UIActionMenuItemModel obj) => {
					// The id carried by the menu item is the blocked user's id set above.
					string id = obj.id as string; 
					FIZZSDKWrapper.UnBlockUserRequest(id, null); 
				});
			}
		}

        /// <summary>
        /// A null obj means the scroll rect has no row to reuse, so a new cell is cloned from the
        /// prefab; otherwise the given row is refilled for this index.
        /// </summary>
        public GameObject GetListItem(int index, int itemType, GameObject obj)
        {
            if (obj == null)
            {
                obj = GameObject.Instantiate(relationshipCell.gameObject);
            }
            UIRelationshipCell cell = obj.GetComponent<UIRelationshipCell>();
            cell.rowNumber = index;

            string userId = relationshipList.Users[index];

            cell.setProfileId(userId);

            // Assigning rather than adding keeps a reused cell from collecting extra handlers.
            cell.OnCellPressed = OnCellPressed;
            return obj;
        }

        public int GetItemCount()
        {
            if (relationshipList == null)
            {
                // There are no rows until the list has been fetched.
                return 0;
            }
            return relationshipList.Users.Count;
        }

        public int GetItemType(int index)
        {
            return 0;
        }
    }
}
