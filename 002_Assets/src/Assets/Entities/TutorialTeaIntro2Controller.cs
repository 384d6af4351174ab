/*
 * Runs a tutorial screen alongside a talk dialog, showing a different set of objects for each
 * phrase. Fill looks up the view and creates and instantiates a TalkController from the item's
 * phrases. It then raises this UI above other dialogs and shows the first stage. LinkEvents
 * subscribes RefillParts to the talk controller's Switched event. Each switch hides every child
 * and shows the stage that matches the current phrase, and the dialog closes once no phrases are
 * left.
 */
using System;

using Assets.NGUIUtils;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
namespace Assets.Entities
{
	public class TutorialTeaIntro2Controller : DialogController
	{
		TutorialTeaIntro2View _view;

		TalkController _talkController;

		TutorialTeaIntro2Controller( TeaIntro2Item teaIntro2Item )
			: base( teaIntro2Item, Toolbox.Instance.UserInterfacesManagerController )
		{
			// The constructor turns off the background on the item it is given, whatever the
			// item's constructor set.
			Prefab = Resources.Load< GameObject >( "TutorialTeaIntro_2" );
			( Item as DialogItem ).NeedBackground = false;
		}

		public static TutorialTeaIntro2Controller CreateDialog( TeaIntro2Item talkDialogItem )
		{
			TutorialTeaIntro2Controller controller = null;
			if ( Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog( typeof( TutorialTeaIntro2Controller ) ) )
			{
				controller = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog( typeof( TutorialTeaIntro2Controller ) ) as
					TutorialTeaIntro2Controller;
				controller.Item = talkDialogItem;
			}
			else
				controller = new TutorialTeaIntro2Controller( talkDialogItem );

			return controller;
		}

		public override bool Instantiate()
		{
			var instantiated = base.Instantiate();
			if ( instantiated )
			{
				Fill();
				// Fill must come first, because it creates _talkController, which LinkEvents
				// subscribes to.
				LinkEvents();
			}

			return instantiated;
		}

		public override void LinkEvents()
		{
			base.LinkEvents();

			_talkController.Switched += RefillParts;
		}

		void Fill()
		{
			_view = GameObject.GetComponent< TutorialTeaIntro2View >();

			var talkDialogItem = new TalkDialogItem( ( Item as TeaIntro2Item ).Phrases );
			_talkController = TalkController.CreateDialog( talkDialogItem );
			_talkController.Instantiate();
			Toolbox.Instance.UserInterfacesManager.PlaceUIAboveDialogs( this );

			// Passing the full count for both arguments gives index 0, the first stage; with an
			// empty phrase list, (0, 0) closes the dialog at once.
			RefillParts( talkDialogItem.Phrases.Count, talkDialogItem.Phrases.Count );
		}

		void RefillParts( int dialogsLeft, int allDialogsCount )
		{
			if ( dialogsLeft > 0 )
			{
				for ( var i = 0; i < _view.AllObjectsToShow.Count; i++ )
					_view.AllObjectsToShow[ i ].SetActive( false );

				// Example: with 3 phrases and 2 left, the index is 1, so stage 1 is shown. An
				// index past the last stage leaves every object hidden.
				var currentPhraseIndex = allDialogsCount - dialogsLeft;
				if ( currentPhraseIndex >= 0 && currentPhraseIndex < _view.ObjectsToShowOnStages.Count )
				{
					var objects = _view.ObjectsToShowOnStages[ currentPhraseIndex ].List;
					for ( var i = 0; i < objects.Count; i++ )
						objects[ i ].SetActive( true );
				}
			}
			else
				( Item as DialogItem ).Close();
		}

		public override void UnLinkEvents()
		{
			// The handler is detached before the base cleanup, while _talkController is still
			// reachable.
			_talkController.Switched -= RefillParts;

			base.UnLinkEvents();
		}

		protected override void ClearDialog()
		{
			RestoreSorting();
			base.ClearDialog();
		}
	}

	public class TeaIntro2Item : DialogItem
	{
		public List< TalkItem > Phrases;

		public TeaIntro2Item( List< TalkItem > phrases )
			: base( true, DialogItem.Background.GeneralBlack )
		{
			Phrases = phrases;
		}

		public TeaIntro2Item( params TalkItem[] phrases )
			: this( phrases.ToList() ) { }
	}
}
