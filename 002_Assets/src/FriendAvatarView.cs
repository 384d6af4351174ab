/*
 * Fills one friend avatar widget from a FriendableItem. Each widget reference is null-checked, so
 * unassigned ones are skipped.
 */
using Assets.Entities;
using UnityEngine;

public class FriendAvatarView : MonoBehaviour {

	[Header("Containers")]
	public UIWidget		CommunityPivot;
	public GameObject	LevelContainer;
	public GameObject	NameContainer;
	public GameObject	NeedsHelpContainer;

	[Header("Data")]
	public UITexture	Avatar;
    public UILabel		Level;
	public UILabel		Name;
	public GameObject	IsNeedsHelp;

	[Header("Other")]
	public UIButton Button;
	public GameObject NoCommunityIcon;

	public void SetView(FriendableItem item, FriendAvatarController.SettingsData settings) {

		if (Avatar != null)
			Avatar.mainTexture = item.Avatar;

		// A level of zero or below is displayed as "0".
		if (Level != null)
			Level.text = item.Level > 0 ? item.Level.ToString() : "0";

		// Слишком длинные строки влияют на расположенный под ней центроид

		if (Name != null) {

			var rawName		= item.Name == null ? string.Empty : item.Name;
			// A negative NameLength disables truncation; otherwise longer names are cut and get an
			// ellipsis, e.g. limit 5 turns Wanderer into Wande..., while a name exactly 5 long
			// stays whole without one.
			var sliceToName	= settings.NameLength < 0 || rawName.Length < settings.NameLength ? rawName : rawName.Substring (0, settings.NameLength);

			Name.text 		= sliceToName + (sliceToName.Length < rawName.Length ? "..." : string.Empty);
			Name.width		= settings.NameLabelWidth;

		}

		if (IsNeedsHelp != null)
			IsNeedsHelp.SetActive (item.NeedsHelp);

	}



}
