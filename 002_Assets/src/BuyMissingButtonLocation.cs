/*
 * Component holding the crystal count label and the action buttons for the inspector.
 */
using UnityEngine;

public class BuyMissingButtonLocation : MonoBehaviour
{
    public UILabel CrystalsCount;
    public UIButton DoActionButton;
    public UIButton AcceptActionButton;
}
