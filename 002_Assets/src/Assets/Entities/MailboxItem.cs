/*
 * Holds the client state of a mailbox: its type, placement, letters and a block flag. It sends its
 * requests to the server through the RPC dispatcher. Actions that wait on the server first block
 * the item, and the matching ServerAnswer method unblocks it. Controllers and dialogs learn of
 * changes through the Update and Block events. IsFull is derived from the letters each time it is
 * read.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Assets.Entities;

namespace Assets.Entities
{
    public class MailboxItem : Arch.Mvc.Item
    {
        #region events

        public event Action Update;
        public event Action<bool> Block;

        #endregion

        public MailboxType Type { get; private set; }
        public Common.Vector3 Position { get; private set; }
        public bool Rotated { get; set; }
        public List<MailboxLetter> Letters { get; private set; }
        public bool IsBlocked { get; private set; }


        /// <summary>
        /// True once any letter is not yet reviewed, and a null or empty list gives false. For
        /// example, letters reviewed true then false give true.
        /// </summary>
        public bool IsFull
        {
            get
            {
                if (Letters == null)
                {
                    return false;
                }

                for (int i = 0; i < Letters.Count; i++)
                {
                    if (Letters[i].IsRewiewed == false)
                    {
                        return true;
                    }
                }
                
                return false;
            }
        }
        
        #region Constructors

        public MailboxItem(MailboxItem_Proto mailboxItem)
        {
            // The type comes from shared admin data, not from the prototype. A null prototype
            // letter list would throw at Count in the loop below.
            Type = Toolbox.Instance.AdminData.MailboxType;
            Position = new Common.Vector3(mailboxItem.Position);
            Rotated = mailboxItem.Rotated;
            Letters = new List<MailboxLetter>();
            for (int i = 0; i < mailboxItem.Letters.Count; i++)
            {
                Letters.Add(new MailboxLetter(mailboxItem.Letters[i]));
            }
        }

        private MailboxItem()
        {
        }

        #endregion

        public MailboxController GetController()
        {
            return new MailboxController(this);
        }

        public void InteractWithLetter(MailboxLetter letter)
        {
            // Blocks before sending. The block stays until a server answer calls MakeBlock(false),
            // which InteractLetterServerAnswer does only for a matching id.
            MakeBlock(true);
            InteractLetterServerQuery(letter.Id);
        }

        public void ResetNewLettersCountServerAnswer()
        {
            // Marking every letter reviewed makes IsFull false, so the Update event hides the
            // bubble and switches the idle animation to its not-full state.
            for (int i = 0; i < Letters.Count; i++)
            {
                Letters[i].IsRewiewed = true;
            }

            MakeUpdate();
        }

        public void InteractLetterServerAnswer(long letterId)
        {
            for (int i = 0; i < Letters.Count; i++)
            {
                MailboxLetter letter = Letters[i];
                // Only the first letter with this id is removed. An unknown id leaves the letters
                // and the block state as they were.
                if (letter.Id == letterId)
                {
                    switch (letter.Subtype)
                    {
                        case LetterSubtype.Basic:
                            break;
                        case LetterSubtype.GiftWithReward:
                            break;
                        case LetterSubtype.GiftPrivate:
                            break;
                        case LetterSubtype.Achievements:
                            break;
                        default:
                            break;
                    }


                    Letters.RemoveAt(i);
                    MakeBlock(false);
                    MakeUpdate();
                    break;
                }
            }
        }

        public void FetchLettersServerAnswer(List<MailboxLetter> fetchedLetters)
        {

        }

        public void LetterArrivedServerAnswer(MailboxLetter letter)
        {
            // Inserting at index 0 puts the latest arrival first in Letters.
            Letters.Insert(0,letter);
            MakeUpdate();
        }

        public void FinishMovingServerAnswer()
        {
            // Ends the block that MailboxController sets after sending a new position.
            MakeBlock(false);
        }

        #region WORK WITH SERVER

        private void ResetNewLettersCountServerQuery()
        {
            MailboxMessage_Proto data = new MailboxMessage_Proto();
            data.Function = MailboxFunction.MAILBOX_RESET_VIEW_COUNT;
            Debug.Log("Start send message MAILBOX_RESET_VIEW_COUNT");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.MAILBOX, data);
        }

        private void InteractLetterServerQuery(long letterId)
        {
            MailboxMessage_Proto data = new MailboxMessage_Proto();
            data.Function = MailboxFunction.MAILBOX_INTERACT;
            data.Id = letterId;
            Debug.Log("Start send message MAILBOX_INTERACT");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.MAILBOX, data);
        }

        private void FetchLettersServerQuery(int dataToStart, int lettersCount)
        {
            MailboxMessage_Proto data = new MailboxMessage_Proto();
            data.Function = MailboxFunction.MAILBOX_FETCH_LETTERS;
            data.DateToStartFrom = dataToStart;
            data.LettersCountToFetch = lettersCount;
            Debug.Log("Start send message MAILBOX_FETCH_LETTERS");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.MAILBOX, data);
        }

        /// <summary>
        /// Called by MailboxController after a move, with the saved position and rotation. It only
        /// sends and does not block.
        /// </summary>
        public void FinishMovingQueryToServer(Common.Vector3 position, bool rotated)
        {
            MailboxMessage_Proto data = new MailboxMessage_Proto();
            data.Function = MailboxFunction.MAILBOX_MOVE;
            data.Position = position.ToProto();
            data.Rotated = rotated;
            Debug.Log("Start send message MAILBOX MOVED");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.MAILBOX, data);
        }

        #endregion

        private void MakeBlock(bool shouldBeBlocked)
        {
            // Handlers run before IsBlocked changes, so code reading IsBlocked inside a Block
            // handler still sees the old value.
            if (Block != null)
            {
                Block(shouldBeBlocked);
            }

            IsBlocked = shouldBeBlocked;
        }

        public void MakeUpdate()
        {
            if (Update != null)
            {
                Update();
            }
        }

        public MailboxItem Clone()
        {
            // The copy starts unblocked and with no event subscribers. Letters are cloned one by
            // one, while Type is shared with the source.
            MailboxItem item = new MailboxItem();
            item.IsBlocked = false;
            List<MailboxLetter> letters = new List<MailboxLetter>(Letters.Count);
            for (int i = 0; i < Letters.Count; i++)
            {
                letters.Add(Letters[i].Clone());
            }

            item.Letters = letters;
            item.Position = new Common.Vector3(Position);
            item.Rotated = Rotated;
            item.Type = Type;
            return item;
        }
    }
}
