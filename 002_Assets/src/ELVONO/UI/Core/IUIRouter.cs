/*
 * Abstract contract for navigating UI panels: show with a history mode, hide one panel, the
 * topmost one, or all.
 */
using ELVONO.UI;

namespace ELVONO.UI.Core
{
	public abstract class IUIRouter 
	{
		public abstract void Show (IUITransitable panel, 
		                RouterHistoryMode mode, 
		                UITransitionConfig config);
		public abstract void Hide (IUITransitable panel, 
		                UITransitionConfig config);
		public abstract void HideTopmost (UITransitionConfig config);
		public abstract void HideAll ( );
	}
}
