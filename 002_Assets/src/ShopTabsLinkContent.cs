using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Отвечает за ссылки на префабы для заполнения эоементов в главном магазине, так же указывает количество вкладок.
/// </summary>
public class ShopTabsLinkContent : MonoBehaviour
{
	/// <summary>
	/// Вкладки и их контент, для указания их в магазине.
	/// </summary>
	public List<ShopTabContent> TabsAndContent;

	/// <summary>
	/// Объект, блокирующий панель магазина.
	/// </summary>
	public Transform ShopPanel;

	/// <summary>
	/// Main Shop button
	/// </summary>
	public UIButton ShopButton;
	/// <summary>
	/// Показывает новые доступные предметы на кнопке просмотра магазина.
	/// </summary>
	public ShopNewItemsAvaliableView NewItemsAwaliable;
	/// <summary>
	/// Header.
	/// </summary>
	[Header("Header")]
	public UILocalize Title;
	/// <summary>
	/// Filter component.
	/// </summary>
	public ShopFilterView Filter;
}
