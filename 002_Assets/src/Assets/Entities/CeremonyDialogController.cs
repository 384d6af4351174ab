/*
 * Shows a ceremony's tables one at a time and turns the dialog's button clicks into ceremony item
 * commands: open, serve, change guests, collect, boost, ask for help, thank and give help.
 * CreateDialog reuses an already open instance, retargeting it to the given ceremony and table, or
 * builds a new one. The dialog follows the ceremony item's Update, block and close events, and
 * each Update refills the view for the current table index, closing the dialog in friend mode when
 * no slot needs help. Guest portraits are rendered by character controllers made on the view's
 * request and destroyed in ClearDialog.
 */
using System;
using System.Collections.Generic;
using Assets.Arch.Mvc;
using Assets.NGUIUtils;
using UnityEngine;

namespace Assets.Entities
{
		public class CeremonyDialogController : DialogController
		{
				/// <summary>
				/// Portrait controllers rendered into textures, kept so ClearDialog can destroy
				/// them.
				/// </summary>
				private List<CharacterBaseController> _characterControllers;
		
				/// <summary>
				/// One settings object reused by every Fill call from Update.
				/// </summary>
				private DialogView.Settings _dialogSettings = new DialogView.Settings(true, true);

				private CeremonyDialogView _view
				{
						get { return _uniView as CeremonyDialogView; }
				}

				private int _currentTableIndex;
				
				/// <summary>
				/// The setter wraps the index: with MaxTablesCount of 3, setting 3 stores 0, and
				/// setting -1 gives -1 % 3 = -1, then +3 = 2, so the arrow buttons cycle through
				/// tables; MaxTablesCount must be nonzero or the modulo throws.
				/// </summary>
				private int CurrentTableIndex 
				{ 
					get
					{
						return _currentTableIndex; 
					}

					set
					{
						_currentTableIndex = value % CeremonyType.MaxTablesCount;
						if (_currentTableIndex < 0)
						{
							_currentTableIndex += CeremonyType.MaxTablesCount;
						}
					}
				}

				/// <summary>
				/// Maps the index to the ceremony type's table type, then finds the ceremony's
				/// table of that type; returns null when the ceremony does not own that table yet,
				/// a case the open-table handler checks for.
				/// </summary>
				public CeremonyTableItem CurrentTable
				{
					get
					{
						int tableIndex = Mathf.Clamp(CurrentTableIndex, 0, CeremonyType.MaxTablesCount - 1);
						CeremonyItem ceremony = (Item as CeremonyDialogItem).CeremonyItem;
						int tableType = ceremony.CeremonyType.CeremonyTableTypes[tableIndex].Id;
						return ceremony.Tables.Find(t => t.CeremonyTableType.Id == tableType);
					}
				}

				/// <summary>
				/// Private so instances are only made through CreateDialog.
				/// </summary>
				private CeremonyDialogController (CeremonyItem item, Controller parent, int tableIndexToShow = 0) : 
					base(new CeremonyDialogItem(item), parent)
				{	
						Prefab = Resources.Load<GameObject>("CeremonyDialogView");
						CurrentTableIndex = tableIndexToShow;
				}

