/*
 * Shows a caller-supplied view inside the topic container, first removing the container's existing
 * children.
 */
using ELVONO.Models;
using ELVONO.UI.Config;
using ELVONO.UI.Core;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
	public class UITopicItemView : UIComponent
	{
		[SerializeField]
		RectTransform topicContainer;

		protected override void Awake()
		{
			base.Awake();
		}

		public void SetData(IFIZZTopicItem item,RectTransform customView)
		{
			ResetView();
			LoadView(customView);
		}

		void LoadView(RectTransform customView)
		{
			if(topicContainer != null)
			{
				topicContainer.gameObject.SetActive(true);
				topicContainer.DestroyChildren();

				if(customView != null)
				{
					// Passing false to SetParent keeps the view's local layout values rather than
					// its world position, so it fits inside the container.
					customView.SetParent(topicContainer,false);
					customView.gameObject.SetActive(true);
				}
			}
		}

		private void ResetView()
		{
			topicContainer.DestroyChildren();
		}
	}
}
