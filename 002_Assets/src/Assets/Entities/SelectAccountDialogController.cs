/*
 * Shows a dialog that lets the user pick one of two linked accounts, each shown in its own panel.
 * CreateDialog reuses an already open instance by swapping in the new item, or else builds one
 * from the prefab. Once Instantiate succeeds, LinkEvents fetches the view and wires both select
 * buttons, and then Fill loads each panel's account data. Clicking either button disables both and
 * sends the chosen account id first, with the other id second.
 */
using Assets.NGUIUtils;
using UnityEngine;

namespace Assets.Entities
{
	public class SelectAccountDialogController : DialogController
	{
		SelectAccountDialogView _view;

		SelectAccountDialogController( SelectAccountDialogItem item )
			: base( item, Toolbox.Instance.UserInterfacesManagerController )
		{
			Prefab = Resources.Load< GameObject >( "SelectAccountDialog" );
		}

		public static SelectAccountDialogController CreateDialog( SelectAccountDialogItem item )
		{
			SelectAccountDialogController controller = null;
			// An open dialog of this type is reused rather than stacked, so only its Item is
			// replaced here.
			if ( Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog( typeof( SelectAccountDialogController ) ) )
			{
				controller = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog( typeof( SelectAccountDialogController ) ) as
					SelectAccountDialogController;
				controller.Item = item;
			}
			else
				controller = new SelectAccountDialogController( item );

			return controller;
		}

		public override bool Instantiate()
		{
			var instantiated = base.Instantiate();
			if ( instantiated )
			{
				// LinkEvents must run before Fill, because it is what assigns _view, which Fill
				// reads.
				LinkEvents();
				Fill();
			}

			return instantiated;
		}

		public override void LinkEvents()
		{
			base.LinkEvents();

			var item = Item as SelectAccountDialogItem;
			_view = GameObject.GetComponent< SelectAccountDialogView >();
			// The left button sends (left, right) and the right button sends (right, left), so the
			// first argument is always the chosen account.
			_view.FirstAccount.SelectButton.onClick.Add( new EventDelegate( () =>
			{
				// Both buttons are disabled before the request goes out, so a second click cannot
				// send another choice.
				Block( true );
				Toolbox.Instance.UserDataManager.SelectOneOfLinkedAccounts( item.LeftAccountId, item.RightAccountId );
			} ) );

			_view.SecondAccount.SelectButton.onClick.Add( new EventDelegate( () =>
			{
				Block( true );
				Toolbox.Instance.UserDataManager.SelectOneOfLinkedAccounts( item.RightAccountId, item.LeftAccountId );
			} ) );
		}

		void Fill()
		{
			var item = Item as SelectAccountDialogItem;
			_view.FirstAccount.Fill( item.LeftAccountData );
			_view.SecondAccount.Fill( item.RightAccountData );
		}

		public override void UnLinkEvents()
		{
			base.UnLinkEvents();

			// Clear removes every handler on these buttons, not only the ones added in LinkEvents.
			_view.FirstAccount.SelectButton.onClick.Clear();
			_view.SecondAccount.SelectButton.onClick.Clear();
		}

		protected override void ClearDialog()
		{
			base.ClearDialog();

			// The panels' update timers are stopped when the dialog is cleared.
			_view.FirstAccount.StopUpdateTimer();
			_view.SecondAccount.StopUpdateTimer();
		}

		void Block( bool willBeBlocked )
		{
			var willBeEnabled = !willBeBlocked;
			_view.FirstAccount.SelectButton.EnableButton( willBeEnabled );
			_view.SecondAccount.SelectButton.EnableButton( willBeEnabled );
		}
	}

	/// <summary>
	/// Carries the ids and display data of the two accounts the user chooses between.
	/// </summary>
	public class SelectAccountDialogItem : DialogItem
	{
		public UserId_Proto LeftAccountId;
		public UserLinkedAccountData_Proto LeftAccountData;
		public UserId_Proto RightAccountId;
		public UserLinkedAccountData_Proto RightAccountData;

		public SelectAccountDialogItem( UserId_Proto leftAccountId, UserLinkedAccountData_Proto leftAccountData,
			UserId_Proto rightAccountId, UserLinkedAccountData_Proto rightAccountData )
			: base( true, Background.GeneralBlack )
		{
			LeftAccountId = leftAccountId;
			LeftAccountData = leftAccountData;
			RightAccountId = rightAccountId;
			RightAccountData = rightAccountData;
		}
	}
}
