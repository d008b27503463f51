/*
 * Plain data records for charge-account transactions, gift cards, gift-card payments, payouts and
 * refunds, with no validation and no defaults. The remaining amount on a charge-account
 * transaction is the only derived member; everything else is a settable stored value.
 */
namespace POSBusiness.Operation;

public class POSARTransaction
{
    public decimal OrderNumber { get; set; }
    public string CustomerName { get; set; }
    public DateTime TransDate { get; set; }
    public decimal PrevCustomerBalance { get; set; }
    public decimal TransAmount { get; set; }
    /// <summary>
    /// Computed on each read from the two stored amounts, so it follows any later change to either:
    /// a previous balance of 150 and a transaction of 40 give 110, and a transaction larger than
    /// the balance gives a negative value.
    /// </summary>
    public decimal AmountRemaining => PrevCustomerBalance - TransAmount;
    public int PaymentMethod { get; set; }
    public string Reference { get; set; }
}

public class POSGiftCard
{
    public string GiftCardCode { get; set; }
    public string Barcode { get; set; }
    public string IssueToName { get; set; }
    public DateTime GiftCardIssueDate { get; set; }
    public DateTime ExpirationDate { get; set; }
    public decimal IssueAmount { get; set; }
    public decimal CurrentBalance { get; set; }
}

public class POSGiftCardPayment
{
    public int PaymentMethod { get; set; }
    public decimal AmountTendered { get; set; }
    public decimal AmountPaid { get; set; }
    public string PaymentReference { get; set; }
}

public class POSPayout
{
    public decimal PayoutNumber { get; set; }
    public string EmployeeFullName { get; set; }
    public string PayOutTo { get; set; }
    public int StationId { get; set; }
    public DateTime PayoutDate { get; set; }
    public decimal Amount { get; set; }
    public string PayoutReason { get; set; }
}

public class POSRefund
{
    public decimal RefundNumber { get; set; }
    public string EmployeeFullName { get; set; }
    public int StationId { get; set; }
    public DateTime RefundDate { get; set; }
    public decimal Amount { get; set; }
    public string RefundReason { get; set; }
}
