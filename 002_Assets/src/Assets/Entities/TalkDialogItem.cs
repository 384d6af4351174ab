/*
 * Dialog item that holds a talk's phrases. It passes a black background to the base, then switches
 * BackgroundType to transparent. The params constructor turns the array into a list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Entities
{
    public class TalkDialogItem : DialogItem
    {
        public List<TalkItem> Phrases;

        public TalkDialogItem(List<TalkItem> phrases)
            : base(true, Background.GeneralBlack)
        {
            Phrases = phrases;

            BackgroundType = Background.GeneralTransparent;
        }

        public TalkDialogItem(params TalkItem[] phrases)
            : this(phrases.ToList())
        {
        }
    }
}
