/*
 * Holds one mailbox letter built from its network proto, and can deep copy it. The constructor
 * copies the scalar fields and wraps the community icon, sender and reward entries in their item
 * types. It turns absent string and reward lists into empty ones, so readers can use Count without
 * null checks. Apart from IsRewiewed, properties are set only in the constructor or in Clone.
 */
using System;
using System.Collections.Generic;
using Assets.Common;


namespace Assets.Entities
{
    public class MailboxLetter
    {
        /// <summary>
        /// CommunityIcon and Sender remain null when the proto has none. Consumers such as the
        /// letter row view must allow for that.
        /// </summary>
        public MailboxLetter(Letter_Proto letter)
        {
            IsRewiewed = letter.IsReviewed;
            Id = letter.Id;
            Title = letter.Title;
            Description = letter.Description;
            Date = letter.Date;
            Subtype = letter.Subtype;
            SimpleLeftIconSprite = letter.AtlasIcon;

            if (letter.CommunityIcon != null)
            {
                CommunityIcon = new CommunityIconItem(letter.CommunityIcon);

            }

            if (letter.Sender != null)
            {
                Sender = new FriendableItem(letter.Sender);
            }

            Coloration = letter.Coloration;

            AdditionalTitleData = new List<string>();
            if (letter.AdditionalTitleData != null)
            {
                AdditionalTitleData.AddRange(letter.AdditionalTitleData);
            }

            AdditionalDescriptionData = new List<string>();
            if (letter.AdditionalDescriptionData != null)
            {
                AdditionalDescriptionData.AddRange(letter.AdditionalDescriptionData);
            }
            Reward = new List<Requirement>();

            if (letter.Reward != null)
            {
                for (int i = 0; i < letter.Reward.Count; i++)
                {
                    Reward.Add(new Requirement(letter.Reward[i]));
                }
            }
        }

        /// <summary>
        /// Used only by Clone, which fills every property itself.
        /// </summary>
        private MailboxLetter() { }

        public long Id { get; private set; }
        public string Title { get; private set; }
        public string Description { get; private set; }
        /// <summary>
        /// Seconds since 1970-01-01, as the letter row view converts it.
        /// </summary>
        public int Date { get; private set; }
        public LetterSubtype Subtype { get; private set; }

        public string SimpleLeftIconSprite { get; private set;}

        public CommunityIconItem CommunityIcon { get; private set; }

        public FriendableItem Sender { get; private set; }

        public LetterColoration Coloration { get; private set; }

        public List<string> AdditionalTitleData { get; private set; }

        public List<string> AdditionalDescriptionData { get; private set; }

        public List<Requirement> Reward { get; private set; }

        /// <summary>
        /// Public setter, so a letter can be marked as read without building a new object.
        /// </summary>
        public bool IsRewiewed { get; set; }

        public event Action<bool> Block;

        /// <summary>
        /// The copy shares no lists with the original. String lists are copied, each reward is
        /// cloned one by one, and the community icon is cloned when present.
        /// </summary>
        public MailboxLetter Clone()
        {
            var clone = new MailboxLetter();

            clone.CommunityIcon = CommunityIcon != null ? CommunityIcon.Clone() : null;

            clone.Date = Date;
            clone.Description = Description;
            clone.Id = Id;
            clone.IsRewiewed = IsRewiewed;
            clone.SimpleLeftIconSprite = SimpleLeftIconSprite;
            clone.Subtype = Subtype;
            clone.Title = Title;
            clone.Coloration = Coloration;
            clone.AdditionalTitleData = new List<string>(AdditionalTitleData);
            clone.AdditionalDescriptionData = new List<string>(AdditionalDescriptionData);
            clone.Reward = new List<Requirement>();
            for (int i = 0; i < Reward.Count; i++)
            {
                clone.Reward.Add(Reward[i].Clone());
            }
            // Without a sender the clone keeps a null Sender, and only a debug message is written.
            if (Sender == null)
            {
                SystemInformationController.Debug("Letter has no Sender");
            }
            else
            {
                clone.Sender = new FriendableItem(Sender, false);
            }
            
            
            return clone;
        }
    }
}
