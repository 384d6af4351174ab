using UnityEngine;

/// <summary>
/// Класс отвечает за добавление визуального представления кого-то нового в хранилище.
/// </summary>
public class ShopNewItemsAvaliableView : MonoBehaviour
{
	/// <summary>
	/// Надпись с количеством новых объектов.
	/// </summary>
	public UILabel Text;

	[HideInInspector]
	/// <summary>
	/// Количество новых обектов доступных для включения в какой-то список.
	/// </summary>
	public int AvaliableCount;
}
