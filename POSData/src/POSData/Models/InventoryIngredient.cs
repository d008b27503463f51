/*
 * Links a parent item id to a child Item with a decimal quantity and yield.
 */
namespace POSData.Models;

public partial class InventoryIngredient
{
    public string InventoryIngredientId { get; set; } = null!;

    public string ParentItemId { get; set; } = null!;

    public string ChildItemId { get; set; } = null!;

    public decimal Quantity { get; set; }

    public decimal Yield { get; set; }

    /// <summary>
    /// ChildItem is required but starts as null until assigned.
    /// </summary>
    public virtual Item ChildItem { get; set; } = null!;
}
