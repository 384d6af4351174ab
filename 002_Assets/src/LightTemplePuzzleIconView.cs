/*
 * Icon for one light temple puzzle. It exposes its button and main icon, holds the PuzzleItem it
 * represents, and toggles the lock and attention overlays together through ShowIcons.
 */
using Assets.Entities;
using UnityEngine;
using UnityEngine.UI;

public class LightTemplePuzzleIconView : MonoBehaviour
{
	public UIButton Button;
	public GameObject MainIcon;
	[SerializeField]
	private GameObject LockIcon;
	[SerializeField]
	private GameObject AttentionIcon;

	[HideInInspector]
	public LightTemplePuzzleItem PuzzleItem;

	public void ShowIcons(bool lockIcon, bool attentionIcon)
	{
		LockIcon.SetActive(lockIcon);
		AttentionIcon.SetActive(attentionIcon);
	}
}
