/*
 * Carries one order line's display and pricing data as settable properties with no behaviour of
 * its own: name, price, quantity, four tax amounts and rates, four custom amounts, discount,
 * weight, pickup, notes and price-override fields, plus the line's option details in OptionList.
 */
using System.Windows;

namespace POS.Shared.Helpers;

public class GroupedItem
{
    public string ParentItemID { get; set; } = string.Empty;
    /// <summary>
    /// Has no initializer, so it stays null until a caller assigns a detail list.
    /// </summary>
    public POSBusiness.Operation.POSOrderDetailList OptionList { get; set; }
    public decimal Quantity { get; set; }
    public bool IsGrouped { get; set; }
    public bool HasOptions { get; set; }
    public bool IsByWeight { get; set; }
    public string ItemName { get; set; } = string.Empty;
    public decimal ItemPrice { get; set; }
    public decimal Tax1Amount { get; set; }
    public decimal Tax2Amount { get; set; }
    public decimal Tax3Amount { get; set; }
    public decimal Tax4Amount { get; set; }
    public string WeightDetails { get; set; } = string.Empty;
    public string DiscountName { get; set; } = string.Empty;
    public string ItemTaxDetails { get; set; } = string.Empty;
    public decimal Tax1Rate { get; set; }
    public decimal Tax2Rate { get; set; }
    public decimal Tax3Rate { get; set; }
    public decimal Tax4Rate { get; set; }
    public int Status { get; set; }
    public int LongDistanceType { get; set; }
    public bool PickUp { get; set; }
    /// <summary>
    /// Unlike the strings above that start empty, PickupTime, ItemNotes and PriceOverrideReason
    /// start null.
    /// </summary>
    public string PickupTime { get; set; }
    public bool IsCarryOut { get; set; }
    public int CutType { get; set; }
    public string ItemNotes { get; set; }
    public decimal Discount { get; set; }
    public decimal Custom1Amount { get; set; }
    public decimal Custom2Amount { get; set; }
    public decimal Custom3Amount { get; set; }
    public decimal Custom4Amount { get; set; }
    public string PriceOverrideReason { get; set; }
    public decimal OverridePrice { get; set; }
}
