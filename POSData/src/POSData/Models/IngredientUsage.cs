/*
 * Logs a quantity and waste figure for one ingredient used by a main item, both named as strings
 * rather than ids, with an optional date.
 */
namespace POSData.Models;

public partial class IngredientUsage
{
    public string Id { get; set; } = null!;

    public string StoreId { get; set; } = null!;

    public string MainItemName { get; set; } = null!;

    public string IngredientName { get; set; } = null!;

    public decimal Quantity { get; set; }

    public decimal Waste { get; set; }

    public DateTime? DateUsed { get; set; }
}
