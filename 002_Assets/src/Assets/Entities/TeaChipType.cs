/*
 * Describes one kind of tea chip from admin data, copied from its proto record. Equality and
 * hashing use only Id, so two instances with the same Id act as one dictionary key. The two static
 * names are shared by every chip type and, not being readonly, can be reassigned.
 */
using System;

namespace Assets.Entities
{
    public class TeaChipType : Assets.Arch.Mvc.Type
    {
        public static String HiddenPrefabName = "LocationTeaHidden";
        public static String GeneralChipView = "Part_of_recipe";

        public TeaChipType(TeaChipType_Proto proto)
        {
            Id = proto.Id;
            Name = proto.Name;
            Number = proto.Number;
            Description = proto.Description;
            PrefabForSceneName = proto.PrefabForScene;
        }

        public Int32 Id
        {
            get;
            set;
        }
        public Int32 Number
        {
            get;
            set;
        }
        public String PrefabForSceneName
        {
            get;
            set;
        }
        public String Description
        {
            get;
            set;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            TeaChipType chipType = obj as TeaChipType;
            if (chipType == null)
            {
                return false;
            }
            return Id == chipType.Id;
        }

        public override int GetHashCode()
        {
            return Id;
        }
    }
}
