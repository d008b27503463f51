/*
 * One payment on an order; new payments default to Closed, so POSOrder.Balance counts them at
 * once.
 */
namespace POSBusiness.Operation;

public class POSPayment
{
    public int PaymentMethod { get; set; }
    public DateTime PaymentDate { get; set; }
    public int Status { get; set; } = (int)POSOrder.OrderStatusCode.Closed;
    public decimal AmountTendered { get; set; }
    public decimal AmountPaid { get; set; }
    public decimal RoundAmount { get; set; }
    public string PaymentReference { get; set; }
    public string ControlNum { get; set; }
    public string SurchargeDescription { get; set; }
    public decimal PaymentSurchargeAmount { get; set; }
    /// <summary>
    /// Example: AmountPaid 31 with a 1 surcharge gives 30 toward the balance.
    /// </summary>
    public decimal AmountPaidNoSurcharge => AmountPaid - PaymentSurchargeAmount;
}
