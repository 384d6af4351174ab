/*
 * Builds one customization style from its proto, creating each set with a back-reference to this
 * style and indexing every element id to its set in a private map. The style name is assigned
 * after the sets are built. A null set list gives an empty style.
 */
#region

using System;
using System.Collections.Generic;
using UnityEngine;

#endregion

namespace Assets.Entities
{
    public class CustomizeStyle : Assets.Arch.Mvc.Type
    {
        public CustomizeStyle(CustomizeStyle_Proto style)
        {
            Id = style.Id;
            StyleIconSpriteName = style.StyleIconSpriteName;
            Sets = new List<CustomizeSetType>();
            _customizeSetsOfSetElements = new Dictionary<int, CustomizeSetType>();
            if (style.Sets != null)
            {
                for (var i = 0; i < style.Sets.Count; i++)
                {
                    // Passing this lets each set report its style through CustomizeStyle, which
                    // CustomizeManagerType.GetStyleBySetElementId reads.
                    var customizeSet = new CustomizeSetType(style.Sets[i], this);
                    for (var j = 0; j < customizeSet.SetElements.Count; j++)
                    {
                        _customizeSetsOfSetElements.Add(customizeSet.SetElements[j].Id, customizeSet);
                    }
                    Sets.Add(customizeSet);
                }
            }
            StyleName = style.StyleName;
        }

        public int Id { get; private set; }
        public List<CustomizeSetType> Sets { get; private set; }
        public string StyleIconSpriteName { get; private set; }
        public string StyleName { get; private set; }

        private Dictionary<int, CustomizeSetType> _customizeSetsOfSetElements;
    }
}
