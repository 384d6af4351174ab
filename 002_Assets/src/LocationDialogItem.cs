/// <summary>
/// Dialog data for one location point, built with a general black background, along with the prefab
/// names of the two location dialogs.
/// </summary>
public class LocationDialogItem : Assets.Entities.DialogItem 
{
	public LocationDialogItem(Assets.Entities.LocationPointItem item)
	: base(true, Background.GeneralBlack)
	{
		LocationPointItem = item;
	}

	public const string DialogResearchPrefabName = "DialogLocationResearch";
	public const string DialogInProcessOrComplete = "LocationInProcessOrCompleteDialog";
	#region public field
	public Assets.Entities.LocationPointItem LocationPointItem;
	#endregion
}
