/*
 * Describes one decoration kind loaded from admin data: shape, prefab names for scene, UI and
 * alternative view, behaviour and shop filter. Equality and hashing use only the billing id, so
 * two instances with the same id match in lookups. Create makes an unplaced, visible item of this
 * type, and AvaliableOnLevels reads level limits from the shop entry.
 */
using Assets.Arch.Mvc;
using Assets.Common;
using System.Collections.Generic;

namespace Assets.Entities
{
	/// <summary>
	/// Типаж для декораций
	/// </summary>
	public class DecorationType : Type
	{
		public static string HiddenPrefabName = "icon_all_deco";

		/// <summary>
		/// Billing id.
		/// </summary>
		public int Id { get; set; }

        public bool IsAlreadyLoaded { get; set; }

        /// <summary>
        /// строения формы занимает на поле от точки центра
        /// </summary>
        public List<Vector3> Shape { get; set; }

		/// <summary>
		/// Description.
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// префаб для игрового поля
		/// </summary>
		public string PrefabForSceneName { get; set; }

        public string PrefabForAlternativeSceneView { get; set; }

        public DecorationBehaviourType BehaviourType { get; set; }
        public DecorationShopFilterType FilterType { get; set; }

		public DecorationType(DecorationType_Proto decorationType)
		{
			this.Shape = new List<Vector3>();
			// Shape offsets are copied into the type's own vector list.
			for (int i = 0; i < decorationType.Shape.Count; i++)
			{
				this.Shape.Add(new Vector3(decorationType.Shape[i]));
			}
			this.Description = decorationType.Description;
			this.Id = decorationType.Id;
			this.Name = decorationType.Name;
			this.PrefabForSceneName = decorationType.PrefabForScene;

			this.PrefabForUIName = decorationType.PrefabForUI;
            this.PrefabForAlternativeSceneView = decorationType.PrefabForAlternativeSceneView;

            this.BehaviourType = decorationType.BehaviourType;

            this.FilterType = decorationType.FilterType;

            this.IsAlreadyLoaded = false;
		}

		public override List<Vector3> TryGetShape()
		{
			return this.Shape;
		}

		public override int TryGetIntId()
		{
			return this.Id;
		}
		#region Other methods
		public DecorationItem Create()
		{
			DecorationItem_Proto newProto = new DecorationItem_Proto
			{
				Position = new Vector3_Proto { X = 0, Y = 0, Z = 0 },
				Hidden = false,
				Type = this.Id,
				Rotated = false
			};

			DecorationItem newItem = new DecorationItem(newProto);
			return newItem;
		}

		public override Dictionary<int, int> AvaliableOnLevels()
		{
			ShopType type = ShopController.GetShopTypeByArchType(this);
			if (type == null)
			{
				Dictionary<int, int> ret = new Dictionary<int, int>();
				// Without a shop entry the map holds the single pair int.MaxValue to 0.
				ret.Add(int.MaxValue, 0);
				return ret;
			}
			else
			{
				return type.AvailableCountForLevels;
			}
		}

		#endregion

		#region Equal methods and operators

		public override bool Equals(object obj)
		{
			if (obj == null) return false;

			// Any object that is not a DecorationType, including null, is unequal.
			DecorationType player = obj as DecorationType;
			if (player == null) return false;

			else return this.Id == player.Id;
		}

		public override int GetHashCode()
		{
			return this.Id.GetHashCode();
		}

		#endregion
	}
}
