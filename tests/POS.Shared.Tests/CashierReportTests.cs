/*
 * Tests the cashier liability, closing and opening reports and the gratuity summary printed by
 * PrintHelper. Each test calls Store.Open, prints, then reads the receipt printer's output through
 * Store.Printed and looks for rows built by Line. Log supplies one session whose money figures
 * agree with each other, so the expected totals can be checked by hand.
 */
using POS.Shared.Helpers;
using POSBusiness.Helpers;
using POSBusiness.SystemSetup;

namespace POS.Shared.Tests;

public class CashierReportTests
{
    /// <summary>
    /// Right-aligns the amount, formatted with two decimals and group separators, so that label and
    /// amount fill 42 characters. For example, "Payouts:" is 8 characters, so -20 becomes "-20.00"
    /// padded to 34. A row longer than 42 characters is not cut.
    /// </summary>
    static string Line(string label, decimal amount) => label + amount.ToString("n2").PadLeft(42 - label.Length);

    /// <summary>
    /// Expected money traces to 100 + 280 + 15 - 20 - 5 = 370. With 363 on hand, the discrepancy of
    /// -7 agrees, and gratuities 4 + 6 give the total of 10.
    /// </summary>
    static POSCashier Log() => new()
    {
        ReportNumber = 12, StationId = 1, EmployeeLogInFullName = "Maria Lopez", EmployeeLogOutFullName = "Maria Lopez",
        CashierLogInDate = new DateTime(2026, 12, 10, 8, 0, 0), CashierLogOutDate = new DateTime(2026, 12, 10, 16, 0, 0),
        StartingAmount = 100m, GrandTotalFromPayments = 280m, TotalAR_Cash = 15m, TotalPayOuts = 20m, TotalRefunds = 5m,
        TotalCash = 180m, TotalChecks = 30m, TotalCreditCards = 50m, TotalCustom0 = 20m, TotalMoneyOnHand = 363m,
        DiscrepancyAmount = -7m, DiscrepancyReason = "Short change", TotalTax1 = 12.50m, TotalCashGratuity = 4m, TotalCreditCardsGratuity = 6m
    };

    [Fact]
    public void LiabilityReportPrintsExpectedMoneyPaymentsByMethodAndGratuities()
    {
        Store.Open();
        // The checks label is taken from this payment method's description, so the report shows
        // "Total Cheque:".
        POSUtils.PaymentMethods[1].Description = "Cheque";

        PrintHelper.PrintCashierLiabilityReport(Log());

        string report = Store.Printed(Store.Receipt);
        Assert.Contains("CASHIER LIABILITY REPORT", report);
        Assert.Contains(Line("Register Start Amount:", 100m), report);
        Assert.Contains(Line("Payouts:", -20m), report);
        Assert.Contains(Line("Total Money Expected:", 370m), report);
        Assert.Contains(Line("Total Cash:", 180m), report);
        Assert.Contains(Line("Total Cheque:", 30m), report);
        Assert.Contains(Line("Total Cards:", 50m), report);
        Assert.Contains(Line("Total Voucher:", 20m), report);
        Assert.Contains("GRATUITY SUMMARY", report);
        Assert.Contains(Line("Total Gratuity:", 10m), report);
        Assert.EndsWith(RawPrinterHelper.LineFeed(3) + RawPrinterHelper.PartialCutEPSON, report);
    }

    [Fact]
    public void OutReportPrintsNetCashToWithdrawTaxesAndOverShort()
    {
        Store.Open();
        var log = Log();

        string text = PrintHelper.PrintCashierOutReport(log);

        string report = Store.Printed(Store.Receipt);
        Assert.Contains(text, report);
        Assert.Contains("CASHIER CLOSING REPORT", report);
        Assert.Contains(Line("Net From Register:", 370m), report);
        Assert.Contains(Line("Total Check:", 30m), report);
        Assert.Contains(Line("Total Voucher:", 20m), report);
        Assert.Contains(Line("Total On Hand:", 363m), report);
        // 80 matches total cash of 180 less the 100 start amount.
        Assert.Contains(Line("Cash To Withdraw:", 80m), report);
        Assert.Contains("Sales Tax: 12.50", report);
        Assert.Contains(RawPrinterHelper.EmphasizedOn + Line("Register Short:", -7m), report);
        Assert.Contains("Short change", report);
        // A positive discrepancy should switch the label to Register Over; this check uses the
        // returned text instead of the printer output.
        log.DiscrepancyAmount = 3m;
        Assert.Contains(Line("Register Over:", 3m), PrintHelper.PrintCashierOutReport(log));
    }