				public static CeremonyDialogController CreateDialog(CeremonyItem item, Controller parent, int tableIndexToShow = 0)
				{
					CeremonyDialogController ceremonyDialog = null;

					// Only one ceremony dialog stays open: a dialog for another ceremony gets a
					// new item wrapper, and either way the requested table becomes current.
					if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(CeremonyDialogController)))
					{
						ceremonyDialog = MonoSingleton<Toolbox>.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(CeremonyDialogController)) as CeremonyDialogController;
						if ((ceremonyDialog.Item as CeremonyDialogItem).CeremonyItem != item)
						{
							ceremonyDialog.Item = new CeremonyDialogItem(item);
						}
						ceremonyDialog.CurrentTableIndex = tableIndexToShow;
					}
					else 
					{
						ceremonyDialog = new CeremonyDialogController(item, parent, tableIndexToShow);
					}

					return ceremonyDialog;
				}

				public override bool Instantiate ()
				{
						bool result = base.Instantiate ();
						if (result)
						{
								_view.InfoView.SetActive (false);
								// The PlayerView portrait request is wired before the first Update
								// so portraits asked for during the first fill get rendered;
								// UnLinkEvents removes it.
								_view.PlayerView.SetCharacterToTexture += HandleSetCharacterToTexture;
								// Update runs before LinkEvents, so the first fill happens without
								// item events attached.
								Update ();
								LinkEvents ();
						}
		
						return result;
				}

				public override void LinkEvents ()
				{
						base.LinkEvents ();

						CeremonyItem ceremonyItem = (Item as CeremonyDialogItem).CeremonyItem;
						ceremonyItem.BlockDialogController += Block;
						ceremonyItem.Update += Update;
						ceremonyItem.CloseMainDialog += Close;
		
						_view.OnCloseRequested += Close;
						_view.OnRightButtonClicked += HandleOnRightButtonClicked;
						_view.OnLeftButtonClicked += HandleOnLeftButtonClicked;
						_view.PlayerView.OnOpenBuyTableButtonClicked += HandleOnOpenBuyTableButtonClicked;
						_view.PlayerView.OnServeTableButtonClicked += HandleOnServeTableButtonClicked;

						_view.PlayerView.OnOrderWindowChangeGuestsConfirmed += HandleOnOrderWindowCloseButtonClicked;
						_view.PlayerView.OnCollectRewardButtonClicked += HandleOnCollectRewardButtonClicked;
						_view.PlayerView.OnBoostConsumptionButtonClicked += HandleOnBoostConsumptionButtonClicked;
						_view.PlayerView.OnHelpButtonClicked += HandleOnHelpButtonClicked;
						_view.PlayerView.OnThankButtonClicked += HandleOnThankButtonClicked;

						_view.FriendView.OnCloseButtonClicked += Close;
						_view.FriendView.OnGiveButtonClicked += HandleOnGiveFriendButtonClicked;
						_view.FriendView.SetCharacterToTexture += HandleSetCharacterToTexture;
				}

				public override void UnLinkEvents ()
				{
						base.UnLinkEvents ();

						CeremonyItem ceremonyItem = (Item as CeremonyDialogItem).CeremonyItem;
						ceremonyItem.BlockDialogController -= Block;
						ceremonyItem.Update -= Update;
						ceremonyItem.CloseMainDialog -= Close;
		
						_view.OnCloseRequested -= Close;
						_view.OnRightButtonClicked -= HandleOnRightButtonClicked;
						_view.OnLeftButtonClicked -= HandleOnLeftButtonClicked;
						_view.PlayerView.OnOpenBuyTableButtonClicked -= HandleOnOpenBuyTableButtonClicked; 
						_view.PlayerView.OnServeTableButtonClicked -= HandleOnServeTableButtonClicked;

						_view.PlayerView.OnOrderWindowChangeGuestsConfirmed -= HandleOnOrderWindowCloseButtonClicked;
						_view.PlayerView.OnCollectRewardButtonClicked -= HandleOnCollectRewardButtonClicked;
						_view.PlayerView.OnBoostConsumptionButtonClicked -= HandleOnBoostConsumptionButtonClicked;
						_view.PlayerView.OnHelpButtonClicked -= HandleOnHelpButtonClicked;
						_view.PlayerView.OnThankButtonClicked -= HandleOnThankButtonClicked;
						_view.PlayerView.SetCharacterToTexture -= HandleSetCharacterToTexture;

						_view.FriendView.OnCloseButtonClicked -= Close;
						_view.FriendView.OnGiveButtonClicked -= HandleOnGiveFriendButtonClicked;
						_view.FriendView.SetCharacterToTexture -= HandleSetCharacterToTexture;
				}

				protected override void ShowInfo ()
				{
						base.ShowInfo ();
						// Shows the info panel that Instantiate hid.
						HandleInfoButtonClicked ();
				}

				public override void Fill (DialogView.Settings settings)
				{
						base.Fill (settings);

						CeremonyItem ceremonyItem = (Item as CeremonyDialogItem).CeremonyItem;
						_view.TitleView.Title.SetKey(ceremonyItem.CeremonyType.Name);

						FillDialog();
				}

				private void FillDialog()
				{
						CeremonyItem ceremonyItem = (Item as CeremonyDialogItem).CeremonyItem;

						List<CeremonyTableType> tables = ceremonyItem.CeremonyType.CeremonyTableTypes;

						int index = CurrentTableIndex;
						// Clamping only guards, since the setter already keeps the index in range.
						index = Mathf.Clamp(index, 0, CeremonyType.MaxTablesCount - 1);

						if (ceremonyItem.Tables != null)
						{
								CeremonyTableType tableTypeOfIndex = ceremonyItem.CeremonyType.CeremonyTableTypes[index];
								CeremonyTableItem ordinalItem = ceremonyItem.Tables.Find(itemToFind => itemToFind.CeremonyTableType.Id == tableTypeOfIndex.Id);

								// Both branches pass a table type with the same Id: the owned
								// table's type when it exists, otherwise the ceremony type's own
								// entry; nothing is drawn when Tables is null.
								if (ordinalItem == null)
								{
										_view.SetView(tableTypeOfIndex);
								}
								else
								{
										_view.SetView(ordinalItem.CeremonyTableType);
								}
						}
				}

				public override void Update ()
				{
						base.Update();

						CeremonyItem ceremonyItem = (Item as CeremonyDialogItem).CeremonyItem;
						bool friendMode = MonoSingleton<Toolbox>.Instance.isFriendModeActive;
						// In friend mode the dialog closes and skips the refill as soon as
						// GetFirstSlotToHelp returns null, for instance after the last requested
						// slot was helped.
						if (friendMode)
						{
								CeremonyTableTollSlot slotToHelp = ceremonyItem.GetFirstSlotToHelp();
								if (slotToHelp == null)
								{
										Close();
										return;
								}
						}

						Fill(_dialogSettings);
						// The view mirrors the item's blocked flag on every refill.
						Block (ceremonyItem.IsBlocked);
				}

				protected override void ClearDialog ()
				{
						base.ClearDialog();

						// Destroys portrait controllers after base clearing and empties the list
						// so the same controllers are not destroyed again.
						if (_characterControllers != null)
						{
								foreach (CharacterBaseController character in _characterControllers)
								{
										character.Destroy();
								}

								_characterControllers.Clear();
						}
				}
		
				private void Block(bool willBeBlocked)
				{
		  		if (_view != null)
		  		{
		  				_view.Block(willBeBlocked);
		  		}
				}

				private void HandleInfoButtonClicked ()
				{
						_view.InfoView.SetActive (true);
				}

				private void HandleOnOpenBuyTableButtonClicked ()
				{
						MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound ("Click");

						CeremonyItem ceremonyItem = (Item as CeremonyDialogItem).CeremonyItem;
						// A table the ceremony does not own yet is opened by the table type at the
						// current index; an owned one by its own type Id.
						if (CurrentTable == null)
						{
								// просит открыть стол впервые
								ceremonyItem.CeremonyOpenTable(ceremonyItem.CeremonyType.CeremonyTableTypes[CurrentTableIndex].Id);
						}
						else
						{
								ceremonyItem.CeremonyOpenTable(CurrentTable.CeremonyTableType.Id);
						}
				}

				private void HandleOnServeTableButtonClicked ()
				{
						MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound ("Click");
						CeremonyItem ceremonyItem = (Item as CeremonyDialogItem).CeremonyItem;

						List<Requirement> missingResources = CurrentTable.GetMissingResources();

						// The action reads CurrentTable when it runs, so the table current at that
						// moment is served.
						Action okAction = () => ceremonyItem.CeremonyServeTable (CurrentTable.CeremonyTableType.Id);

						// With missing resources the serve action is handed to the
						// not-enough-resources dialog instead of running now.
						if (missingResources != null)
						{
								MonoSingleton<Toolbox>.Instance.RequirementsManager.ShowDialogNotEnoughResources (missingResources, okAction);
						}
						else
						{
								okAction();
						}
				}

				private void HandleOnOrderWindowCloseButtonClicked()
				{
						MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
						CeremonyItem ceremonyItem = (Item as CeremonyDialogItem).CeremonyItem;
						ceremonyItem.CeremonyChangeGuestsOnTable(CurrentTable.CeremonyTableType.Id);
				}

				private void HandleOnCollectRewardButtonClicked()
				{
						MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
						CeremonyItem ceremonyItem = (Item as CeremonyDialogItem).CeremonyItem;
						ceremonyItem.CeremonyCollectRewardFromTable(CurrentTable.CeremonyTableType.Id);
				}

				private void HandleOnBoostConsumptionButtonClicked()
				{
						MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
						CeremonyItem ceremonyItem = (Item as CeremonyDialogItem).CeremonyItem;
						ceremonyItem.CeremonyAccelerateConsumption(CurrentTable);
				}

				private void HandleOnHelpButtonClicked(CeremonyTableTollSlot slot)
				{
						MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
						CeremonyItem ceremonyItem = (Item as CeremonyDialogItem).CeremonyItem;
						ceremonyItem.CeremonyCallHelpForSlot(slot);
				}

				private void HandleOnThankButtonClicked(CeremonyTableTollSlot slot)
				{
						MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
						CeremonyItem ceremonyItem = (Item as CeremonyDialogItem).CeremonyItem;
						// A slot whose thank letter was already sent is ignored, so repeated taps
						// send one letter.
						if (!slot.ThankLetterSended)
						{
								ceremonyItem.CeremonySendThankLetterForHelp(slot);
						}
				}

				private void HandleOnGiveFriendButtonClicked(CeremonyTableTollSlot slotToHelp)
				{
						MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
						CeremonyItem ceremonyItem = (Item as CeremonyDialogItem).CeremonyItem;
						RequirementsManager reqManager = MonoSingleton<Toolbox>.Instance.RequirementsManager;
						// Without the slot's toll the missing resources go to the
						// not-enough-resources dialog with the help call as its callback;
						// otherwise help is given at once.
						bool enoughResourcesToHelpSlot = reqManager.Has (slotToHelp.Toll);
						
						if (!enoughResourcesToHelpSlot)
						{
								List<Requirement> missingResources = reqManager.GetMissingResources(slotToHelp.Toll);
								reqManager.ShowDialogNotEnoughResources(missingResources, delegate {
										ceremonyItem.CeremonyProvideHelp (slotToHelp);
								});
						}
						else
						{
								ceremonyItem.CeremonyProvideHelp(slotToHelp);
						}
				}

				private void HandleSetCharacterToTexture (UITexture texture, CharacterItem character)
				{
						// Builds a dialog character controller for the guest, plays its happy
						// emotion and shows its render texture; the controller is tracked for
						// ClearDialog.
						var controller = character.CreateDialogController(this, false, CharacterRenderToTexture.PivotType.Legs, false);
						controller.Instantiate ();
						controller.PlayAnimation (CharacterType.AnimationEmotions [Assets.Common.CharacterEmotion.Happy]);
						texture.mainTexture = controller.AsTexture();

						if (_characterControllers == null)
						{
								_characterControllers = new List<CharacterBaseController>();
						}

						_characterControllers.Add(controller);
				}

				private void HandleOnRightButtonClicked()
				{
					MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound ("Click");
					// The setter wraps past the last table to 0, then Update refills the view.
					CurrentTableIndex++;
					Update();
				}

				private void HandleOnLeftButtonClicked()
				{
					MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound ("Click");
					CurrentTableIndex--;
					Update();
				}
		}
}
