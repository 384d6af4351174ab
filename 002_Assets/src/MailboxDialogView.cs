/*
 * Lists mailbox letters in a grid inside a dialog and forwards their button clicks outward.
 * UpdateView rebuilds the grid from scratch, one letter row per letter, subscribing to each row
 * and indexing it by letter id. Clicks from rows reach OnOkLetterClicked or OnCollectLetterClicked
 * unless Block(true) has been called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Entities;
using UnityEngine;

public class MailboxDialogView : DialogView
{
    public event Action<MailboxLetterDialogView> OnOkLetterClicked;
    public event Action<MailboxLetterDialogView> OnCollectLetterClicked;
    private GameObject _mailboxLetterPrefab;
    /// <summary>
    /// While true, row clicks are swallowed, for example while a previous request is pending.
    /// </summary>
    private bool _isBlocked;
    [SerializeField] private UIGrid _grid;
    [SerializeField] private GameObject _noLetterInfoParent;
    
    
    /// <summary>
    /// Subscribed rows, keyed by letter id. Add throws if two letters share an id.
    /// </summary>
    private Dictionary<long, MailboxLetterDialogView> _linkedLetters = new Dictionary<long, MailboxLetterDialogView>();


    private void Awake()
    {
    }

    private void OnDestroy()
    {
    }

    public void Block(bool willBeBlocked)
    {
        _isBlocked = willBeBlocked;
    }

    public void UpdateView(MailboxItem mailbox)
    {
        if (_mailboxLetterPrefab == null)
        {
            // The row prefab is loaded lazily on first use and reused afterwards.
            _mailboxLetterPrefab = Resources.Load<GameObject>("MailboxLetterDialog");
        }
        // Old rows are unsubscribed and destroyed before new ones are added, so no handler fires
        // twice.
        ClearGrid();

        var letters = mailbox.Letters;
        for (int i = 0; i < letters.Count; i++)
        {
            var createdLetterView = NGUITools.AddChild(_grid.gameObject, _mailboxLetterPrefab).GetComponent<MailboxLetterDialogView>();
            createdLetterView.SetEntireView(letters[i]);
            LinkLetterView(createdLetterView);
            createdLetterView.gameObject.SetActive(true);
        }

        // An empty mailbox shows the placeholder and hides the grid. Otherwise the reverse
        // applies.
        _noLetterInfoParent.SetActive(letters.Count == 0);
        _grid.gameObject.SetActive(!(letters.Count == 0));
        // Asks the grid to lay out its new children again.
        _grid.repositionNow = true;
    }

    private void LinkLetterView(MailboxLetterDialogView letterView)
    {
        letterView.OnOkButtonClicked += HandleOnOkLetterButtonClicked;
        letterView.OnCollectButtonClicked += HandleOnCollectLetterButtonClicked;
        _linkedLetters.Add(letterView.Letter.Id, letterView);
    }

    private void UnlinkLetterView(MailboxLetterDialogView letterView)
    {
        letterView.OnOkButtonClicked -= HandleOnOkLetterButtonClicked;
        letterView.OnCollectButtonClicked -= HandleOnCollectLetterButtonClicked; 
        _linkedLetters.Remove(letterView.Letter.Id);
    }

    private void HandleOnOkLetterButtonClicked(MailboxLetterDialogView letter)
    {
        if (_isBlocked)
        {
            return;
        }
        if (OnOkLetterClicked != null)
        {
            OnOkLetterClicked(letter);
        }
    }
    private void HandleOnCollectLetterButtonClicked(MailboxLetterDialogView letter)
    {
        if (_isBlocked)
        {
            return;
        }
        if (OnCollectLetterClicked != null)
        {
            OnCollectLetterClicked(letter);
        }
    }

    /// <summary>
    /// First unsubscribes every linked row, then destroys the grid's direct children.
    /// GetComponentsInChildren also returns the grid's own transform and deeper descendants, so the
    /// parent check keeps only the rows themselves.
    /// </summary>
    private void ClearGrid()
    {
        while (_linkedLetters.Count > 0)
        {
            //unlinking Letter removes Linked pair and this cycle will stop
            UnlinkLetterView(_linkedLetters.First().Value);
        }
        
        var createdletters = _grid.GetComponentsInChildren<Transform>(true);
        var gridTransform = _grid.transform;
        if (createdletters != null)
        {
            for (int i = 0; i < createdletters.Length; i++)
            {
                var letterGO = createdletters[i];
                if (gridTransform == letterGO.parent)
                {
                    Destroy(letterGO.gameObject);
                }
            }
        }
    }
}
