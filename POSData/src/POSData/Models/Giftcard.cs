/*
 * Holds one issued gift card: store, issue date, number and code, optional barcode, employee and
 * customer, recipient name, issue amount and current balance, expiry, status and void details, and
 * its payments.
 */
using System;
using System.Collections.Generic;

namespace POSData.Models;

public partial class Giftcard
{
    public string GiftcardId { get; set; } = null!;

    public string StoreId { get; set; } = null!;

    public DateTime IssueDate { get; set; }

    public decimal GiftcardNumber { get; set; }

    public string GiftcardCode { get; set; } = null!;

    public string? Barcode { get; set; }

    public string? EmployeeId { get; set; }

    public string? CustomerId { get; set; }

    public string IssueToName { get; set; } = null!;

    public decimal IssueAmount { get; set; }

    /// <summary>
    /// CurrentBalance is stored apart from IssueAmount and the Giftcardpayments list; nothing here
    /// recomputes it from them.
    /// </summary>
    public decimal CurrentBalance { get; set; }

    public DateTime? ExpirationDate { get; set; }

    /// <summary>
    /// CardStatus is a nullable int with no values defined in this type.
    /// </summary>
    public int? CardStatus { get; set; }

    public string? VoidReason { get; set; }

    public DateTime? Lastchangedate { get; set; }

    public string? Lastchangeby { get; set; }

    public virtual ICollection<Giftcardpayment> Giftcardpayments { get; set; } = new List<Giftcardpayment>();
}
