/*
 * Empty MonoBehaviour that adds no behavior of its own to its GameObject.
 */
using Assets.Entities;
using UnityEngine;

public class CommunityMessageMessageStateView : MonoBehaviour 
{
}
