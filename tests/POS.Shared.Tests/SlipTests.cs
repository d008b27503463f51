/*
 * Prints each kind of single-purpose slip through PrintHelper and compares the receipt printer's
 * file with the expected text, padding and ESC/POS framing. Each ESC/POS job is expected to start
 * with the CodePage prefix and a left-margin command, and to end with the configured line feeds
 * and a partial cut. With ReceiptPrinterType 6, the same jobs must arrive as plain text. Because
 * Store.Printed returns the whole file, jobs printed within one test appear concatenated in call
 * order. The last test checks that a blank or NONE printer name produces no printer file.
 */
using POS.Shared.Helpers;
using POSBusiness.Helpers;
using POSBusiness.Operation;
using POSBusiness.Security;
using POSBusiness.SystemSetup;
using PrintSpooler;
using static POSBusiness.Helpers.RawPrinterHelper;

namespace POS.Shared.Tests;

public class SlipTests
{
    /// <summary>
    /// This is the prefix expected at the start of each ESC/POS job in these tests.
    /// </summary>
    const string CodePage = "\u001Bt\u0002";
    static readonly string NL = Environment.NewLine;
    /// <summary>
    /// Shared clock-in time; breaks and clock-out are offsets from it, so 4 hours later prints as
    /// 12:00.
    /// </summary>
    static readonly DateTime In = new(2026, 12, 10, 8, 0, 0);

    [Fact]
    public void PrintTimeCardSlipPrintsHoursBreaksHoursMinusBreaksAndTips()
    {
        Store.Open();
        // Tip reporting is read from the current identity, which Store.Open replaces, so it is
        // enabled only after opening.
        ZenrilinPrincipal.CurrentIdentity.ReportTips = true;

        PrintHelper.PrintTimeCardSlip(new POSTimeCard
        {
            ClockInDate = In, ClockOutDate = In.AddHours(8.5), TotalTime = 8.50m, TotalTips = 42.75m,
            TimeBreakList = { new() { ClockInDate = In.AddHours(4), ClockOutDate = In.AddHours(4.5), TotalTime = 0.50m }, new() { ClockInDate = In.AddHours(7), ClockOutDate = In.AddHours(7.25), TotalTime = 0.25m } }
        });

        string slip = Store.Printed(Store.Receipt);
        Assert.StartsWith(CodePage + LeftMargin(0) + AlignCenter + "Cafe Luna", slip, StringComparison.Ordinal);
        Assert.Contains("TIME CARD SLIP", slip);
        Assert.Contains("Employee:" + "Maria Lopez".PadLeft(42 - 8), slip);
        Assert.Contains("Time In:" + In.ToString().PadLeft(42 - 7), slip);
        Assert.Contains("Time Out:" + In.AddHours(8.5).ToString().PadLeft(42 - 8), slip);
        // Each break prints its start and end times and its hours; the two breaks sum to 0.75.
        Assert.Contains("12:00 - 12:30: 0.50" + NL + "15:00 - 15:15: 0.25", slip);
        Assert.Contains("Tips Reported:" + "42.75".PadLeft(42 - 13), slip);
        Assert.Contains("Total Hours:" + "8.50".PadLeft(42 - 11), slip);
        // Hours minus breaks: 8.50 - (0.50 + 0.25) = 7.75.
        Assert.Contains("Total Hours Minus Break Time:" + "7.75".PadLeft(42 - 28), slip);
        Assert.EndsWith(LineFeed(3) + PartialCutEPSON, slip, StringComparison.Ordinal);
    }

