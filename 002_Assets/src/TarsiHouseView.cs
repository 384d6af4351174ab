/*
 * Holds inspector references to the house's animator and its chest slot views.
 */
using UnityEngine;
using System.Collections.Generic;

public class TarsiHouseView : MonoBehaviour
{
    public Animator Animator;
    public List<TrasiHouseSlotView> Slots;
}
