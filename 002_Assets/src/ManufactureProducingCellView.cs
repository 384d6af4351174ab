/*
 * Inspector-filled view of one producing cell: a working-mode product sprite, plus buying-mode
 * buttons, cost label and paid or free widgets.
 */
using UnityEngine;

/// <summary>
/// A UI view for ManufactureProducing.cs.
/// </summary>
public class ManufactureProducingCellView : MonoBehaviour
{

    [Header("Working mode")]
    public UISprite ProducingProduct;

    [Header("Buying mode")]
    [Header("Buttons")]
    public UIButton BuyingState;

    public UIButton AcceptBuyingState;

    [Header("Data")]
    public UILabel BuyThisCellCost;
    public UIWidget BuyWidget;
    public UIWidget GetForFreeWidget;
}
