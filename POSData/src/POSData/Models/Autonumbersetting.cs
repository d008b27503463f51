/*
 * Stores a per-store running decimal number with an optional description, keyed by an int Id.
 */
namespace POSData.Models;

public partial class Autonumbersetting
{
    public int Id { get; set; }

    public string StoreId { get; set; } = null!;

    public decimal Autonumber { get; set; }

    public string? Description { get; set; }
}
