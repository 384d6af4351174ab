/*
 * Scene controller for a totem: it loads the type's prefab, occupies its place, keeps a round
 * timer above it and refreshes on the item's state changes. A press in normal mode collects
 * finished elements or, while the totem is producing, moves the camera to it and opens the boost
 * toolbar with the timer hidden.
 */
using Assets.Arch.Events;
using Assets.Common;
using Assets.Entities;
using DG.Tweening;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

public class TotemController : PlaceableController
{
	private Sequence _blinkSequence;
	private TotemView _totemView;
	private TotemNVTController _nvt;

	public TotemController(TotemItem item, Assets.Arch.Mvc.Controller parent) : base(item, parent)
	{
		Prefab = Resources.Load<GameObject>(item.Type.PrefabForSceneName);
	}

	public override void InstantiateController()
	{
		base.InstantiateController();
		OccupyPlace();
	}

	public override bool Instantiate()
	{
		// Order matters: InstantiateController occupies the place, Fill creates the timer, and
		// LinkEvents needs the GameObject for input and the view.
		var instantiated = base.Instantiate();
		if (instantiated)
		{
			InstantiateController();
			Fill();
			LinkEvents();
		}
		return instantiated;
	}

	public override void LinkEvents()
	{
		base.LinkEvents();

		InputListener listener = GameObject.GetComponent<InputListener>();
		if (listener != null)
		{
			listener.AddListener<PushEvent>(Interact);
		}
		_totemView = GameObject.GetComponent<TotemView>();

        var totemItem = Item as TotemItem;
        totemItem.StateChanged += ChangeState;
        totemItem.Block += BlockPlaceableController;
    }

    private void Fill()
    {
		// The timer is created only once, and later state changes only refresh it.
		if (_nvt == null)
		{
			_nvt = new TotemNVTController(Item as TotemItem, this);
			_nvt.Instantiate();
		}
		else
		{
			_nvt.Update();
		}
	}

	public override void Destroy(Assets.Arch.Mvc.Item item = null)
	{
		// Unsubscribes the handlers added in LinkEvents before the base teardown.
		var totemItem = Item as TotemItem;
		totemItem.StateChanged -= ChangeState;
		totemItem.Block -= BlockPlaceableController;
		base.Destroy(item);
	}

	public override void Interact(InputEvent e)
	{
		base.Interact(e);
		TotemItem totemItem = Item as TotemItem;
		if (MonoSingleton<Toolbox>.Instance.isNormalModeActive)
		{
			if (totemItem.TimeToFinish <= 0)
			{
				totemItem.CollectElements();
			}
			else
			{
				MoveToAndShowBoostToolbar();
			}
		}
	}

	private void MoveToAndShowBoostToolbar()
	{
		if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(TotemBoostController), this))
		{
			MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar();

			TotemItem totemItem = (TotemItem)Item;
			CameraUtils.MoveToObject(GameObject, Vector3.zero, () =>
			{
				// Rechecked after the camera move, since production may have finished meanwhile,
				// in which case no toolbar opens.
				if (totemItem.TimeToFinish > 0)
				{
					ShowNVT(false);

					TotemBoostController toolbar = TotemBoostController.CreateToolbar(totemItem, this);
					// The timer hidden above is shown again when the toolbar closes.
					toolbar.AddCloseCallback(() => ShowNVT(true));
					toolbar.Instantiate();
				}
			});
		}
	}

    public GameObject TotemFullView
    {
        get { return _totemView.FullTotemView.gameObject; }
    }

    private void ChangeState()
	{
		TotemItem currentItem = Item as TotemItem;
		// Kill(false) stops the blink without jumping it to its end state.
		if (_blinkSequence != null)
			_blinkSequence.Kill(false);
		Fill();
	}

	public void ShowNVT(bool isShow)
	{
		if (_nvt != null)
		{
			_nvt.GameObject.SetActive(isShow);
		}
	}
}
