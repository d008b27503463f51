/*
 * A store's tax rate with inclusive and default flags. TaxGuid, not the int TaxId, is the key, as
 * configured in POSDbContext.
 */
namespace POSData.Models;

public class Tax
{
    public string TaxGuid { get; set; } = null!;
    public string StoreId { get; set; } = null!;
    public string TaxName { get; set; } = null!;
    public decimal TaxRate { get; set; }
    public bool TaxIsIncluded { get; set; }
    public bool Isdefault { get; set; }
    public int? TaxId { get; set; }
}
