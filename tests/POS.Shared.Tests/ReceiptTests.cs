/*
 * Drives PrintHelper's receipt code against the printer folder prepared by Store.Open, then reads
 * back the bytes written for the receipt or journal printer and checks the text, alignment and
 * ESC/POS framing. Order builds one sample order whose figures the tests trace: a 12.00 subtotal,
 * 0.96 tax and 12.96 due, paid from 20.00 tendered in cash. Each test calls Store.Open first
 * because settings and printer files are static and would otherwise carry over between tests; some
 * tests then change a setting before printing.
 */
using System.Text;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using POS.Shared.Helpers;
using POSBusiness.Helpers;
using POSBusiness.Operation;
using POSData.Models;

namespace POS.Shared.Tests;

public class ReceiptTests
{
    /// <summary>
    /// Returns a new order on each call, so tests can change it freely. The burger's option line is
    /// what keeps it out of grouping in the grouping test.
    /// </summary>
    public static POSOrder Order()
    {
        var burger = new POSOrderDetail { OrderDetailId = "D1", ItemName = "Burger", ItemPrice = 8.50m, Tax1Amount = 0.68m, PrintTo = 1 };
        burger.OptionList.Add(new POSOrderDetail { OrderDetailId = "D1A", ItemName = "Extra cheese", ItemPrice = 1.00m, Tax1Amount = 0.08m });
        return new POSOrder
        {
            OrderNumber = 1042, TicketNumber = 7, OrderDate = new DateTime(2026, 12, 10, 12, 30, 0), StationId = 1, EmployeeName = "Maria Lopez",
            OrderType = 1, OrderStatus = 2, TableName = "5", Amount = 12.00m, AmountDue = 12.96m, Tax1Amount = 0.96m,
            OrderDetailsList = new POSOrderDetailList { burger, new POSOrderDetail { OrderDetailId = "D2", ItemName = "Lemonade", ItemPrice = 2.50m, Tax1Amount = 0.20m, PrintTo = 1 } },
            PaymentList = new List<POSPayment> { new() { PaymentMethod = 1, PaymentDate = new DateTime(2026, 12, 10, 12, 45, 0), AmountTendered = 20.00m, AmountPaid = 12.96m } }
        };
    }

    [Fact]
    public async Task PrintReceiptPrintsTheOrderItsPaymentAndChangeOnTheReceiptPrinter()
    {
        Store.Open();

        await PrintHelper.PrintReceipt(Order());

        string receipt = Store.Printed(Store.Receipt);
        Assert.Contains("Cafe Luna", receipt);
        Assert.Contains("Ticket #: 7", receipt);
        // Quantity and name take 11 characters, so padding the price to 31 right-aligns it in a
        // 42-character line; the total lines below follow the same rule.
        Assert.Contains("1    Burger" + "8.50".PadLeft(42 - 11), receipt);
        Assert.Contains("       Extra cheese", receipt);
        Assert.Contains("1    Lemonade", receipt);
        Assert.Contains("SubTotal:" + "12.00".PadLeft(42 - 9), receipt);
        Assert.Contains("Sales Tax:" + "0.96".PadLeft(42 - 10), receipt);
        Assert.Contains("Total:" + "12.96".PadLeft(42 - 6), receipt);
        Assert.Contains("Cash:" + "12.96".PadLeft(42 - 5), receipt);
        // Change is tendered minus paid: 20.00 - 12.96 = 7.04.
        Assert.Contains("Change:" + "7.04".PadLeft(42 - 7), receipt);
        Assert.Contains("** SETTLED:", receipt);
        // The job ends with the three line feeds configured in Store.Open, then the EPSON partial
        // cut.
        Assert.EndsWith(RawPrinterHelper.LineFeed(3) + RawPrinterHelper.PartialCutEPSON, receipt, StringComparison.Ordinal);
        // A normal receipt writes nothing to the journal printer.
        Assert.Equal(string.Empty, Store.Printed(Store.Journal));

        // Reopening clears the first receipt's file, so the layaway receipt is read on its own.
        Store.Open();
        POSUtils.OrderTypeList.Add(new() { OrderTypeNumber = (int)OrderTypeEnum.DirectOrder, Description = "Direct" });
        var layaway = Order();
        (layaway.OrderType, layaway.IssuedDate) = ((int)OrderTypeEnum.BarLayaway, new DateTime(2026, 12, 1, 9, 0, 0));
        await PrintHelper.PrintReceipt(layaway);
        receipt = Store.Printed(Store.Receipt);
        Assert.Contains("LAYAWAY #: 1042", receipt);
        Assert.Contains("Date: " + layaway.IssuedDate.ToString("g"), receipt);
        Assert.DoesNotContain("Ticket #", receipt);
        Assert.DoesNotContain("Order #", receipt);
    }