    [Fact]
    public void InReportPrintsTheMoneyCountAndStartAmount()
    {
        Store.Open();
        POSUtils.CurrencyList = new List<POSReadOnlyCurrency> { new() { CurrencyAmount = 20m, Count = 3 }, new() { CurrencyAmount = 0.25m, Count = 8 } };

        // The counted 20 × 3 = 60 and 0.25 × 8 = 2, plus 5.50 additional cash, equal the 67.50
        // start amount.
        PrintHelper.PrintCashierInReport(new POSCashier { EmployeeLogInFullName = "Maria Lopez", StationId = 1, CashierLogInDate = DateTime.Now, AdditionalCash = 5.50m, StartingAmount = 67.50m });

        string report = Store.Printed(Store.Receipt);
        Assert.Contains("CASHIER IN", report);
        Assert.Contains("Started By: Maria Lopez", report);
        Assert.Contains(Line("20.00 X 3", 60m), report);
        Assert.Contains(Line("0.25 X 8", 2m), report);
        Assert.Contains(Line("Additional Cash", 5.50m), report);
        Assert.Contains(Line("Register Start Amount:", 67.50m), report);
    }

    [Fact]
    public void GratuitySummaryListsEachMethodsGratuityAndTheTotal()
    {
        Store.Open();
        POSUtils.PaymentMethods[1].Description = "Cheque";

        // 4 + 2.50 + 6 + 3 + 1.50 = 17; the checks line again follows the renamed description.
        string summary = PrintHelper.GratuitySummary(new POSCashier { TotalCashGratuity = 4m, TotalChecksGratuity = 2.50m, TotalCreditCardsGratuity = 6m, TotalChargeAccountGratuity = 3m, TotalCustom0Gratuity = 1.50m });

        Assert.Contains("GRATUITY SUMMARY", summary);
        Assert.Contains(Line("Cash Gratuity:", 4m), summary);
        Assert.Contains(Line("Cheque Gratuity:", 2.50m), summary);
        Assert.Contains(Line("Credit Card Gratuity:", 6m), summary);
        Assert.Contains(Line("House Account Gratuity:", 3m), summary);
        Assert.Contains(Line("Voucher Gratuity:", 1.50m), summary);
        Assert.Contains(Line("Total Gratuity:", 17m), summary);
        // Only the gift card line is asserted, yet the total of 3 still counts the Custom1
        // gratuity of 2.
        string unconfigured = PrintHelper.GratuitySummary(new POSCashier { TotalCustom1Gratuity = 2m, TotalGiftCardGratuity = 1m });
        Assert.Contains(Line("Gift Card Gratuity:", 1m), unconfigured);
        Assert.Contains(Line("Total Gratuity:", 3m), unconfigured);
    }

    [Fact]
    public void WindowsDriverPrinterGetsCashierReportsWithoutEscPosCommands()
    {
        Store.Open();
        // Type 6 must still produce all three reports, but without ESC or GS bytes, which the last
        // two assertions check.
        POSUtils.CurrentPrinters.ReceiptPrinterType = 6;

        PrintHelper.PrintCashierLiabilityReport(Log());
        PrintHelper.PrintCashierOutReport(Log());
        PrintHelper.PrintCashierInReport(new POSCashier { CashierLogInDate = DateTime.Now, StartingAmount = 50m });

        string report = Store.Printed(Store.Receipt);
        Assert.Contains("CASHIER LIABILITY REPORT", report);
        Assert.Contains(Line("Register Short:", -7m), report);
        Assert.Contains("CASHIER IN", report);
        Assert.DoesNotContain('\u001B', report);
        Assert.DoesNotContain('\u001D', report);
    }
}
