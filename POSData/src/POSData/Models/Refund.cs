/*
 * Records a refund against an order, referenced by its number, along with the amount, reason,
 * employee and station. A voided refund keeps its row, flagged by Isvoided with an optional void
 * date and reason.
 */
using System;

namespace POSData.Models;

public class Refund
{
    public string Id { get; set; } = null!;
    public string? StoreId { get; set; }
    public decimal? RefundNumber { get; set; }
    public string OrderNumber { get; set; } = null!;
    public DateTime Refunddate { get; set; }
    public string EmployeeId { get; set; } = null!;
    public int StationId { get; set; }
    public string Refundreason { get; set; } = null!;
    public decimal Amountrefunded { get; set; }
    public int? Refundmethod { get; set; }
    public bool Isvoided { get; set; }
    public DateTime? VoidDate { get; set; }
    public string? Voidreason { get; set; }
    public string? CashierlogId { get; set; }

    /// <summary>
    /// Optional link to a Cashier, matched to CashierlogId by the navigation-name-plus-Id
    /// convention; a null CashierlogId leaves it empty.
    /// </summary>
    public virtual Cashier? Cashierlog { get; set; }
}
