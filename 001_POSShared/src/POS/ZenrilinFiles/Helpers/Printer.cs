using System.Windows;

namespace POS.Shared.Helpers;

public class GroupedItem
{
    public string ParentItemID { get; set; } = string.Empty;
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
}
