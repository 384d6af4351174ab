/*
 * Holds the close button that SteleDialogController wires to Close.
 */
using UnityEngine;

public class SteleDialogView : MonoBehaviour
{
    public UIButton CloseButton;
}
