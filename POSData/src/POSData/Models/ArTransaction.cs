/*
 * Holds one transaction on a customer's account: who, where and when it happened, the balance and
 * amount figures, and an optional link to the Cashier session it was recorded under.
 */
namespace POSData.Models;

public partial class ArTransaction
{
    public string TransId { get; set; } = null!;

    public DateTime TransDate { get; set; }

    public int? Station { get; set; }

    public string? EmployeeId { get; set; }

    public string? Employee { get; set; }

    public string? CustomerId { get; set; }

    public string? CustomerName { get; set; }

    public int? TransType { get; set; }

    public int? Paymentmethod { get; set; }

    public decimal? OrderNumber { get; set; }

    /// <summary>
    /// These four figures are non-nullable decimals, so they start at zero on a new instance.
    /// </summary>
    public decimal PrevCustBalance { get; set; }

    public decimal OrderAmount { get; set; }

    public decimal TransAmount { get; set; }

    public decimal AmountRemaining { get; set; }

    public string? Reference { get; set; }

    public string? ControlNum { get; set; }

    /// <summary>
    /// CashierlogId pairs with the Cashierlog navigation below, and Cashier holds a matching
    /// ArTransactions collection.
    /// </summary>
    public string? CashierlogId { get; set; }

    public virtual Cashier? Cashierlog { get; set; }
}
