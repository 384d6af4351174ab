/*
 * Drives the small gift panel where the player picks how many units of one resource to offer the
 * altar. Fill stores the resource first and then sets Count. The Count setter clamps the number,
 * switches the plus, minus and gift buttons, and shows the count and the energy the gift would
 * add. Block records a flag that the Count setter also reads when enabling the gift button, so a
 * block stays in effect through later count changes.
 */
using Assets.Entities;
using Assets.GUIUtils;
using Assets.NGUIUtils;
using UnityEngine;

[RequireComponent(typeof(DoTweenTranslate))]
public class AltarDialogGiftSubmenuView : MonoBehaviour
{
    /// <summary>
    /// Lowest count the setter allows; any value at or below it is raised to it and the minus
    /// button is disabled.
    /// </summary>
    public const int MinCountValue = 1;

    [Header("General")]
    public UILocalize TitleLabel;
    public UISprite ItemIcon;
    public UILabel CountOfItemsLabel;
    public UILabel EnergyCountLabel;

    [Header("Buttons")]
    public UIButton MakeGiftButton;
    public UIButton PlusButton;
    public UIButton MinusButton;

    [Header("Scripts")]
    public DoTweenTranslate TranslateScript;

    public ResourceItem SelectedResource { get; private set; }

    private bool _isBlocked = false;
    private int _count = 0;
    public int Count
    {
        get { return _count; }
        set
        {
            bool enableMinus = true;
            bool enablePlus = true;
            int resultValue = value;
            if (value <= MinCountValue)
            {
                resultValue = MinCountValue;

                enableMinus = false;
            }

            if (SelectedResource != null)
            {
                // The upper limit is the smaller of the owned amount and the type's
                // MaxCountInRoadsideShop; owning 5 with a limit of 3 gives 3, so setting 4 stores
                // 3 and disables plus.
                int maximumCount = SelectedResource.Count
                    > SelectedResource.ResourceType.MaxCountInRoadsideShop
                    ? SelectedResource.ResourceType.MaxCountInRoadsideShop : SelectedResource.Count;
                if (value >= maximumCount)
                {
                    resultValue = maximumCount;

                    enablePlus = false;
                }
            }


            var altar = Toolbox.Instance.DynamicData.AltarItem;

            //! Button enabling fucntionality for Energy 
            var energy = (SelectedResource != null) ? (float) (altar.GetEnergyFromResource(SelectedResource.ResourceType) * resultValue) : 0;
            var newOwnEnergyLevel = altar.OwnProgressCapacityPercents + energy;
            // Once the altar's own progress has reached MaxEnergyValue, a count that would push it
            // higher is refused: the previous count is kept, plus is disabled and the gift button
            // stays off.
            var isFullCapacityAchieved = altar.OwnProgressCapacityPercents >= AltarType.MaxEnergyValue;
            if (isFullCapacityAchieved)
            {
                if (newOwnEnergyLevel > AltarType.MaxEnergyValue)
                {
                    resultValue = _count;
                    enablePlus = false;
                }
            }


            _count = resultValue;

            MinusButton.EnableButton(enableMinus, true);
            PlusButton.EnableButton(enablePlus, true);
            // The gift button needs a positive requested value, capacity below full and no block.
            MakeGiftButton.EnableButton(value > 0 && !isFullCapacityAchieved && !_isBlocked, true);

            CountOfItemsLabel.text = _count.ToString();

            if (SelectedResource != null)
            {
                EnergyCountLabel.text = Mathf.RoundToInt(energy * 100).ToString();
            }
            else
            {
                EnergyCountLabel.text = "0";
            }
        }
    }

    public void Fill(ResourceItem typeToFill, int count)
    {
        SelectedResource = typeToFill;
        // SelectedResource must be set before Count so the setter clamps against the new
        // resource's limits.
        Count = count;

        if (typeToFill != null)
        {
            ItemIcon.SetSprite(typeToFill.ResourceType.PrefabForUIName);
            TitleLabel.key = typeToFill.ResourceType.Name;
            // Turning the localize component off and on makes it run its enable handling again, so
            // the new key is shown.
            TitleLabel.enabled = false;
            TitleLabel.enabled = true;
        }
        else 
        {
            // With a null resource the setter above applied only the lower bound, since the upper
            // limit is skipped without a resource; blocking then disables all three buttons.
            Block(true); 
        }
    }

    public void Block(bool willBeBlocked)
    {
        _isBlocked = willBeBlocked;

        // Unblocking enables all three buttons at once; setting Count again reapplies the
        // per-count limits.
        bool value = !willBeBlocked;

        MakeGiftButton.EnableButton(value, true);
        MinusButton.EnableButton(value, true);
        PlusButton.EnableButton(value, true);
    }
}
