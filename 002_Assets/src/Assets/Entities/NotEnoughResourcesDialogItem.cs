/*
 * Holds the unmet requirements for the not-enough-resources dialog, its display mode and a crystal
 * price. The constructor computes that price once, so it does not follow later changes to the
 * list.
 */
using System.Collections.Generic;

namespace Assets.Entities
{
public class NotEnoughResourcesDialogItem : DialogItem 
{
    public enum NERDialogMode
    {
        Classic,
        Totem
    }

    public NotEnoughResourcesDialogItem(List<Requirement> requirementsThatNotEnough, NERDialogMode dialogMode = NERDialogMode.Classic)
        : base(true, Background.GeneralBlack)
	{
        DialogMode = dialogMode;
        CostInCrystalls = 0;

        Requirements = requirementsThatNotEnough;

        // Each RESOURCE requirement's count is converted into the admin data's crystal type and
        // added to the total. Other requirement types add nothing, so a list without resources
        // costs 0.
        for (int ii = 0; ii < Requirements.Count; ii++)
        {
            Requirement r = Requirements[ii];

            if (r.Type == RequirementType.RESOURCE)
            {
                CostInCrystalls += r.ResourceType.ConvertTo(MonoSingleton<Toolbox>.Instance.AdminData.ResourceTypes.CrystallsType, r.Count, 1d);
            }
        }
	}

	public List<Requirement> Requirements{get; private set;}

	public int CostInCrystalls {get; private set;}

    public NERDialogMode DialogMode{get; private set;}
}
}
