/*
 * Carries one cashier session: who opened and closed it, the starting and added cash, the counted
 * money, a total per payment method, taxes and gratuities. Most members are stored values set by
 * callers. Two totals are derived on every read from the stored ones, so they stay current after
 * any field changes.
 */
namespace POSBusiness.SystemSetup;

public class POSCashier
{
    public decimal ReportNumber { get; set; }
    public bool IsStaffBank { get; set; }
    public int StationId { get; set; }
    public string EmployeeLogInFullName { get; set; }
    public string EmployeeLogOutFullName { get; set; }
    /// <summary>
    /// Nullable, so a session with no recorded log-in or log-out time holds null here.
    /// </summary>
    public DateTime? CashierLogInDate { get; set; }
    public DateTime? CashierLogOutDate { get; set; }
    public decimal StartingAmount { get; set; }
    public decimal AdditionalCash { get; set; }
    public decimal GrandTotalFromPayments { get; set; }
    public decimal TotalMoneyOnHand { get; set; }
    /// <summary>
    /// Stored, not derived from the totals. The tests pair 363 on hand and 370 expected with -7,
    /// which prints as short; a positive amount prints as over.
    /// </summary>
    public decimal DiscrepancyAmount { get; set; }
    public string DiscrepancyReason { get; set; }
    public decimal TotalCash { get; set; }
    public decimal TotalChecks { get; set; }
    public decimal TotalCreditCards { get; set; }
    public decimal TotalChargeAccount { get; set; }
    public decimal TotalEBT { get; set; }
    public decimal TotalCustom0 { get; set; }
    public decimal TotalCustom1 { get; set; }
    public decimal TotalCustom2 { get; set; }
    public decimal TotalCustom3 { get; set; }
    public decimal TotalCustom4 { get; set; }
    public decimal TotalCustom5 { get; set; }
    public decimal TotalCustom6 { get; set; }
    public decimal TotalCustom7 { get; set; }
    public decimal TotalCustom8 { get; set; }
    public decimal TotalCustom9 { get; set; }
    public decimal TotalCustom10 { get; set; }
    public decimal TotalAR_Cash { get; set; }
    public decimal TotalARChecks { get; set; }
    public decimal TotalARCreditCards { get; set; }
    public decimal TotalPayOuts { get; set; }
    public decimal TotalRefunds { get; set; }
    public decimal TotalCashDrawerIn { get; set; }
    public decimal TotalCashDrawerOut { get; set; }
    public decimal TotalGiftCardsIssued { get; set; }
    public decimal TotalGiftCardRedemptions { get; set; }
    public decimal TotalTax1 { get; set; }
    public decimal TotalTax2 { get; set; }
    public decimal TotalTax3 { get; set; }
    public decimal TotalTax4 { get; set; }
    public decimal TotalCashGratuity { get; set; }
    public decimal TotalChecksGratuity { get; set; }
    public decimal TotalCreditCardsGratuity { get; set; }
    public decimal TotalGiftCardGratuity { get; set; }
    public decimal TotalChargeAccountGratuity { get; set; }
    public decimal TotalCustom0Gratuity { get; set; }
    public decimal TotalCustom1Gratuity { get; set; }
    public decimal TotalCustom2Gratuity { get; set; }
    public decimal TotalCustom3Gratuity { get; set; }
    public decimal TotalCustom4Gratuity { get; set; }
    public decimal TotalCustom5Gratuity { get; set; }
    public decimal TotalCustom6Gratuity { get; set; }
    public decimal TotalCustom7Gratuity { get; set; }
    public decimal TotalCustom8Gratuity { get; set; }
    public decimal TotalCustom9Gratuity { get; set; }
    public decimal TotalCustom10Gratuity { get; set; }

    /// <summary>
    /// Sums all sixteen gratuity fields: cash, checks, cards, gift cards, charge accounts and the
    /// eleven custom methods. For example, cash 4 plus cards 6 gives 10.
    /// </summary>
    public decimal TotalGratuities => TotalCashGratuity + TotalChecksGratuity + TotalCreditCardsGratuity + TotalGiftCardGratuity + TotalChargeAccountGratuity
        + TotalCustom0Gratuity + TotalCustom1Gratuity + TotalCustom2Gratuity + TotalCustom3Gratuity + TotalCustom4Gratuity + TotalCustom5Gratuity
        + TotalCustom6Gratuity + TotalCustom7Gratuity + TotalCustom8Gratuity + TotalCustom9Gratuity + TotalCustom10Gratuity;

    /// <summary>
    /// Starting cash plus payments and charge-account collections, minus payouts and refunds, plus
    /// drawer-in less drawer-out, plus gift cards issued. Gratuities, taxes, the per-method totals
    /// and TotalMoneyOnHand do not enter it. For example, 100 + 280 + 15 - 20 - 5 = 370.
    /// </summary>
    public decimal TotalMoneyExpected => StartingAmount + GrandTotalFromPayments + TotalAR_Cash + TotalARChecks + TotalARCreditCards
        - TotalPayOuts - TotalRefunds + TotalCashDrawerIn - TotalCashDrawerOut + TotalGiftCardsIssued;
}
