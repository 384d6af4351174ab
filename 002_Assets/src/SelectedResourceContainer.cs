/*
 * Carries a resource type on a game object; it is set from code and hidden from the inspector.
 */
using Assets.Entities;
using UnityEngine;

public class SelectedResourceContainer : MonoBehaviour
{
    [HideInInspector]
    public ResourceType Resource;
}