    [Fact]
    public void PrintTimeCardSlipWithoutBreaksOrTipReportingOnAWindowsPrinterPrintsPlainHours()
    {
        Store.Open();
        // Printer type 6 switches these jobs to plain text, with no ESC bytes and lines ending in
        // Environment.NewLine.
        POSUtils.CurrentPrinters.ReceiptPrinterType = 6;

        PrintHelper.PrintTimeCardSlip(new POSTimeCard { ClockInDate = In, ClockOutDate = In.AddHours(8), TotalTime = 8.00m, TotalTips = 42.75m });

        string slip = Store.Printed(Store.Receipt);
        Assert.StartsWith("Cafe Luna" + NL, slip);
        Assert.Contains("Total Hours:" + "8.00".PadLeft(42 - 11) + NL, slip);
        // The identity from Store.Open does not turn on ReportTips here, so the 42.75 in TotalTips
        // must not print.
        Assert.DoesNotContain("Tips", slip);
        Assert.DoesNotContain("Break", slip);
        Assert.DoesNotContain('\u001B', slip);
    }

    [Fact]
    public void PassThroughJobsSendTheirTextWithTheirFraming()
    {
        Store.Open();
        // A non-zero receipt margin shows up in every job's margin command.
        POSUtils.CurrentPrinters.ReceiptLeftMargin = 8;

        PrintHelper.PrintBalanceSplit("Guest 1: 6.48\n");
        PrintHelper.PrintDataToReceiptPrinter("Raw data\n");
        PrintHelper.PrintDriverDispatch("Route: Elm St\n");

        // The expected margin command carries the 8 set above.
        string margin = "\u001DL\u0008\u0000", end = LineFeed(3);
        // Three jobs are appended in call order. The balance split is centered in big font, which
        // is switched off after the feeds; the raw data gets no alignment; the dispatch is
        // left-aligned. Each job ends with its own partial cut.
        Assert.Equal(CodePage + margin + AlignCenter + BigFontOn + "Guest 1: 6.48\n" + end + BigFontOff + PartialCutEPSON
            + CodePage + margin + "Raw data\n" + end + PartialCutEPSON
            + CodePage + margin + AlignLeft + "Route: Elm St\n" + end + PartialCutEPSON, Store.Printed(Store.Receipt));
    }

    [Fact]
    public void PassThroughJobsSendOnlyTheirTextToAWindowsPrinter()
    {
        Store.Open();
        POSUtils.CurrentPrinters.ReceiptPrinterType = 6;

        PrintHelper.PrintBalanceSplit("A\n");
        PrintHelper.PrintDataToReceiptPrinter("Café\n");
        PrintHelper.PrintDriverDispatch("C\n");

        // Only the texts are written, back to back, with no framing around them.
        Assert.Equal("A\nCafé\nC\n", Store.Printed(Store.Receipt));
    }

    [Fact]
    public void PrintAR_TransactionReceiptPrintsBalancesAndPayment()
    {
        Store.Open();

        PrintHelper.PrintAR_TransactionReceipt(new POSARTransaction
        {
            OrderNumber = 1250, CustomerName = "Acme Corp", TransDate = In, PrevCustomerBalance = 1500m, TransAmount = 400.25m, PaymentMethod = 2, Reference = "CHK-881"
        });

        string r = Store.Printed(Store.Receipt);
        Assert.Contains("ACCOUNTS RECEIVABLE TRANSACTION", r);
        // Order number 1250 prints with a group separator, and the new balance is 1500 - 400.25 =
        // 1099.75.
        Assert.Contains("Receipt #: 1,250", r);
        Assert.Contains("Customer: Acme Corp", r);
        Assert.Contains("Employee: Maria Lopez", r);
        Assert.Contains("Previous Balance: 1,500.00\nAmount Applied: 400.25\nNew Balance: 1,099.75\n", r);
        // Method 2 is looked up in Store.Open's payment list as Check, and the reference follows
        // on its own line.
        Assert.Contains("Payment Method: Check\nRef #: CHK-881\n", r);
        Assert.EndsWith(LineFeed(3) + PartialCutEPSON, r, StringComparison.Ordinal);
    }

