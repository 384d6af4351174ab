/*
 * Describes a community emblem as three layers, background, border and picture, each a texture id
 * plus a color, and converts it to and from its proto. CreateController builds the NGUI view from
 * a shared prefab under a parent widget and hands it this item.
 */
using Assets.Common;
using Assets.Arch.Mvc;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using Vector4 = Assets.Common.Vector4;

namespace Assets.Entities
{
	public class CommunityIconItem : Item
	{
		public int BackgroundTextureId { get; private set; }

		public int BorderTextureId { get; private set; }

		public int IconTextureId { get; private set; }

		public Color BackgroundColor { get; private set; }

		public Color BorderColor { get; private set; }

		public Color IconColor { get; private set; }

		public CommunityIconItem(CommunityIconItem_Proto item)
		{
			// With a null proto every id stays zero and every color keeps Color's default value.
			if (item != null)
			{
				BackgroundTextureId = item.BackgroundTextureId;
				BorderTextureId = item.BorderTextureId;
				// The proto's picture fields map to the Icon properties, both here and in ToProto.
				IconTextureId = item.PictureTextureId;

				// Colors pass through Assets.Common.Vector4 in both directions.
				BackgroundColor = (new Vector4(item.BackgroundColor)).ToColor();
				BorderColor = (new Vector4(item.BorderColor)).ToColor();
				IconColor = (new Vector4(item.PictureColor)).ToColor();
			}
		}

		public CommunityIconItem(int bgTexId, int borderTexId, int iconTexId, Color bgColor, Color borderColor, Color iconColor)
		{
			BackgroundTextureId = bgTexId;
			BorderTextureId = borderTexId;
			IconTextureId = iconTexId;
			BackgroundColor = bgColor;
			BorderColor = borderColor;
			IconColor = iconColor;
		}

		/// <summary>
		/// Used by Clone, since the setters are private.
		/// </summary>
		private CommunityIconItem()
		{
		}

		public CommunityIconItem_Proto ToProto()
		{
			return new CommunityIconItem_Proto()
			{
				BackgroundTextureId = BackgroundTextureId,
				BorderTextureId = BorderTextureId,
				PictureTextureId = IconTextureId,
				BackgroundColor = (new Vector4(BackgroundColor)).ToProto(),
				BorderColor = (new Vector4(BorderColor)).ToProto(),
				PictureColor = (new Vector4(IconColor)).ToProto()
			};
		}

		/// <summary>
		/// Returns a separate instance with the same six values.
		/// </summary>
		public CommunityIconItem Clone()
		{
			return new CommunityIconItem()
			{
				BackgroundColor = BackgroundColor,
				BackgroundTextureId = BackgroundTextureId,
				BorderColor = BorderColor,
				BorderTextureId = BorderTextureId,
				IconColor = IconColor,
				IconTextureId = IconTextureId
			};
		}

		public CommunityIconView CreateController(UIWidget parent)
		{
			// NGUITools.AddChild creates the icon under the parent; the transform is then parented
			// again and reset to zero position and unit scale.
			GameObject go = NGUITools.AddChild(parent.gameObject, Toolbox.Instance.UserInterfacesManagerController.UniPrefabs.CommunityIcon);
			CommunityIconView controller = go.GetComponent<CommunityIconView>();

			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;

			// Each child widget's depth is raised by the parent's depth, keeping the icon's inner
			// layer order while shifting it to the parent's depth range. For example, a child at
			// depth 2 under a parent at 10 ends at 12.
			UIWidget[] children = go.GetComponentsInChildren<UIWidget>();
			for (int i = 0; i < children.Length; i++)
			{
				children[i].depth += parent.depth;
			}

			// The view is bound to this item only after placement and depths are set.
			controller.SetIconView(this);
			return controller;
		}
	}
}
