/*
 * Shows or hides the fill object of one star.
 */
using UnityEngine;

public class KitchenStarView : MonoBehaviour
{
    [SerializeField]
    private GameObject _fill;

    public void SetFilled(bool filled)
    {
        _fill.SetActive(filled);
    }
}
