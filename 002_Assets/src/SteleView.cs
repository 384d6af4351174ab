/*
 * An empty MonoBehaviour for the stele view; it declares no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;

using Assets.Entities;

public class SteleView : MonoBehaviour
{
}