    [Fact]
    public void PrintGiftCardReceiptPrintsCardBalanceExpirationPaymentAndChange()
    {
        Store.Open();
        var card = new POSGiftCard { Barcode = "600123", IssueToName = "Ana Mora", GiftCardIssueDate = In, ExpirationDate = In.AddYears(1), IssueAmount = 50m, CurrentBalance = 50m };

        PrintHelper.PrintGiftCardReceipt(card, new POSGiftCardPayment { PaymentMethod = 1, AmountTendered = 60m, AmountPaid = 50m });

        string r = Store.Printed(Store.Receipt);
        Assert.Contains("GIFT CARD RECEIPT", r);
        Assert.Contains("Gift Card #: 600123", r);
        Assert.Contains("Issued To: Ana Mora", r);
        // With GiftCardsDoNotExpire not set, the expiration date prints in short date form.
        Assert.Contains("Issue Amount: 50.00\nCurrent Balance: 50.00\nExpiration Date: " + card.ExpirationDate.ToShortDateString() + "\n", r);
        // Change is tendered minus paid: 60 - 50 = 10.
        Assert.Contains("Payment Method: Cash\nAmount Paid: 50.00\nChange: 10.00\n", r);
        // A cash payment prints no signature block.
        Assert.DoesNotContain("Card Holder Signature", r);
        Assert.EndsWith(LineFeed(3) + PartialCutEPSON, r, StringComparison.Ordinal);
    }

    [Fact]
    public void PrintGiftCardReceiptPaidByCardOrIssuedFreeWhenCardsDoNotExpire()
    {
        Store.Open();
        POSUtils.CurrentSettings.Store.SystemWideSettings.GiftCardsDoNotExpire = true;
        // With a GiftCardCode set, the receipt shows it in place of the barcode.
        var card = new POSGiftCard { GiftCardCode = "GC-77", Barcode = "600123", IssueAmount = 25m, CurrentBalance = 25m };

        PrintHelper.PrintGiftCardReceipt(card, new POSGiftCardPayment { PaymentMethod = 3, AmountTendered = 25m, AmountPaid = 25m, PaymentReference = "AUTH9" });
        string paid = Store.Printed(Store.Receipt);
        PrintHelper.PrintGiftCardReceipt(card, new POSGiftCardPayment { PaymentMethod = -1, AmountTendered = 25m });
        // Both jobs append to the same file, so slicing after the first job's length isolates the
        // second.
        string free = Store.Printed(Store.Receipt)[paid.Length..];

        Assert.Contains("Gift Card #: GC-77", paid);
        // Card, method 3, prints its reference and the cardholder agreement text. The no-charge
        // receipt from method -1 shows zero paid and zero change, without the signature text.
        Assert.Contains("Payment Method: Card\nRef #: AUTH9\n", paid);
        Assert.Contains("I agree to pay the above \ntotal amount according to\nthe card issuer agreement", paid);
        Assert.Contains("Payment Method: No Charge\nAmount Paid: 0.00\nChange: 0.00\n", free);
        Assert.DoesNotContain("Card Holder Signature", free);
        Assert.DoesNotContain("Expiration Date", paid + free);
    }

