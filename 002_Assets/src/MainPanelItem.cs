/*
 * Item whose GetController returns a new MainPanelController on each call.
 */
using Assets.Arch.Mvc;
using UnityEngine;

public class MainPanelItem : Item
{
    public MainPanelController GetController()
    {
        return new MainPanelController(this);
    }
}
