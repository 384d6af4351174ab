/*
 * A selectable character entry in a list. SetView binds a character and shows its world-map
 * sprite, a click passes that character to OnCharacterButtonClicked, and separate toggles show the
 * selection marker and the new-item circle. Clear unbinds the character and listener and hides the
 * object so it can be reused.
 */
using System;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class CustomizeCharacterButtonView : MonoBehaviour
{
    [SerializeField]
    private UISprite _characterSprite;

    [SerializeField]
    private GameObject _selectSprite;

    [SerializeField]
    private GameObject _newItemCircle;

    public UIButton CharacterButton { get; private set; }

    public CharacterItem Character { get; private set; }

    public Action<CharacterItem> OnCharacterButtonClicked;

    private void Awake()
    {
        // CharacterButton is only assigned here, so Block depends on Awake having run first.
        this.CharacterButton = base.GetComponent<UIButton>();
        this.CharacterButton.onClick.Add(new EventDelegate(new EventDelegate.Callback(this.HandleOnCharacterButtonClicked)));
    }

    public void SetView(CharacterItem character)
    {
        this.Character = character;
        this._characterSprite.SetSprite(character.CharacterType.SpriteForWorldMap);
    }

    public void SetActive(bool active)
    {
        this.gameObject.SetActive(active);
    }

    public void SetNewItems(bool hasNewItem)
    {
        if (hasNewItem)
        {
            this._newItemCircle.SetActive(true);
            return;
        }
        this._newItemCircle.SetActive(false);
    }

    private void HandleOnCharacterButtonClicked()
    {
        MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
        // A click before SetView or after Clear does nothing, because both a character and a
        // listener are required.
        if (this.OnCharacterButtonClicked != null && this.Character != null)
        {
            this.OnCharacterButtonClicked(this.Character);
        }
    }

    public void Clear()
    {
        this.Character = null;
        // Dropping the listener stops a reused button from calling the previous owner's handler.
        this.OnCharacterButtonClicked = null;
        this.SetActive(false);
    }

    public void Block(bool willBeBlocked)
    {
        this.CharacterButton.EnableButton(!willBeBlocked, true);
    }

    public void SetActiveSelectSprite(bool active)
    {
        this._selectSprite.SetActive(active);
    }
}
