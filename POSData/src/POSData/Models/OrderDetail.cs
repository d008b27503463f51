/*
 * Defines OrderDetail, one line of an order. It holds the item id, type, name, quantity and
 * prices, per-line state for four taxes, discount and void details, two print and two display
 * routes, and weight fields. Name, price and cost are stored on the line itself, since there is no
 * navigation to Item. Each line points back to its OrderTbl through OrderId and Order.
 */
namespace POSData.Models;

public partial class OrderDetail
{
    public string OrderDetailId { get; set; } = null!;

    public string StoreId { get; set; } = null!;

    public string OrderId { get; set; } = null!;

    public int ItemType { get; set; }

    public string ItemId { get; set; } = null!;

    public decimal Quantity { get; set; }

    public decimal Itemprice { get; set; }

    public decimal Itemcost { get; set; }

    public string ItemName { get; set; } = null!;

    public string? ItemDescription { get; set; }

    /// <summary>
    /// Each of the four taxes has an applied flag, a rate, an inclusive flag and an amount, plus a
    /// matching Exempt flag further down. Nothing here ties an amount to its rate.
    /// </summary>
    public bool Tax1applied { get; set; }

    public decimal Tax1Rate { get; set; }

    public bool Tax1Inclusive { get; set; }

    public decimal Tax1Amount { get; set; }

    public bool Tax2applied { get; set; }

    public decimal Tax2Rate { get; set; }

    public bool Tax2Inclusive { get; set; }

    public decimal Tax2Amount { get; set; }

    public bool Tax3applied { get; set; }

    public decimal Tax3Rate { get; set; }

    public bool Tax3Inclusive { get; set; }

    public decimal Tax3Amount { get; set; }

    public bool Tax4applied { get; set; }

    public decimal Tax4Rate { get; set; }

    public bool Tax4Inclusive { get; set; }

    public decimal Tax4Amount { get; set; }

    public int Status { get; set; }

    public string? DiscountName { get; set; }

    /// <summary>
    /// DiscountAmount, Discountvalue and DiscountIsbypercentage are stored side by side, and this
    /// class derives none of them from the others.
    /// </summary>
    public decimal DiscountAmount { get; set; }

    public decimal Discountvalue { get; set; }

    public bool DiscountIsbypercentage { get; set; }

    public string? VoidedBy { get; set; }

    public string? VoidedAuthorizedBy { get; set; }

    public string? VoidReason { get; set; }

    public DateTime? VoidDate { get; set; }

    /// <summary>
    /// PrintTo with Isprinted and PrintTo2 with Isprinted2 form two independent print routes.
    /// AuxDisplay, IsDisplayed and DisplayQueueId, and their 2 counterparts, do the same for
    /// displays.
    /// </summary>
    public int PrintTo { get; set; }

    public bool Isprinted { get; set; }

    public int PrintTo2 { get; set; }

    public bool Isprinted2 { get; set; }

    public string? SecName { get; set; }

    public int SortOrder { get; set; }

    public int AuxDisplay { get; set; }

    public bool IsDisplayed { get; set; }

    public string? DisplayQueueId { get; set; }

    public int AuxDisplay2 { get; set; }

    public bool IsDisplayed2 { get; set; }

    public string? DisplayQueueId2 { get; set; }

    /// <summary>
    /// ParentItemId is an optional string id, and there is no navigation for it.
    /// </summary>
    public string? ParentItemId { get; set; }

    /// <summary>
    /// OriginalItemprice and ItemScreenPrice are stored beside Itemprice as three separate prices.
    /// </summary>
    public decimal OriginalItemprice { get; set; }

    public decimal ItemScreenPrice { get; set; }

    public bool PrintOnReceipt { get; set; }

    public bool PrintLabel { get; set; }

    public bool IsEbtFoodStamp { get; set; }

    public string? CodigoCabys { get; set; }

    public bool Tax1Exempt { get; set; }

    public bool Tax2Exempt { get; set; }

    public bool Tax3Exempt { get; set; }

    public bool Tax4Exempt { get; set; }

    public DateTime? PickUpDate { get; set; }

    /// <summary>
    /// IsByWeight, TareAmount and IsManualWeight hold the weight data. TareAmount is 0 unless set.
    /// </summary>
    public bool IsByWeight { get; set; }

    public decimal TareAmount { get; set; }

    public bool IsManualWeight { get; set; }

    public virtual OrderTbl Order { get; set; } = null!;
}
