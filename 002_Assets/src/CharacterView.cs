/*
 * Swaps outfit sprites on a character built from named child objects. Awake maps each outfit part
 * to a child name, then searches the hierarchy once and caches the SpriteRenderer found for each
 * part. SetCustomizeSetElement later picks the parts belonging to a body, head or legs element and
 * assigns sprites only to cached renderers. Parts whose child or renderer is missing are skipped
 * silently, so a character without a hat object ignores hat sprites. SetCustomizeSetElement
 * depends on Awake having run first, since the renderer cache is created there.
 */
using System;
using System.Collections.Generic;
using Assets.Entities;
using UnityEngine;

public class CharacterView : MonoBehaviour
{
    [Header("Common")]
    public GameObject Shadow;
    public GameObject QuestObjectPivot;
    [Header("Body pivots")]
    public Transform HeadPivotPoint;
    public Transform LegsPivotPoint;
    [HideInInspector]
    public Animator MainAnimator;
    [HideInInspector]
    public Animator QuestBubleAnimator;
    /// <summary>
    /// Child object names searched for each outfit part. If a child is renamed in the prefab, the
    /// matching string must change too, or that part stops receiving sprites.
    /// </summary>
    private static string _top = "top";
    private static string _bottom = "bottom";
    private static string _shorts = "shorts";
    private static string _hat1 = "hat";
    private static string _hat2 = "hat2";
    private static string _face1 = "faceadd";
    private static string _face2 = "faceadd2";
    private static string _legs_middle = "legs_middle";
    private static string _legsAdd = "legsadd";
    private static string _topDecor = "topadd";
    private static string _shoulder_r_1 = "shoulder_r_1";
    private static string _shoulder_r_2 = "shoulder_r_2";
    private static string _arm_r_1 = "arm_r_1";
    private static string _arm_r_2 = "arm_r_2";
    private static string _arm_l_1 = "arm_l_1";
    private static string _arm_l_2 = "arm_l_2";
    private static string _shoulder_l_1 = "shoulder_l_1";
    private static string _shoulder_l_2 = "shoulder_l_2";

    private static string _hip_l = "hip_l";
    private static string _hip_r = "hip_r";
    private static string _leg_l = "leg_l";
    private static string _leg_r = "leg_r";

    /// <summary>
    /// Built in Awake and read by the hierarchy search.
    /// </summary>
    private Dictionary<CustomizeSetType.OutfitPart, string> _partNames;
    /// <summary>
    /// Holds only the parts whose child object and SpriteRenderer were both found.
    /// </summary>
    private Dictionary<CustomizeSetType.OutfitPart, SpriteRenderer> _foundSpriteRenderers;

    public void SetCustomizeSetElement(SetElementType setElement)
    {
        // Each of the 22 mapped parts belongs to exactly one element type: 11 to BODY, 4 to HEAD
        // and 7 to LEGS. Any other element type changes nothing.
        switch (setElement.ElementType)
        {
            case ElementType.BODY:
                SetCustomizeSprite(CustomizeSetType.OutfitPart.CORPUS_TOP, setElement);
                SetCustomizeSprite(CustomizeSetType.OutfitPart.CORPUS_BOTTOM, setElement);
                SetCustomizeSprite(CustomizeSetType.OutfitPart.CORPUS_DECOR, setElement);
                SetCustomizeSprite(CustomizeSetType.OutfitPart.SHOULDER_L_1, setElement);
                SetCustomizeSprite(CustomizeSetType.OutfitPart.SHOULDER_L_2, setElement);
                SetCustomizeSprite(CustomizeSetType.OutfitPart.SHOULDER_R_1, setElement);
                SetCustomizeSprite(CustomizeSetType.OutfitPart.SHOULDER_R_2, setElement);
                SetCustomizeSprite(CustomizeSetType.OutfitPart.ARM_L_1, setElement);
                SetCustomizeSprite(CustomizeSetType.OutfitPart.ARM_L_2, setElement);
                SetCustomizeSprite(CustomizeSetType.OutfitPart.ARM_R_1, setElement);
                SetCustomizeSprite(CustomizeSetType.OutfitPart.ARM_R_2, setElement);
                break;
            case ElementType.HEAD:
                SetCustomizeSprite(CustomizeSetType.OutfitPart.HAT_1, setElement);
                SetCustomizeSprite(CustomizeSetType.OutfitPart.HAT_2, setElement);
                SetCustomizeSprite(CustomizeSetType.OutfitPart.FACE_ADD_1, setElement);
                SetCustomizeSprite(CustomizeSetType.OutfitPart.FACE_ADD_2, setElement);
                break;
            case ElementType.LEGS:
                SetCustomizeSprite(CustomizeSetType.OutfitPart.SHORTS, setElement);
                SetCustomizeSprite(CustomizeSetType.OutfitPart.LEGS_ADD, setElement);
                SetCustomizeSprite(CustomizeSetType.OutfitPart.LEGS_MIDDLE, setElement);
                SetCustomizeSprite(CustomizeSetType.OutfitPart.LEG_L, setElement);
                SetCustomizeSprite(CustomizeSetType.OutfitPart.LEG_R, setElement);
                SetCustomizeSprite(CustomizeSetType.OutfitPart.HIP_L, setElement);
                SetCustomizeSprite(CustomizeSetType.OutfitPart.HIP_R, setElement);
                break;
        }
    }

