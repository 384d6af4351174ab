/*
 * Quest type row from admin data, built from its proto: the ids, the title and phrase keys, and
 * the talks shown before and after the quest. A null talk list in the proto gives an empty list.
 * Character looks up the owner among the admin character types on each read and is null when the
 * Id is not found.
 */
using System.Collections.Generic;

namespace Assets.Entities
{
    public class QuestType
    {
        public QuestType(QuestType_Proto proto)
        {
            Id = proto.Id;
            CharacterOwnerId = proto.CharacterOwner;
            Title = proto.Title;
            CharacterPhrase = proto.CharacterPhrase;

            TalkBefore = new List<TalkItem>();
            for (int i = 0; proto.TalkBefore != null && i < proto.TalkBefore.Count; i++)
            {
                TalkBefore.Add(new TalkItem(proto.TalkBefore[i]));
            }

            TalkAfter = new List<TalkItem>();
            for (int i = 0; proto.TalkAfter != null && i < proto.TalkAfter.Count; i++)
            {
                TalkAfter.Add(new TalkItem(proto.TalkAfter[i]));
            }
        }

        public long Id { get; private set; }

        public int CharacterOwnerId { get; private set; }

        public string Title { get; private set; }

        public string CharacterPhrase { get; private set; }

        public List<TalkItem> TalkBefore { get; private set; }

        public List<TalkItem> TalkAfter { get; private set; }

        public CharacterType Character
        {
            get
            {
                CharacterType character = null;
                Toolbox.Instance.AdminData.CharacterTypes.Rows.TryGetValue(CharacterOwnerId, out character);
                return character;
            }
        }
    }
}
