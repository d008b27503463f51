/*
 * Records one payment against a gift card, with tendered and paid amounts, date, station, method,
 * void flag and change audit, linked to a required Giftcard and an optional Cashier session.
 */
using System;

namespace POSData.Models;

public partial class Giftcardpayment
{
    public string PaymentId { get; set; } = null!;

    public string GiftcardId { get; set; } = null!;

    public string EmployeeId { get; set; } = null!;

    public int? Station { get; set; }

    public int? Paymentmethod { get; set; }

    public decimal Amounttendered { get; set; }

    public decimal Amountpaid { get; set; }

    public DateTime Paymentdate { get; set; }

    public string? Paymentreference { get; set; }

    public bool Isvoided { get; set; }

    public string? Lastchangeby { get; set; }

    public DateTime? Lastchangedate { get; set; }

    /// <summary>
    /// CashierlogId is nullable, so a payment may exist with no Cashierlog set.
    /// </summary>
    public string? CashierlogId { get; set; }

    public string? ControlNum { get; set; }

    public virtual Cashier? Cashierlog { get; set; }

    public virtual Giftcard Giftcard { get; set; } = null!;
}
