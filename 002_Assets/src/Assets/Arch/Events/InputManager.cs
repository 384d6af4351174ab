/*
 * Component that polls a TouchInputSource once per frame and forwards permission changes to it,
 * setting or clearing the given event bits.
 */
using Assets.Entities;
using UnityEngine;

namespace Assets.Arch.Events
{
	public class InputManager : MonoBehaviour
	{
		private InputSource _inputController = new TouchInputSource();

		public void Update () {
			_inputController.GetInputEventAndDispatch();
		}

		public void SetEventPermissions(InputSourceEvent events, bool willBeSet)
		{
			if (_inputController != null)
			{
				_inputController.SetPermissions (events, willBeSet);
			}
		}
	}
}
