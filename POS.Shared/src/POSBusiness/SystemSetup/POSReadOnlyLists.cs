/*
 * Read-only lookup rows for payment methods, order types and denomination counts.
 */
namespace POSBusiness.SystemSetup;

public class POSReadOnlyPaymentMethod
{
    public int PaymentMethodNumber { get; set; }
    public string Description { get; set; }
    public bool PreventOvertendering { get; set; }
}

public class POSReadOnlyOrderType
{
    public int OrderTypeNumber { get; set; }
    public string Description { get; set; }
    public string CustomName { get; set; }
}

public class POSReadOnlyCurrency
{
    public decimal CurrencyAmount { get; set; }
    public int Count { get; set; }
    /// <summary>
    /// Value of one denomination count: 20 × 3 gives 60, and 0.25 × 8 gives 2.
    /// </summary>
    public decimal TotalAmount => CurrencyAmount * Count;
}
