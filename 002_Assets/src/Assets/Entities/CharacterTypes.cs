/*
 * Builds a lookup table of character types keyed by proto Id from a server list; a null list gives
 * an empty table.
 */
using System.Collections.Generic;
using Message;

namespace Assets.Entities
{
    public class CharacterTypes
    {
        public Dictionary<int, CharacterType> Rows { get; private set; }

        public CharacterTypes(List<CharacterType_Proto> characterTypes)
        {
            Rows = new Dictionary<int, CharacterType>();
            if (characterTypes != null)
            {
                for (int i = 0; i < characterTypes.Count; i++)
                {
                    // A duplicate Id in the list throws from Dictionary.Add.
                    Rows.Add(characterTypes[i].Id, new CharacterType(characterTypes[i]));
                }
            }
        }
    }
}
