/*
 * Drives the first-run intro where the player picks a nickname. Instantiate spawns the GameIntro
 * prefab under the UI root, wires view events and starts the envelope animation. When the mail
 * scroll stops past a marker, the content is tweened into place and the on-screen keyboard opens.
 * Edits are trimmed and mirrored to a side label. Confirming stores the nickname in
 * PlayerPrefsData and plays a flight animation given the callback from SetCallback. Destroy
 * releases events, the render texture and the intro atlas.
 */
using System;
using Assets.Arch.Mvc;
using Assets.Entities;
using DG.Tweening;
using UnityEngine;


namespace Assets.Entities {

	public class GameIntroController : Controller {

		#region Fields

		private GameIntroView	_view;

		private TouchScreenKeyboard _keyboard;

		private Action _introFinishedCallback;
		/// <summary>
		/// Stays false until FocusOnInput opens the keyboard; until then OnChangeName never reveals
		/// the confirm button.
		/// </summary>
		private bool _userReadyToInputSomething;

		private TextCloudLoaderRenderToTexture _fakeLoaderCloudController;

		#endregion


		public GameIntroController ()
			: base(null, null) {

			Prefab						= Resources.Load<GameObject>("GameIntro");
			IsFinished					= false;
			_userReadyToInputSomething	= false;

		}


		#region Properties

		public bool IsFinished	{ get; private set; }

		#endregion



		#region Public methods

		/// <summary>
		/// Order matters: the view is created first because LinkEvents and Play both use _view.
		/// </summary>
		public override bool Instantiate() {

			var instantiated = base.Instantiate();

			if (instantiated) {

				InstantiateController();
				LinkEvents();
				Play();

			}

			return instantiated;
		}

		public override void InstantiateController() {
			base.InstantiateController();

			GameObject = NGUITools.AddChild(MonoSingleton<Toolbox>.Instance.UIRoot.gameObject, Prefab);
		
			_view = GameObject.GetComponent<GameIntroView>();

			_fakeLoaderCloudController = new TextCloudLoaderRenderToTexture();

			// The view shows the render texture owned by this loader; Destroy detaches it before
			// destroying the loader.
			_view.FakeLoaderCloudTexture.mainTexture = _fakeLoaderCloudController.RenderTexture;

			string defaultName = Localization.Get("Intro_default_name");
			_view.MainInputNameInput.value = defaultName;
			_view.SideInputNameLabel.text = defaultName;
		}

		public override void LinkEvents() {
			base.LinkEvents();

			if (_view != null) {
				_view.NewMailInteractiveButton.onClick.Add(new EventDelegate(delegate {

					MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
					
					_view.FillAllMailesAnimation();

				}));

				_view.MainInputNameInput.onChange.Add(new EventDelegate(OnChangeName));
				_view.ConfirmNameChangingButton.onClick.Add(new EventDelegate(ConfirmNameChanging));

				// Submitting hides the ticket input, restores the localized default name if the
				// field was left empty, and closes the touch keyboard when one is open.
				_view.MainInputNameInput.onSubmit.Add(new EventDelegate(delegate {
					_view.ShowTickenNameInput(false);
					                                                        
					var name = _view.MainInputNameInput.value;
					if (String.IsNullOrEmpty(name)) {
						name = Localization.Get("Intro_default_name");
						_view.MainInputNameInput.value = name;
						_view.SideInputNameLabel.text = name;
					}
					if (_keyboard != null)
						_keyboard.active = false;
				}));
				
				_view.MailContentScroll.onStoppedMoving += FocusOnInput;
			}
		}

		/// <summary>
		/// Wraps the caller's action so IsFinished turns true first; a null action is allowed. If
		/// this is never called, _introFinishedCallback stays null and nothing here sets
		/// IsFinished.
		/// </summary>
		public void SetCallback(Action introFinishedCallback) {
			_introFinishedCallback = delegate {
				IsFinished = true;
				if (introFinishedCallback != null) {
					introFinishedCallback.Invoke();
				}
			};
		}

