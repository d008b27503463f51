/*
 * Defines Ordervoidlog, a record of one voided order: an optional order number and store, plus who
 * voided it, why and when.
 */
namespace POSData.Models;

public partial class Ordervoidlog
{
    public string Id { get; set; } = null!;

    public decimal? OrderNumber { get; set; }

    public string? StoreId { get; set; }

    public string VoidedBy { get; set; } = null!;

    public string VoidReason { get; set; } = null!;

    public DateTime VoidDate { get; set; }
}
