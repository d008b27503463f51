/*
 * Links a parent item id to a child Item with a quantity, plus an override price paired with a
 * UseOverridePrice flag.
 */
namespace POSData.Models;

public partial class AssociatedItem
{
    public string AssociatedItemId { get; set; } = null!;

    public string ParentItemId { get; set; } = null!;

    public string ChildItemId { get; set; } = null!;

    public decimal OverridePrice { get; set; }

    public bool UseOverridePrice { get; set; }

    public decimal Quantity { get; set; }

    /// <summary>
    /// ChildItem is non-nullable but starts as null until assigned.
    /// </summary>
    public virtual Item ChildItem { get; set; } = null!;
}
