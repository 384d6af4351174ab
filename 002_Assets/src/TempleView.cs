/*
 * Unity component exposing one scene object reference, Gost.
 */
using UnityEngine;
using Assets.Entities;
using Assets.Arch.Events;

public class TempleView : MonoBehaviour {

	public GameObject Gost;
}
