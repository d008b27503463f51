/*
 * Defines Payout, one dated payout from a station, with an optional number, recipient and
 * description, an amount and void details. Unlike Payment and Opencashdrawerlog, its CashierlogId
 * and Cashierlog are nullable, so a payout can exist without a cashier record.
 */
namespace POSData.Models;

public partial class Payout
{
    public string Id { get; set; } = null!;

    public string? StoreId { get; set; }

    public decimal? PayoutNumber { get; set; }

    public DateTime Payoutdate { get; set; }

    public string? EmployeeId { get; set; }

    public int StationId { get; set; }

    public string? Payoutto { get; set; }

    public string? Payoutdescription { get; set; }

    public decimal Amount { get; set; }

    public bool Isvoided { get; set; }

    public string? Voidreason { get; set; }

    public DateTime? VoidDate { get; set; }

    public string? CashierlogId { get; set; }

    public virtual Cashier? Cashierlog { get; set; }
}
