/*
 * Shop entry built from a proto, holding its id, type key and observed flag. ShopType looks the
 * key up in AdminData.ShopTypes.Rows and yields null when it is absent.
 */
using System;
using Assets.Arch.Mvc;

namespace Assets.Entities
{
    public class ShopItem : Item
    {
        public int Id { get; set; }
        public int Type;
        public bool Observed { get; set; }
        public ShopType ShopType
        {
            get
            {
                ShopType value = null;
                MonoSingleton<Toolbox>.Instance.AdminData.ShopTypes.Rows.TryGetValue(Type, out value);
                return value;
            }
        }

        public ShopItem(ShopElementItem_Proto proto)
        {
            // A null proto is replaced by a default one, so the fields take its defaults.
            if (proto == null) proto = new ShopElementItem_Proto();
            Observed = proto.Reviewed;
            Type = proto.Type;
            Id = proto.Id;
        }
    }
}