		private void ConfirmNameChanging() {
			MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
			if (_view != null) {
				_view.ConfirmNameChangingButton.gameObject.SetActive(false);

				var name = _view.MainInputNameInput.value;
				if (String.IsNullOrEmpty(name)) {
					name = Localization.Get("Intro_default_name");
					_view.MainInputNameInput.value = name;
				}

				PlayerPrefsData.PlayerNickname = name;
				_view.SideInputNameLabel.text = name;

				_view.FillFlyingToLoaderAnimation(_introFinishedCallback);
			}
		}

		private void FocusOnInput()
		{
			if (_view != null) {
				// Dividing world Y by the UI root scale gives UI units. diff ≤ 0 means the border
				// has reached or passed the pivot; e.g. border -300 and pivot -400 give diff -100,
				// so scrolling is locked and the child moves to 300 over 300/400 = 0.75 seconds.
				var savedObjectPosY = _view.ScrollMainMailBorderObject.transform.position.y/
				                      MonoSingleton<Toolbox>.Instance.UIRoot.transform.localScale.y;
				var needStopObjectPosY = _view.PivotForCheckTicketScrollObject.transform.position.y/
				                         MonoSingleton<Toolbox>.Instance.UIRoot.transform.localScale.y;

				var diff = needStopObjectPosY - savedObjectPosY;

				if (diff <= 0) {
					_view.MailContentScroll.enabled = false;
					TweenCallback setNameSelected = delegate {
						_keyboard = TouchScreenKeyboard.Open(_view.MainInputNameInput.value);
						_view.MainInputNameInput.value = string.Empty;
						_view.MainInputNameInput.isSelected = true;
						_userReadyToInputSomething = true;
					};
					var oneStepTime = 1f*(Mathf.Abs(savedObjectPosY)/
						Mathf.Abs(needStopObjectPosY)
						);

					// With the border already at zero there is nothing to move, so the input is
					// focused at once.
					if (savedObjectPosY != 0.0f) {
						_view.MailContentScrollChild
							.DOLocalMoveY(-savedObjectPosY, oneStepTime, false)
							.OnComplete(setNameSelected);
					}
					else {
						setNameSelected();
					}
				}
			}
		}
		
		private void OnChangeName() {

			if (_view != null) {

				// The value is trimmed by PlayerData's rule and written back, so the field and the
				// side label show the trimmed text.
				var nickname = _view.MainInputNameInput.value;

				nickname = PlayerData.TrimPlayerNickname(nickname);

				_view.MainInputNameInput.value = nickname;
				_view.SideInputNameLabel.text = nickname;


				if (!string.IsNullOrEmpty(nickname) && _userReadyToInputSomething) {
					_view.ConfirmNameChangingButton.gameObject.SetActive(true);
				}
			}
		}

		private void Play() {

			IsFinished = false;
			_view.BumpingEnvelopAnimation();

		}

		public override void UnLinkEvents() {
			base.UnLinkEvents();

			if (_view != null) {
				_view.NewMailInteractiveButton.onClick.Clear();
				_view.MainInputNameInput.onChange.Clear();
				_view.ConfirmNameChangingButton.onClick.Clear();
				_view.MainInputNameInput.onSubmit.Clear();
				_view.MailContentScroll.onStoppedMoving -= FocusOnInput;
			}
		}

		/// <summary>
		/// Clears the view's texture before destroying the loader, then unlinks events, unloads the
		/// intro atlas and destroys the spawned object before base cleanup.
		/// </summary>
		public override void Destroy(Item item = null) {

			if (_fakeLoaderCloudController != null) {
				_view.FakeLoaderCloudTexture.mainTexture = null;
				_fakeLoaderCloudController.Destroy();
			}

			UnLinkEvents(); 

			MonoSingleton<Toolbox>.Instance.UnloadIntroAtlas();

			if (GameObject != null) {
				UnityEngine.Object.Destroy(GameObject);
			}

			base.Destroy(item);
		}

		#endregion
	}

}