    [Fact]
    public void PrintPayoutReceiptPrintsThePayoutInTheGivenNumberOfCopies()
    {
        Store.Open();

        var payout = new POSPayout { PayoutNumber = 15, EmployeeFullName = "Maria Lopez", PayOutTo = "Ice Supplier", StationId = 1, PayoutDate = In, Amount = 35.5m, PayoutReason = "Ice delivery" };
        PrintHelper.PrintPayoutReceipt(payout, 2);

        // Two copies mean the file is one job written twice, so its first half is a complete copy.
        string r = Store.Printed(Store.Receipt), copy = r[..(r.Length / 2)];
        Assert.Equal(copy + copy, r);
        Assert.StartsWith(CodePage + LeftMargin(0) + AlignCenter + "Cafe Luna", copy, StringComparison.Ordinal);
        Assert.Contains("PAYOUT RECEIPT", copy);
        Assert.Contains("Payout #:" + "15".PadLeft(42 - 8), copy);
        Assert.Contains("Issued By:" + "Maria Lopez".PadLeft(42 - 9), copy);
        Assert.Contains("Payout To:" + "Ice Supplier".PadLeft(42 - 9), copy);
        Assert.Contains("Station:" + "1".PadLeft(42 - 7), copy);
        Assert.Contains("Amount:" + "35.50".PadLeft(42 - 6), copy);
        // The reason follows its heading after a blank line.
        Assert.Contains("Reason" + NL + NL + "Ice delivery" + NL, copy);
        Assert.EndsWith(LineFeed(3) + PartialCutEPSON, copy, StringComparison.Ordinal);

        Store.Open();
        POSUtils.CurrentPrinters.ReceiptPrinterType = 6;
        PrintHelper.PrintPayoutReceipt(payout, 2);
        // In plain-text mode, the check counts headings instead of comparing halves.
        Assert.Equal(2, Store.Printed(Store.Receipt).Split("PAYOUT RECEIPT").Length - 1);
    }

    [Fact]
    public void PrintRefundReceiptPrintsTheRefundInTheGivenNumberOfCopies()
    {
        Store.Open();

        var refund = new POSRefund { RefundNumber = 31, EmployeeFullName = "Maria Lopez", StationId = 1, RefundDate = In, Amount = 12.96m, RefundReason = "Cold food" };
        PrintHelper.PrintRefundReceipt(refund, 2);

        string r = Store.Printed(Store.Receipt), copy = r[..(r.Length / 2)];
        Assert.Equal(copy + copy, r);
        Assert.StartsWith(CodePage + LeftMargin(0) + AlignCenter + "Cafe Luna", copy, StringComparison.Ordinal);
        Assert.Contains("REFUND RECEIPT", copy);
        Assert.Contains("Refund #:" + "31".PadLeft(42 - 8), copy);
        Assert.Contains("Refunded By:" + "Maria Lopez".PadLeft(42 - 11), copy);
        Assert.Contains("Station:" + "1".PadLeft(42 - 7), copy);
        Assert.Contains("Amount:" + "12.96".PadLeft(42 - 6), copy);
        Assert.Contains("Reason" + NL + NL + "Cold food" + NL, copy);
        Assert.EndsWith(LineFeed(3) + PartialCutEPSON, copy, StringComparison.Ordinal);

        Store.Open();
        POSUtils.CurrentPrinters.ReceiptPrinterType = 6;
        PrintHelper.PrintRefundReceipt(refund, 2);
        Assert.Equal(2, Store.Printed(Store.Receipt).Split("REFUND RECEIPT").Length - 1);
    }

    [Fact]
    public void NothingIsPrintedWithoutAReceiptPrinter()
    {
        // A blank name and NONE both count as having no receipt printer.
        foreach (string name in new[] { "", "NONE" })
        {
            Store.Open();
            POSUtils.CurrentPrinters.ReceiptPrinterName = name;

            PrintHelper.PrintTimeCardSlip(new POSTimeCard());
            PrintHelper.PrintBalanceSplit("x");
            PrintHelper.PrintDataToReceiptPrinter("x");
            PrintHelper.PrintDriverDispatch("x");
            PrintHelper.PrintAR_TransactionReceipt(new POSARTransaction());
            PrintHelper.PrintGiftCardReceipt(new POSGiftCard(), null);
            PrintHelper.PrintPayoutReceipt(new POSPayout { EmployeeFullName = "x", PayOutTo = "x" });
            PrintHelper.PrintRefundReceipt(new POSRefund { EmployeeFullName = "x" });

            // Store.Open deleted the printer folder, so its absence shows that no job was written.
            Assert.False(Directory.Exists(WinSpool.PrinterFolder));
        }
    }
}
