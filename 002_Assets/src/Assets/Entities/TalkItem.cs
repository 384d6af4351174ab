/*
 * One phrase of a talk: a localization key, an emotion, character ids in seat order and the
 * speaker's index. Negative ids mark empty seats, and the main constructor logs an error when the
 * speaker index points at one. The single-character and proto constructors both pass through the
 * main constructor.
 */
using System.Collections.Generic;
using Assets.Arch.Mvc;
using Assets.Common;
using UnityEngine;

namespace Assets.Entities
{
    public class TalkItem : Item
    {
        public int CharacterId
        {
            get;
            private set;
        }

        public bool IsRightPositionInDialog
        {
            get;
            private set;
        }

        public string Phrase
        {
            get;
            private set;
        }

        public CharacterEmotion Emotion
        {
            get;
            private set;
        }

        public List<int> IdCharacters
        {
            get;
            private set;
        }

        public int IndexActiveCharacter
        {
            get;
            private set;
        }

        public TalkItem(
            List<int> idCharacters, int indexActiveCharacter,
            string phrase, CharacterEmotion emotion = CharacterEmotion.Stand)
        {
            Phrase = phrase;
            Emotion = emotion;
            // Stores the caller's list itself rather than a copy.
            IdCharacters = idCharacters;
            IndexActiveCharacter = indexActiveCharacter;
            // indexActiveCharacter must be within idCharacters, or this indexer throws before the
            // check can log anything.
            if (idCharacters[indexActiveCharacter] < 0)
            {
                Debug.LogError("indexActiveCharacter cannot indicate a negative id - this is an empty space in the dialog");
            }
        }

        public TalkItem(int idCharacter, string phrase, CharacterEmotion emotion = CharacterEmotion.Stand)
            : this (new List<int>{idCharacter}, 0, phrase, emotion)
        {
        }

        public TalkItem(TalkItem_Proto talkItem)
            : this(talkItem.IdCharacters, talkItem.IndexActiveCharacter, talkItem.Phrase, talkItem.Emotion)
        {
        }

    }
}
