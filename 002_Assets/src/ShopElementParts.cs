using UnityEngine;

/// <summary>
/// Класс отвечающий за ссылки на все части prefab'а отображения для визуализации части части магазина основанной на списках вида контроллер-модель-представление.
/// </summary>
public class ShopElementParts : MonoBehaviour
{
	/// <summary>
	/// Заголовок элемента определенного списокм.
	/// </summary>
	public UILocalize Title;
	
	[Header("Availble view")]
	[Space(-10f)]
	[Header("Objects")]
	//объекты для управления состоянием представления
	public GameObject AvaialbleStateView;
	public ShopNewItemsAvaliableView NewItemsAwaliable;
	public UIWidget CountOfItemBackground;
	/// <summary>
	/// Иконка крыстала, уан тайм, вызывает лок показа цены и лока всего.
	/// </summary>
	public GameObject CostBlock;
	[Space(-10f)]
	[Header("Other")]
	public UILocalize AvailableDescription;
	public UISprite AvaialbleIcon;
	public UILabel Cost; // количество ресурса, требуемое для покупки объекта
	public UISprite CostIcon;// иконка ресурса, необходимая для покупки
	public UIWidget ItemToBuy; // сам перетаскиваемый объект - контейнер для перетаскиваемого объекта, главный элемент префаба
	public UILabel MaxUserCount;//максимально количество элементов

	[Header("Blocked view")]
	[Space(-10f)]
	[Header("Objects")]
	public GameObject BlockedStateView;
	[Space(-10f)]
	[Header("Other")]
	public UILabel BlockedDescription;
	public UISprite BlockedIcon;

}
