/*
 * Holds a store discount: a description, a decimal amount, an Isbypercentage flag and an active
 * flag.
 */
namespace POSData.Models;

public partial class Discount
{
    public string DiscountId { get; set; } = null!;

    public string StoreId { get; set; } = null!;

    public string DiscountDesc { get; set; } = null!;

    public decimal DiscountAmount { get; set; }

    public bool Isbypercentage { get; set; }

    public bool Active { get; set; }
}
