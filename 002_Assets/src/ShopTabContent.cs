using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Класс для работы одной вкладки.
/// </summary>
public class ShopTabContent : MonoBehaviour
{
	/// <summary>
	/// Вкладка и представление вывода количества доступных объектов.
	/// </summary>
	[SerializeField]
	public UIButton Button;
	[SerializeField]
	public ShopNewItemsAvaliableView NewItemsAwaliable;
	public UISprite TabBg;
}
