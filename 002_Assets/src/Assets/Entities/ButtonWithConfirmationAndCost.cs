/*
 * Extends the cost button with a confirmation state: while it is active, only the confirmation
 * object is shown and both the free and the cost views are hidden.
 */
using UnityEngine;

namespace Assets.Entities
{
	public class ButtonWithConfirmationAndCost : ButtonWithCostWithLocalization
	{
		[Header("States")]
		[SerializeField] protected GameObject _confirmationStateViewObject;
		
		[Header("ConfirmationState")]
		[SerializeField] protected UILocalize _confirmationLabel;
		[SerializeField] protected UISprite _confirmationSprite;

		private bool _isConfirmationActive;

		public bool IsConfirmationActive
		{
			get
			{
				return _isConfirmationActive;
			}
			set
			{
				_isConfirmationActive = value;

				UpdateView();
			}
		}

		/// <summary>
		/// The base runs first and shows the free or cost view by Cost; the lines after it
		/// overwrite those two, so an active confirmation wins whatever the cost is.
		/// </summary>
		public override void UpdateView()
		{
			base.UpdateView();

			bool isNeedCostView = Cost > 0;

			if( _confirmationStateViewObject )
				_confirmationStateViewObject.SetActive(_isConfirmationActive);

			if( _freeStateViewObject != null )
				_freeStateViewObject.SetActive(!_isConfirmationActive && !isNeedCostView);
			if( _costStateViewObject != null )
				_costStateViewObject.SetActive(!_isConfirmationActive && isNeedCostView);
		}
	}
}
