/*
 * Defines Payment, one payment against an order. It holds the method, tendered and paid amounts,
 * gratuity, rounding, surcharge, delivery comp, station, status and card type. It also holds void
 * details and free-form reference and transaction strings. It links to its OrderTbl through
 * OrderId and to a Cashier record through CashierlogId, and both navigations are declared
 * non-nullable.
 */
namespace POSData.Models;

public partial class Payment
{
    public string PaymentGuid { get; set; } = null!;

    public string OrderId { get; set; } = null!;

    public string EmployeeGuid { get; set; } = null!;

    public string Employee { get; set; } = null!;

    public string StoreId { get; set; } = null!;

    /// <summary>
    /// PaymentMethod here is an int, while the PaymentMethod class has both a string
    /// PaymentMethodGuid and an int Id.
    /// </summary>
    public int PaymentMethod { get; set; }

    /// <summary>
    /// AmountTendered and AmountPaid are stored separately, and any difference between them is not
    /// computed here.
    /// </summary>
    public decimal AmountTendered { get; set; }

    public decimal AmountPaid { get; set; }

    public DateTime PaymentDate { get; set; }

    public decimal GratuityAmount { get; set; }

    public string? PaymentRef { get; set; }

    public int StationNumber { get; set; }

    public int Status { get; set; }

    public int Cardtype { get; set; }

    public DateTime? VoidDate { get; set; }

    public string? Voidedby { get; set; }

    public string? VoidReason { get; set; }

    public string? TransDetail { get; set; }

    public string CashierlogId { get; set; } = null!;

    public string? EmvData { get; set; }

    public decimal RoundAmount { get; set; }

    public decimal SurchargeAmount { get; set; }

    public string? SurchargeDesc { get; set; }

    public decimal DeliveryComp { get; set; }

    public string ControlNum { get; set; } = null!;

    public virtual Cashier Cashierlog { get; set; } = null!;

    public virtual OrderTbl Order { get; set; } = null!;
}
