using UnityEngine;

/// <summary>
/// A UI view for ManufactureProducible.cs.
/// </summary>
public class ManufactureProducibleGridItemView : MonoBehaviour
{
    public UISprite Icon;
    public GameObject LockSprite;
}
