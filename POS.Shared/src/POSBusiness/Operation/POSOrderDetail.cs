/*
 * One order line. Options are the same type nested in OptionList, forming a tree. IsDirty is set
 * only by assigning a new OptionList and cleared only by MarkAsClean, so edits to the existing
 * list leave it unchanged.
 */
namespace POSBusiness.Operation;

public class POSOrderDetail
{
    public string OrderDetailId { get; set; }
    public string ParentItemID { get; set; }
    public string ItemName { get; set; }
    public string SecLanguageName { get; set; }
    public decimal ItemPrice { get; set; }
    /// <summary>
    /// The defaults make a new line quantity 1 with Status 1, which equals OrderStatusCode.Open, so
    /// POSOrder counts it as sold at once.
    /// </summary>
    public decimal Quantity { get; set; } = 1;
    public int Status { get; set; } = 1;
    public int Level { get; set; }
    public int PrintTo { get; set; }
    public int PrintTo2 { get; set; }
    public bool IsPrinted { get; set; }
    public bool IsPrinted2 { get; set; }
    public bool ItemKitchenCoordination { get; set; }
    public bool IsByWeight { get; set; }
    public string WeightDetails { get; set; }
    public string DiscountName { get; set; }
    public decimal Discount { get; set; }
    public decimal Tax1Amount { get; set; }
    public decimal Tax2Amount { get; set; }
    public decimal Tax3Amount { get; set; }
    public decimal Tax4Amount { get; set; }
    public decimal Tax1Rate { get; set; }
    public decimal Tax2Rate { get; set; }
    public decimal Tax3Rate { get; set; }
    public decimal Tax4Rate { get; set; }
    public string ItemTaxDetails { get; set; }
    public string ItemNotes { get; set; }
    public int LongDistanceType { get; set; }
    public bool PickUp { get; set; }
    public string PickupTime { get; set; }
    public bool IsCarryOut { get; set; }
    public int CutType { get; set; }
    public decimal Custom1Amount { get; set; }
    public decimal Custom2Amount { get; set; }
    public decimal Custom3Amount { get; set; }
    public decimal Custom4Amount { get; set; }
    public string PriceOverrideReason { get; set; }
    public decimal OverridePrice { get; set; }
    public int CategoryID { get; set; }
    public string CategoryText { get; set; }
    /// <summary>
    /// Defaults to true, so a line is whole unless code marks it otherwise.
    /// </summary>
    public bool IsWhole { get; set; } = true;
    public string GroupingText { get; set; }
    public string PortionText { get; set; }
    public bool IsDirty { get; private set; }

    private POSOrderDetailList optionList = new POSOrderDetailList();
    public POSOrderDetailList OptionList
    {
        get => optionList;
        // Assigning a list marks the line dirty even when the same list is assigned again.
        set
        {
            optionList = value;
            IsDirty = true;
        }
    }

    public void MarkAsClean() => IsDirty = false;
}

/// <summary>
/// Named list type used for both order lines and nested options.
/// </summary>
public class POSOrderDetailList : List<POSOrderDetail>
{
}
