/*
 * Component exposing the head, availability and worn item sprites of a character.
 */
using UnityEngine;

public class LocationCharacterView : MonoBehaviour
{
    public UISprite CharacterHead;
    public UISprite AvaliabilityIcon;
    
    public UISprite WearedCraftIcon;
}
