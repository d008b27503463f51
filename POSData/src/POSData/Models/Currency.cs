/*
 * Pairs a currency id with a store and an optional decimal amount.
 */
namespace POSData.Models;

public partial class Currency
{
    public string CurrencyId { get; set; } = null!;

    public string StoreId { get; set; } = null!;

    public decimal? CurrencyAmount { get; set; }
}
