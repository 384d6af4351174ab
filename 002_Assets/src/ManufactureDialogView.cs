using UnityEngine;
using Assets.Entities;

/// <summary>
/// A UI view for ManufactureDialogController.
/// </summary>
public class ManufactureDialogView : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
