/*
 * Scene references to the closed, open and WOOWChest objects of a chest.
 */
using UnityEngine;

public class ChestLabels : MonoBehaviour
{
    public GameObject CloseChest;
    public GameObject OpenChest;
    public GameObject WOOWChest;
}