    private void SetCustomizeSprite(CustomizeSetType.OutfitPart outfitPart, SetElementType setElement)
    {
        SpriteRenderer spriteRenderer = null;
        // Parts not found in the hierarchy are skipped; found ones get whatever sprite the set
        // element provides for that part.
        if (_foundSpriteRenderers.TryGetValue(outfitPart, out spriteRenderer))
        {
            var sprite = setElement.SpritesData.GetSprite(outfitPart);
            spriteRenderer.sprite = sprite;
        }
    }

    private void Awake()
    {
        _partNames = new Dictionary<CustomizeSetType.OutfitPart, string>();
        _partNames.Add(CustomizeSetType.OutfitPart.CORPUS_BOTTOM, _bottom);
        _partNames.Add(CustomizeSetType.OutfitPart.CORPUS_TOP, _top);
        _partNames.Add(CustomizeSetType.OutfitPart.CORPUS_DECOR, _topDecor);
        _partNames.Add(CustomizeSetType.OutfitPart.SHORTS, _shorts);
        _partNames.Add(CustomizeSetType.OutfitPart.ARM_L_1, _arm_l_1);
        _partNames.Add(CustomizeSetType.OutfitPart.ARM_L_2, _arm_l_2);
        _partNames.Add(CustomizeSetType.OutfitPart.ARM_R_1, _arm_r_1);
        _partNames.Add(CustomizeSetType.OutfitPart.ARM_R_2, _arm_r_2);
        _partNames.Add(CustomizeSetType.OutfitPart.SHOULDER_L_1, _shoulder_l_1);
        _partNames.Add(CustomizeSetType.OutfitPart.SHOULDER_L_2, _shoulder_l_2);
        _partNames.Add(CustomizeSetType.OutfitPart.SHOULDER_R_1, _shoulder_r_1);
        _partNames.Add(CustomizeSetType.OutfitPart.SHOULDER_R_2, _shoulder_r_2);
        _partNames.Add(CustomizeSetType.OutfitPart.LEG_L, _leg_l);
        _partNames.Add(CustomizeSetType.OutfitPart.LEG_R, _leg_r);
        _partNames.Add(CustomizeSetType.OutfitPart.HIP_L, _hip_l);
        _partNames.Add(CustomizeSetType.OutfitPart.HIP_R, _hip_r);
        _partNames.Add(CustomizeSetType.OutfitPart.HAT_1, _hat1);
        _partNames.Add(CustomizeSetType.OutfitPart.HAT_2, _hat2);
        _partNames.Add(CustomizeSetType.OutfitPart.FACE_ADD_1, _face1);
        _partNames.Add(CustomizeSetType.OutfitPart.FACE_ADD_2, _face2);
        _partNames.Add(CustomizeSetType.OutfitPart.LEGS_ADD, _legsAdd);
        _partNames.Add(CustomizeSetType.OutfitPart.LEGS_MIDDLE, _legs_middle);
        // Runs after the name table is filled, because the search reads names from it.
        FindCustomizeSpriteLinks();
    }

    private void FindCustomizeSpriteLinks()
    {
        _foundSpriteRenderers = new Dictionary<CustomizeSetType.OutfitPart, SpriteRenderer>();
        var parent = base.transform;
        // Every enum value is looked up in the name table, so a new OutfitPart value needs an
        // entry there or the lookup throws.
        var outfitPartValues = Enum.GetValues(typeof(CustomizeSetType.OutfitPart));
        foreach (var outfitPart in outfitPartValues)
        {
            AddSpriteLinkTo(parent, (CustomizeSetType.OutfitPart)outfitPart);
        }
    }

    private void AddSpriteLinkTo(Transform parent, CustomizeSetType.OutfitPart outfitPart)
    {
        Transform foundTrans = null;
        var partName = _partNames[outfitPart];
        // A direct child of the root wins; otherwise the first match in depth-first order over the
        // children is used.
        foundTrans = FindDeepChild(parent, partName);
        if (foundTrans != null)
        {
            var foundSprite = foundTrans.GetComponent<SpriteRenderer>();
            if (foundSprite != null)
            {
                // A child without a SpriteRenderer is ignored just like a missing child.
                _foundSpriteRenderers.Add(outfitPart, foundSprite);
            }
        }
    }

    private Transform FindDeepChild(Transform parent, String name)
    {
        // Transform.Find with a plain name checks direct children only, so recursion covers deeper
        // levels, and each level checks its own children before descending.
        Transform found = parent.Find(name);
        if (found != null)
            return found;

        foreach (Transform child in parent)
        {
            found = FindDeepChild(child, name);
            if (found != null)
                return found;
        }
        return null;
    }
}
