/*
 * Stores one store's payment-term settings: due days, discount percent and days, and end-of-month
 * flags. All of them are nullable except the name and Active, and no calculation happens here.
 */
namespace POSData.Models;

public class Term
{
    public string TermId { get; set; } = null!;
    public string StoreId { get; set; } = null!;
    public string TermName { get; set; } = null!;
    public int? TermDays { get; set; }
    public bool? EndOfMonth { get; set; }
    public decimal? DiscountPercent { get; set; }
    public int? DiscountDays { get; set; }
    public bool? DiscountEndOfMonth { get; set; }
    public bool Active { get; set; }
}
