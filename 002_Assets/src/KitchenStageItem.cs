/*
 * Holds the player's current kitchen stage: its type id, its start time, whether the new-stage
 * text was read, and the KitchenStageType resolved from admin data. PreviousStageType steps back
 * one place in the admin list of stage types and wraps around at the start.
 */
using Assets.Arch.Mvc;
using Assets.Common;
using System;

public class KitchenStageItem : Item
{
    public KitchenStageItem(Assets.Entities.KitchenStageItem_Proto proto)
    {
        if (proto == null)
        {
            Assets.Entities.SystemInformationController.Debug("KitchenStageItem ctor have input KitchenStageItem_Proto == null");
            // A null proto is logged and leaves every property at its default, including a null
            // KitchenStageType.
            return;
        }
        TypeId = proto.TypeId;
        StartTime = proto.StartTime;

        // List.Find returns null when no stage type has this id.
        KitchenStageType = Assets.Entities.MonoSingleton<Assets.Entities.Toolbox>.Instance.AdminData.KitchenStageTypes.Find(krt => krt.Id == TypeId);
        PlayerHaveReadNewStageText = proto.PlayerHaveReadNewStageText;
    }

    public int TypeId { get; private set; }
    public Assets.Entities.KitchenStageType KitchenStageType { get; private set; }
    public int StartTime { get; set; }
    public bool PlayerHaveReadNewStageText { get; set; }
    public Assets.Entities.KitchenStageType PreviousStageType
    {
        get
        {
            var types = Assets.Entities.MonoSingleton<Assets.Entities.Toolbox>.Instance.AdminData.KitchenStageTypes;
            // IndexOf goes through KitchenStageType.Equals, which compares Ids.
            int index = types.IndexOf(KitchenStageType);
            if (index == -1)
            {
                Assets.Entities.SystemInformationController.Debug("Cannot find stage type with Id: " + TypeId);
                return null;
            }
            index--;
            // Wraps from the first stage to the last: with three types and the current one at
            // index 0, the index becomes -1 and then 2.
            if (index < 0)
            {
                index = types.Count - 1;
            }
            else if (index >= types.Count)
            {
                index = 0;
            }
            return types[index];
        }
    }
}
