/*
 * Describes one purchasable shop type read from a proto: per-level availability counts, a cost
 * list, and an element id resolved against the admin table chosen by Subtype. ElementType and
 * CountExistingShopElements both switch on Subtype, one to fetch the described type and the other
 * to count the player's existing items of it. Equality and hashing use only Subtype and Element,
 * so two instances describing the same element compare equal.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Mvc;

namespace Assets.Entities
{
    public class ShopType : Assets.Arch.Mvc.Type
    {
        public Dictionary<int, int> AvailableCountForLevels { get; set; }
        public List<Requirement> CostList { get; set; }
        public Requirement Cost
        {
            // Only the first cost serves as the price; an empty list yields null.
            get { return CostList.Count > 0 ? CostList[0] : null; } 
        }
        public int Element { get; set; }
        public ShopElementSubtype Subtype { get; set; }
        public string Description { get; set; }
        public Assets.Arch.Mvc.Type ElementType
        {
            get
            {
                Assets.Arch.Mvc.Type result = null;
                switch (Subtype)
                {
                    case ShopElementSubtype.BED_SHOP_ELEMENT:
                        // Dictionary indexing throws KeyNotFoundException when Element is missing
                        // from the chosen table; a subtype that is not listed leaves the result
                        // null.
                        result = MonoSingleton<Toolbox>.Instance.AdminData.BedTypes.Rows[Element];
                        break;
                    case ShopElementSubtype.PLANT_SHOP_ELEMENT:
                        result = MonoSingleton<Toolbox>.Instance.AdminData.PlantTypes.Rows[Element];
                        break;
                    case ShopElementSubtype.MANUFACTURE_SHOP_ELEMENT:
                        result = MonoSingleton<Toolbox>.Instance.AdminData.ManufactureTypes.Rows[Element];
                        break;
                    case ShopElementSubtype.DECORATION_SHOP_ELEMENT:
                        result = MonoSingleton<Toolbox>.Instance.AdminData.DecorationTypes.Rows[Element];
                        break;
                }
                return result;
            }
        }

        public ShopType(ShopElementType_Proto proto)
        {
            if (proto == null) proto = new ShopElementType_Proto();
            AvailableCountForLevels = new Dictionary<int, int>();
            // Each level maps to one count; a repeated level makes Add throw.
            for (var i = 0; i < proto.AvailableCountAtLevels.Count; i++)
            {
                AvailableCountForLevels.Add(proto.AvailableCountAtLevels[i].Level, proto.AvailableCountAtLevels[i].Count);
            }
            CostList = new List<Requirement>();
            for (var i = 0; i < proto.Cost.Count; i++)
            {
                CostList.Add(new Requirement(proto.Cost[i]));
            }
            Element = proto.Element;
            Subtype = proto.Subtype;
            Description = proto.Description;
        }

        public ShopItem Create()
        {
            // The new item starts unobserved, and its Type is the key of the
            // AdminData.ShopTypes.Rows entry that compares equal to this instance.
            return new ShopItem(new ShopElementItem_Proto { Reviewed = false, Type = MonoSingleton<Toolbox>.Instance.AdminData.ShopTypes.Rows.FirstOrDefault(elem => elem.Value == this).Key });
        }

        public int CountExistingShopElements(bool countOnlyInStrorage = false)
        {
            int result = 0;
            switch (Subtype)
            {
                case ShopElementSubtype.BED_SHOP_ELEMENT:
                    result = MonoSingleton<Toolbox>.Instance.DynamicData.BedItems.Rows.Values.Count(e => e.BedType.Id == Element);
                    break;
                case ShopElementSubtype.PLANT_SHOP_ELEMENT:
                    result = MonoSingleton<Toolbox>.Instance.DynamicData.PlantItems.Rows.Values.Count(e => e.PlantType.Id == Element);
                    break;
                case ShopElementSubtype.MANUFACTURE_SHOP_ELEMENT:
                    result = MonoSingleton<Toolbox>.Instance.DynamicData.ManufactureItems.Rows.Values.Count(e => e.ManufactureType.Id == Element);
                    break;
                case ShopElementSubtype.DECORATION_SHOP_ELEMENT:
                    // Decorations are counted from PlayerObserverData. With countOnlyInStrorage
                    // true, only those hidden in storage count; otherwise all of the element's
                    // decorations do.
                    result = MonoSingleton<Toolbox>.Instance.PlayerObserverData.DecorationItems.Rows.Values.Count(e => e.DecorationType.Id == Element && (!countOnlyInStrorage || (e.IsHidedInStorage && countOnlyInStrorage)));
                    break;
            }
            return result;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is ShopType))
            {
                return false;
            }
            else
            {
                var objAsShopType = obj as ShopType;
                return Subtype == objAsShopType.Subtype && Element == objAsShopType.Element;
            }
        }

        public override int GetHashCode()
        {
            // For example, a subtype hashing to 3 with element 12 gives 30012, so equal instances
            // always hash alike.
            return Subtype.GetHashCode()*10000 + Element.GetHashCode();
        }
    }
}
