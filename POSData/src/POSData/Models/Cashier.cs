/*
 * Holds one cashier session for a store and station: who logged in and out, when, the starting and
 * ending drawer amounts, and a long set of per-payment-type, tax and gratuity totals. Most totals
 * are nullable decimals, so a null total stays distinct from a recorded zero, while Startingamount
 * and Endingamount start at zero. Six collection navigations hang off the session, and
 * ArTransaction and Giftcardpayment point back to it through CashierlogId and a Cashierlog
 * navigation. Each collection starts as an empty list on a new instance.
 */
using System;
using System.Collections.Generic;

namespace POSData.Models;

public partial class Cashier
{
    /// <summary>
    /// Id and StoreId are non-nullable but start as null through the null-forgiving initializer, so
    /// they must be set before the object is saved or compared.
    /// </summary>
    public string Id { get; set; } = null!;

    public string StoreId { get; set; } = null!;

    /// <summary>
    /// CashierReportNum is a decimal rather than an int, like OrderNumber on ArTransaction and
    /// GiftcardNumber on Giftcard.
    /// </summary>
    public decimal CashierReportNum { get; set; }

    public string? EmployeeIdIn { get; set; }

    public string? EmployeeIdOut { get; set; }

    public int? StationId { get; set; }

    /// <summary>
    /// Both dates are nullable, so an open session can have a Logindate while Logoutdate is still
    /// null.
    /// </summary>
    public DateTime? Logindate { get; set; }

    public decimal Startingamount { get; set; }

    public DateTime? Logoutdate { get; set; }

    public decimal Endingamount { get; set; }

    public decimal? Discrepancyamount { get; set; }

    public string? Discrepancyreason { get; set; }

    public decimal? Totalcash { get; set; }

    public decimal? Totalchecks { get; set; }

    public decimal? Totalcreditcards { get; set; }

    /// <summary>
    /// Totalcustom1 through Totalcustom14 run here and Totalcustom0 sits further down, giving
    /// fifteen custom total slots, each with a matching Gratuity field.
    /// </summary>
    public decimal? Totalcustom1 { get; set; }

    public decimal? Totalcustom2 { get; set; }

    public decimal? Totalcustom3 { get; set; }

    public decimal? Totalcustom4 { get; set; }

    public decimal? Totalcustom5 { get; set; }

    public decimal? Totalcustom6 { get; set; }

    public decimal? Totalcustom7 { get; set; }

    public decimal? Totalcustom8 { get; set; }

    public decimal? Totalcustom9 { get; set; }

    public decimal? Totalcustom10 { get; set; }

    public decimal? Totalcustom11 { get; set; }

    public decimal? Totalcustom12 { get; set; }

    public decimal? Totalcustom13 { get; set; }

    public decimal? Totalcustom14 { get; set; }

    public decimal? Totalrefunds { get; set; }

    public decimal? Totalpayouts { get; set; }

    public decimal? CashdrawerMoneyIn { get; set; }

    public decimal? CashdrawerMoneyOut { get; set; }

    /// <summary>
    /// Four tax totals, TotalTax1 to TotalTax4, each nullable and independent of the others.
    /// </summary>
    public decimal? TotalTax1 { get; set; }

    public decimal? TotalTax2 { get; set; }

    public decimal? TotalTax3 { get; set; }

    public decimal? TotalTax4 { get; set; }

    public decimal? TotalcashGratuity { get; set; }

    public decimal? TotalchecksGratuity { get; set; }

    public decimal? TotalcreditcardsGratuity { get; set; }

    public decimal? TotalchargeaccountGratuity { get; set; }

    public decimal? TotalstorecreditGratuity { get; set; }

    public decimal? TotalgiftcardGratuity { get; set; }

    public decimal? Totalcustom1Gratuity { get; set; }

    public decimal? Totalcustom2Gratuity { get; set; }

    public decimal? Totalcustom3Gratuity { get; set; }

    public decimal? Totalcustom4Gratuity { get; set; }

    public decimal? Totalcustom5Gratuity { get; set; }

    public decimal? Totalcustom6Gratuity { get; set; }

    public decimal? Totalcustom7Gratuity { get; set; }

    public decimal? Totalcustom8Gratuity { get; set; }

    public decimal? Totalcustom9Gratuity { get; set; }

    public decimal? Totalcustom10Gratuity { get; set; }

    public decimal? Totalcustom11Gratuity { get; set; }

    public decimal? Totalcustom12Gratuity { get; set; }

    public decimal? Totalcustom13Gratuity { get; set; }

    public decimal? Totalcustom14Gratuity { get; set; }

    public decimal? TotalGiftcardRedemptions { get; set; }

    public decimal? Totalmoneyonhand { get; set; }

    public decimal? Grandtotalfrompayments { get; set; }

    /// <summary>
    /// IsStaffBank has a counterpart UseStaffBank flag on both Employee and EmployeePermission;
    /// this type does not read either.
    /// </summary>
    public bool IsStaffBank { get; set; }

    public string? Zreportid { get; set; }

    /// <summary>
    /// Totalcustom0 and its gratuity are declared apart from the other custom slots but follow the
    /// same nullable pattern.
    /// </summary>
    public decimal? Totalcustom0 { get; set; }

    public decimal? Totalcustom0Gratuity { get; set; }

    public decimal? TotalChargeAccount { get; set; }

    public decimal? Totalstorecredit { get; set; }

    public decimal? TotalEbt { get; set; }

    public decimal? TotalArCash { get; set; }

    public decimal? TotalArCreditcard { get; set; }

    public decimal? TotalArChecks { get; set; }

    /// <summary>
    /// These lists are created per instance, so a new session can be added to without a null check.
    /// </summary>
    public virtual ICollection<ArTransaction> ArTransactions { get; set; } = new List<ArTransaction>();

    public virtual ICollection<Giftcardpayment> Giftcardpayments { get; set; } = new List<Giftcardpayment>();

    public virtual ICollection<Opencashdrawerlog> Opencashdrawerlogs { get; set; } = new List<Opencashdrawerlog>();

    public virtual ICollection<Payment> Payments { get; set; } = new List<Payment>();

    public virtual ICollection<Payout> Payouts { get; set; } = new List<Payout>();

    public virtual ICollection<Refund> Refunds { get; set; } = new List<Refund>();
}
