/*
 * In-memory order with its detail lines and payments. Totals are computed on every read from the
 * current lists, not stored. Lines and options count only when their Status equals
 * OrderStatusCode.Open (1), and payments count toward Balance only when Closed (2). GetVoidReason
 * is the only member that touches the database.
 */
using Microsoft.EntityFrameworkCore;
using POSBusiness.Helpers;
using POSData.Models;

namespace POSBusiness.Operation;

public class POSOrder
{
    public enum OrderStatusCode
    {
        Open = 1,
        Closed = 2,
        Void = 3
    }

    public decimal OrderNumber { get; set; }
    public decimal TicketNumber { get; set; }
    public DateTime OrderDate { get; set; }
    public DateTime ModifyDate { get; set; }
    public DateTime IssuedDate { get; set; }
    public int StationId { get; set; }
    public string EmployeeName { get; set; }
    public int OrderType { get; set; }
    public int OrderStatus { get; set; }
    public string OrderSrcText { get; set; }
    public string BaconNumber { get; set; }
    public string TableName { get; set; }
    public int TotalGuests { get; set; }
    public string Notes { get; set; }
    public string CustomerId { get; set; }
    public string CustomerName { get; set; }
    public string CustomerNumber { get; set; }
    public string CustomerPhoneNumber { get; set; }
    public string CustomerAddress { get; set; }
    public string CustomerEmail { get; set; }
    public decimal Amount { get; set; }
    public decimal AmountDue { get; set; }
    public decimal RoundedAmount { get; set; }
    public string DiscountDescription { get; set; }
    public decimal DiscountAmount { get; set; }
    public decimal DeliveryCharge { get; set; }
    public string SurchargeDescription { get; set; }
    public decimal SurchargeAmount { get; set; }
    public string GratuityDescription { get; set; }
    public decimal GratuityAmount { get; set; }
    public decimal Tax1Amount { get; set; }
    public decimal Tax2Amount { get; set; }
    public decimal Tax3Amount { get; set; }
    public decimal Tax4Amount { get; set; }
    public decimal ExpectedCash { get; set; }
    public string SffClave { get; set; }
    public string SffConsecutivo { get; set; }
    public POSOrderDetailList OrderDetailsList { get; set; } = new POSOrderDetailList();
    public List<POSPayment> PaymentList { get; set; } = new List<POSPayment>();
    public List<string> VoidedItems { get; set; } = new List<string>();

    /// <summary>
    /// Status 1 is both OrderStatusCode.Open and OrderDetailStatus.Normal, so lines marked Void (2)
    /// drop out of all totals below.
    /// </summary>
    private IEnumerable<POSOrderDetail> SoldLines => OrderDetailsList.Where(od => od.Status == (int)OrderStatusCode.Open);

    /// <summary>
    /// Example: a 10.00 line with an open 1.50 option and a non-open 2.00 option, discount 1 and
    /// gratuity 0, gives 10.50. Only direct options are summed, not options of options.
    /// </summary>
    public decimal SubTotal => SoldLines.Sum(od => od.ItemPrice + od.OptionList.Where(o => o.Status == (int)OrderStatusCode.Open).Sum(o => o.ItemPrice)) - DiscountAmount + GratuityAmount;
    public decimal ItemCount => SoldLines.Sum(od => od.Quantity);
    /// <summary>
    /// Example: AmountDue 50 and one closed payment of 30 with 1 surcharge gives 50 − 29 = 21. Open
    /// or void payments are ignored.
    /// </summary>
    public decimal Balance => AmountDue - PaymentList.Where(p => p.Status == (int)OrderStatusCode.Closed).Sum(p => p.AmountPaidNoSurcharge);
    /// <summary>
    /// Summed over every payment regardless of status.
    /// </summary>
    public decimal Change => PaymentList.Sum(p => p.AmountTendered - p.AmountPaid);
    /// <summary>
    /// Each tax base adds item prices of sold lines with a positive amount for that tax; option
    /// prices are not included.
    /// </summary>
    public decimal BaseAmountTax1 => SoldLines.Where(od => od.Tax1Amount > 0).Sum(od => od.ItemPrice);
    public decimal BaseAmountTax2 => SoldLines.Where(od => od.Tax2Amount > 0).Sum(od => od.ItemPrice);
    public decimal BaseAmountTax3 => SoldLines.Where(od => od.Tax3Amount > 0).Sum(od => od.ItemPrice);
    public decimal BaseAmountTax4 => SoldLines.Where(od => od.Tax4Amount > 0).Sum(od => od.ItemPrice);

    public string GetVoidReason(decimal orderNumber)
    {
        // Opens and disposes a context per call with the shared DbOptions, returning the most
        // recent reason by VoidDate, or an empty string when none exists.
        using var db = new POSDbContext(POSUtils.DbOptions);
        return db.Ordervoidlogs.Where(v => v.OrderNumber == orderNumber).OrderByDescending(v => v.VoidDate).Select(v => v.VoidReason).FirstOrDefault() ?? string.Empty;
    }

    /// <summary>
    /// Clears the flag only on top-level lines, not on their options.
    /// </summary>
    public void MarkAsClean()
    {
        foreach (var orderDetail in OrderDetailsList)
            orderDetail.MarkAsClean();
    }
}
