/*
 * Wraps one selectable type entry: its button raises OnElementClicked, SetSelected shows or hides
 * the highlight and tip objects together, and Block disables the button through EnableButton.
 */
using Assets.NGUIUtils;
using System;
using UnityEngine;

public class CommunityEditTypeElementView : MonoBehaviour
{
    [SerializeField]
    private UIButton _button;
    [SerializeField]
    private GameObject _whiteThing;
    [SerializeField]
    private GameObject _tip;

    public event Action OnElementClicked;
    
    private void Awake()
    {
        // Clearing first leaves this handler as the only click delegate.
        _button.onClick.Clear();
        _button.onClick.Add(new EventDelegate(HandleOnElementClicked));
    }

    private void HandleOnElementClicked()
    {
        if (OnElementClicked != null)
        {
            OnElementClicked();
        }
    }

    public void SetSelected(bool selected)
    {
        _whiteThing.SetActive(selected);
        _tip.SetActive(selected);
    }

    public void Block(bool shouldBeBlocked)
    {
        _button.EnableButton(!shouldBeBlocked);
    }
}
