using UnityEngine;
using Assets.Arch.Mvc;
using Assets.Entities;


/// <summary>
/// NVT для фриК библиотек. Содержит отображение информации о главном храмовом контроллере:. остаткок времени, очки приручения и т.п.
/// Так же, преобразует команду двойной клик в команду запроса информации.
/// Данный контроллер не перехватывает события перемещения и нажатия ошибки. При нажатии на его вьюшку, мы так же совершаем все изменения как для контроллера templeController.
/// </summary>
public class LibraryRoomFreeOrBlockedNVT : NotVanishingToolbarController
{
	private WindowToControllerPivotPoint _windowPivotScript;

    private UISprite _nvtSprite;

    private UIButton _nvtButton;
    /// <summary>
    /// Конструктор.
    /// </summary>
    public LibraryRoomFreeOrBlockedNVT(LibraryItem item, Controller parent)
		: base(item, parent)
	{
		Prefab = Resources.Load<GameObject>("LocationPointCommonNVT");
	}


	/// <summary>
	/// Тень будет позиционироваться относительно этой позиции.
	/// </summary>
	public override Vector3 GetPivotPosition()
	{
		if(_windowPivotScript == null)
		{
			return GameObject.transform.position;
		}
			
		return _windowPivotScript.PivotPoint.position;
	}


    public override void LinkEvents()
    {
        var item = Item as LibraryItem;
        var button = GameObject.GetComponent<UIButton>();

        if (button != null)
        {
            button.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                item.OpenMainDialog();
            }));
        }
        base.LinkEvents();
    }

	public override void InstantiateController()
	{
		base.InstantiateController();

		GameObject = NGUITools.AddChild(Toolbox.Instance.UserInterfacesManagerController.ParentForNVT, Prefab);
		_windowPivotScript = Parent.GameObject.GetComponent<WindowToControllerPivotPoint>();
		if(_windowPivotScript == null)
		{
            SystemInformationController.Debug("Pivot script lost!");
		}

        _nvtSprite = GameObject.GetComponent<UISprite>();
        _nvtButton = GameObject.GetComponent<UIButton>();
        RecalculateNVTPosition();
	}



    public void Update()
    {
        var libraryItem = Item as LibraryItem;
        string spriteName = "NVTLocationRestore";

        if (libraryItem.LibraryRoomType.LevelAvaliable > Toolbox.Instance.PlayerObserverData.PlayerData.Level 
            || !Toolbox.Instance.DynamicData.ZoneItems.IsOnOpenedZone(Assets.Common.GridUtils.CalculatePositionWithShape(libraryItem.LibraryRoomType.Shape, libraryItem.Position)))
        {
            spriteName = "NVTLocked";
        }

        if (_nvtSprite != null)
            _nvtSprite.spriteName = spriteName;
        if (_nvtButton != null)
            _nvtButton.normalSprite = spriteName;
    }

    public override bool Instantiate()
    {
        var result = base.Instantiate();
        if (result)
        {
            Update();
        }
        return result;
    }
}