    [Fact]
    public async Task JournalCopyAndReprintGoToTheJournalPrinterWithTheReprintMark()
    {
        Store.Open();

        // With both flags set, the copy goes only to the journal printer and carries the reprint
        // mark.
        await PrintHelper.PrintReceipt(Order(), isReprint: true, isJournal: true);

        Assert.Contains("Burger", Store.Printed(Store.Journal));
        Assert.Contains("*** REPRINT", Store.Printed(Store.Journal));
        Assert.Equal(string.Empty, Store.Printed(Store.Receipt));
    }

    [Fact]
    public async Task PartlyPaidOrderShowsItsBalanceAndForeignCurrencyTotalInsteadOfSettled()
    {
        Store.Open();
        POSUtils.CurrentSettings.Store.SystemWideSettings.ForeignCurrencyName = "USD";
        POSUtils.CurrentSettings.Store.SystemWideSettings.ForeignCurrencyRate = "2.5";
        var order = Order();
        // Paying 10.00 of 12.96 leaves a balance of 2.96. The foreign total is 12.96 / 2.5 =
        // 5.184, printed as USD 5.18.
        order.PaymentList[0].AmountTendered = order.PaymentList[0].AmountPaid = 10.00m;

        await PrintHelper.PrintReceipt(order);

        string receipt = Store.Printed(Store.Receipt);
        Assert.Contains("USD 5.18", receipt);
        Assert.Contains("Balance:" + "2.96".PadLeft(42 - 8), receipt);
        Assert.DoesNotContain("Change:", receipt);
        Assert.DoesNotContain("SETTLED", receipt);
    }

    [Fact]
    public async Task VoidedOrderPrintsTheWatermarkAndTheReasonFromTheVoidLogInsteadOfItsItems()
    {
        Store.Open();
        // The in-memory SQLite database lives only while this connection stays open, so the
        // context options reuse this same connection for the void-log lookup during printing.
        using var connection = new SqliteConnection("DataSource=:memory:");
        connection.Open();
        POSUtils.DbOptions = new DbContextOptionsBuilder<POSDbContext>().UseSqlite(connection).Options;
        using (var db = new POSDbContext(POSUtils.DbOptions))
        {
            db.Database.EnsureCreated();
            // The log shares order number 1042 with the sample order, and its reason is what the
            // receipt must show under the watermark.
            db.Ordervoidlogs.Add(new Ordervoidlog { Id = "V1", OrderNumber = 1042, VoidedBy = "Maria Lopez", VoidReason = "Customer left", VoidDate = DateTime.Now });
            db.SaveChanges();
        }
        var order = Order();
        order.OrderStatus = (int)POSOrder.OrderStatusCode.Void;

        await PrintHelper.PrintReceipt(order);

        string receipt = Store.Printed(Store.Receipt);
        Assert.Contains("*** VOIDED ***" + RawPrinterHelper.BigFontOff + "\nCustomer left\n", receipt, StringComparison.Ordinal);
        Assert.DoesNotContain("Burger", receipt);
    }

