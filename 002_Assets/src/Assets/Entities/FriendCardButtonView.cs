using UnityEngine;


namespace Assets.Entities {

	/// <summary>
	/// Компонент вида кнопки на карточке друга.
	/// </summary>
	public class FriendCardButtonView : MonoBehaviour {
		
		public UIButton Button;
		/// <summary>
		/// Icon : <br/>
		/// UISprite
		/// </summary>
		public UISprite Icon;
		/// <summary>
		/// Text : <br/>
		/// UILocalize
		/// </summary>
		public UILocalize Text;

	}

}
