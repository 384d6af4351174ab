/*
 * Holds the totem's full view, returned by TotemController.TotemFullView.
 */
using UnityEngine;

public class TotemView : MonoBehaviour
{
    public TotemFullView FullTotemView;
}