    [Fact]
    public async Task IdenticalItemsPrintAsOneGroupedLineWhileItemsWithOptionsStayApart()
    {
        Store.Open();
        POSUtils.CurrentSettings.Store.SystemWideSettings.PrintIdenticalItemsGrouped = true;
        var order = Order();
        order.OrderDetailsList.Add(new POSOrderDetail { OrderDetailId = "D3", ItemName = "Lemonade", ItemPrice = 2.50m, Tax1Amount = 0.20m });
        // The soup with status 2 is left out of the groups entirely, and the two teas differ only
        // in their notes.
        order.OrderDetailsList.Add(new POSOrderDetail { OrderDetailId = "D4", ItemName = "Soup", ItemPrice = 4.00m, Status = 2 });
        order.OrderDetailsList.Add(new POSOrderDetail { OrderDetailId = "D5", ItemName = "Tea", ItemPrice = 2.00m, ItemNotes = "No sugar" });
        order.OrderDetailsList.Add(new POSOrderDetail { OrderDetailId = "D6", ItemName = "Tea", ItemPrice = 2.00m, ItemNotes = "Lemon" });

        var groups = PrintHelper.GroupOrderDetails(order);
        await PrintHelper.PrintReceipt(order);

        // The two plain lemonades merge into one line of quantity 2 at 5.00. The burger stays
        // alone because of its option, and the teas stay apart because their notes differ.
        Assert.Equal(new[] { ("Burger", 1m, 8.50m, false), ("Lemonade", 2m, 5.00m, true), ("Tea", 1m, 2.00m, false), ("Tea", 1m, 2.00m, false) }, groups.Select(g => (g.ItemName, g.Quantity, g.ItemPrice, g.IsGrouped)));
        Assert.Equal(new[] { "No sugar", "Lemon" }, groups.Skip(2).Select(g => g.ItemNotes));
        // Tax is summed as well: 0.20 + 0.20.
        Assert.Equal(0.40m, groups[1].Tax1Amount);
        Assert.Contains("2    Lemonade" + "5.00".PadLeft(42 - 13), Store.Printed(Store.Receipt));
    }

    [Fact]
    public void SuggestedGratuityIsComputedOnTheAmountAndAddedToTheTotalLessTheGratuityAlreadyCharged()
    {
        Store.Open();

        // The x entry in the percentage list is skipped, leaving two suggestions. Each is a
        // percentage of the 100 amount, added to the 118 total less the 10 already charged: 15%
        // gives 15.00, and 118 + 15 - 10 = 123.00.
        string thermal = PrintHelper.GenerateSuggestedGratuity(false, "15;x;20", 100m, 118m, 10m);
        // The PDF form follows its header with Environment.NewLine rather than the thermal form's
        // two raw line feeds.
        string pdf = PrintHelper.GenerateSuggestedGratuity(true, "15", 100m, 118m, 10m);

        Assert.StartsWith("Suggested Gratuity\n\n", thermal);
        Assert.Contains(": 15.00\tTotal: 123.00\n", thermal);
        Assert.Contains(": 20.00\tTotal: 128.00\n", thermal);
        Assert.Equal(3, thermal.Split("Total:").Length);
        Assert.StartsWith("Suggested Gratuity" + Environment.NewLine, pdf);
    }

    [Fact]
    public void CleanESCPOSCommandsLeavesThePlainTextForADocumentPrinter()
    {
        string margin = RawPrinterHelper.LeftMargin(10);
        var report = new StringBuilder(margin + RawPrinterHelper.AlignCenter + RawPrinterHelper.BigFontOn + "TOTAL" + RawPrinterHelper.BigFontOff
            + RawPrinterHelper.EmphasizedOn + " 9.99" + RawPrinterHelper.EmphasizedOff + RawPrinterHelper.AlignLeft + RawPrinterHelper.PartialCutEPSON + RawPrinterHelper.PartialCutSTAR);

        // Every command is removed, along with the given margin and both cut commands, leaving
        // only the text.
        Assert.Equal("TOTAL 9.99", PrintHelper.CleanESCPOSCommands(report, margin).ToString());
    }

    [Fact]
    public void ReceiptExtraInfoJoinsTheStoreAddressAndNotesForThePdfReceipt()
    {
        Store.Open();
        POSUtils.CurrentSettings.Store.SystemWideSettings.ReceiptFooterNote1 = "Thank you!";

        var info = new ReceiptExtraInfo();

        Assert.Equal("Cafe Luna", info.StoreName);
        // The address joins the street, a city-state-postal-code line and the phone, one per line.
        Assert.Equal($"12 Main St{Environment.NewLine}Springfield, IL 62701{Environment.NewLine}555-0100", info.StoreFullAddress);
        Assert.Equal("Thank you!", info.FootNote1);
    }
}
