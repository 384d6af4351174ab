using Assets.Entities;
using UnityEngine;

/// <summary>
/// Скрипт ItemView : UseControllerViewScript
/// При указании нескольких объектов оно начнет дублироваться
/// </summary>
public class ShopItemForBuying : MonoBehaviour
{
	/// <summary>
	/// Для каких объектов этот скрипт
	/// </summary>
	[HideInInspector]
	public ShopType BuyingShopType;
	[HideInInspector]
	/// <summary>
	/// Мах количество объектов доступных игроку. Если количество элементов не стека(<see cref="CustomUIDragDrop"/>)
	/// </summary>
	public UILabel CountInShopLabel;
	[HideInInspector]
	/// <summary>
	/// Тень под символом количества объекта - минусульки 1 / максимум
	/// первое это количество объектов на поле, а второе это сколько вообще их
	/// </summary>
	public UIWidget CountInShopLabelBackground;
	
	[HideInInspector]
	
	/// <summary>
	/// Иконка крыстала, уан тайм, вызывает лок показа цены и лока всего.
	/// </summary>
	public GameObject CostBlock;
}
