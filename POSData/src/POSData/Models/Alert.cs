/*
 * Plain data holder pairing an optional item id with an optional minimum quantity and a global
 * flag.
 */
namespace POSData.Models;

public partial class Alert
{
    public string Id { get; set; } = null!;

    public string? Itemid { get; set; }

    public int? MinQty { get; set; }

    public bool IsGlobal { get; set; }
}
