/*
 * Defines OrderTbl, the order header: dates, order and ticket numbers, employee, station and
 * customer, totals, order-level rates and amounts for four taxes, discount, gratuity, surcharge,
 * delivery and currency fields, and several string fields used as they stand. It owns the
 * OrderDetails and Payments collections, which both start empty, and a required Customer
 * navigation matched by CustomerId. It carries data only. Totals such as Amount, Amountdue and
 * RoundedAmount are stored values, and this class does not recompute them.
 */
namespace POSData.Models;

public partial class OrderTbl
{
    public string OrderId { get; set; } = null!;

    public string StoreId { get; set; } = null!;

    public DateTime OrderDate { get; set; }

    public DateTime? ModifyDate { get; set; }

    public DateTime? ExpOrDueDate { get; set; }

    /// <summary>
    /// OrderNumber and TicketNumber are decimals, not integers.
    /// </summary>
    public decimal OrderNumber { get; set; }

    public decimal TicketNumber { get; set; }

    public string? CustomConsecutiveNum { get; set; }

    public string EmployeeId { get; set; } = null!;

    public int StationId { get; set; }

    /// <summary>
    /// CustomerId, CustomerName and CustomerDocNumber are non-nullable but start null through
    /// null!, so they need values before any code reads them as non-null.
    /// </summary>
    public string CustomerId { get; set; } = null!;

    public string? CustomerAddressId { get; set; }

    public string CustomerName { get; set; } = null!;

    public string CustomerDocNumber { get; set; } = null!;

    public decimal Amount { get; set; }

    public decimal Amountdue { get; set; }

    public decimal RoundedAmount { get; set; }

    public decimal Tax1Rate { get; set; }

    public bool Tax1Inclusive { get; set; }

    public decimal Tax1Amount { get; set; }

    public decimal Tax2Rate { get; set; }

    public bool Tax2Inclusive { get; set; }

    public decimal Tax2Amount { get; set; }

    public decimal Tax3Rate { get; set; }

    public bool Tax3Inclusive { get; set; }

    public decimal Tax3Amount { get; set; }

    public decimal Tax4Rate { get; set; }

    public bool Tax4Inclusive { get; set; }

    public decimal Tax4Amount { get; set; }

    public int OrderStatus { get; set; }

    public string Notes { get; set; } = null!;

    public string? NodeId { get; set; }

    public string? NodeName { get; set; }

    public string? DiscountId { get; set; }

    public string? DiscountDescription { get; set; }

    public decimal DiscountAmount { get; set; }

    public decimal Discountvalue { get; set; }

    public bool Isbypercentage { get; set; }

    /// <summary>
    /// GratuityType is a plain int kept next to both GratuityAmount and GratuityPercent. The class
    /// does not enforce which of the two applies.
    /// </summary>
    public int GratuityType { get; set; }

    public decimal GratuityAmount { get; set; }

    public decimal GratuityPercent { get; set; }

    public string? GratuityDescription { get; set; }

    public string? LastChangeBy { get; set; }

    public int OrderType { get; set; }

    public string? EmployeeDriverId { get; set; }

    public bool Istaxexempt { get; set; }

    public int Totalguests { get; set; }

    public DateTime? DriverDepartureTime { get; set; }

    public DateTime? DriverArrivalTime { get; set; }

    public decimal DeliveryCharge { get; set; }

    public decimal DeliveryComp { get; set; }

    public decimal ExpectedCash { get; set; }

    /// <summary>
    /// The surcharge has a value, a percentage flag, a per-item flag and an amount, and none of
    /// these are tied together here.
    /// </summary>
    public string? SurchargeDescription { get; set; }

    public decimal SurchargeValue { get; set; }

    public bool SurchargeIsbypercentage { get; set; }

    public bool SurchargeApplyPerItem { get; set; }

    public decimal SurchargeAmount { get; set; }

    public string CurrencyCode { get; set; } = null!;

    /// <summary>
    /// CurrencyRate is a nullable string, not a number, so any arithmetic with it needs a parse,
    /// which can fail.
    /// </summary>
    public string? CurrencyRate { get; set; }

    public string? CodigoActividad { get; set; }

    /// <summary>
    /// VersionControl is a plain int, and nothing in this class changes it.
    /// </summary>
    public int VersionControl { get; set; }

    public decimal TaxExemptSales { get; set; }

    public DateTime? IssuedDate { get; set; }

    public string? Consecutivo { get; set; }

    public string? Clave { get; set; }

    public string CodigoActividadReceptor { get; set; } = null!;

    public virtual Customer Customer { get; set; } = null!;

    public virtual ICollection<OrderDetail> OrderDetails { get; set; } = new List<OrderDetail>();

    public virtual ICollection<Payment> Payments { get; set; } = new List<Payment>();
}
