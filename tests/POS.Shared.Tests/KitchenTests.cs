/*
 * Tests kitchen output: aux-printer tickets, KDS dispatch, cover pages and per-item detail
 * tickets, TM-style headers, table-change notices, KDS station list parsing, and the XML round
 * trip of kitchen print properties. Each test calls Store.Open first and changes shared settings
 * through Settings and POSUtils. Printed text is read back with Store.Printed and compared against
 * the statically imported RawPrinterHelper command strings. The KDS tests start KdsServer on a
 * fixed local address and inspect the JSON it kept.
 */
using System.Diagnostics;
using System.Xml.Serialization;
using POS.Shared.Helpers;
using POS.Shared.Kds;
using POSBusiness.Helpers;
using POSBusiness.Operation;
using static POSBusiness.Helpers.RawPrinterHelper;

namespace POS.Shared.Tests;

public class KitchenTests
{
    /// <summary>
    /// Fixed loopback host and port shared by UseKds and KdsServer.Start; the port must be free
    /// whenever a KDS test runs.
    /// </summary>
    const string Kds = "127.0.0.1:5391";

    /// <summary>
    /// Read through POSUtils.CurrentSettings on every access, so it follows whichever settings
    /// object is current at that moment.
    /// </summary>
    static POSBusiness.SystemSetup.POSSystemWideSettings Settings => POSUtils.CurrentSettings.Store.SystemWideSettings;

    /// <summary>
    /// Switches KDS on in one tuple assignment: the setting flag, the station list JSON, the server
    /// address and KdsHelper.CanUseKDS. The default list holds one station, alias Grill, station 1,
    /// fed by aux printer 1; callers pass other JSON to test parsing.
    /// </summary>
    static void UseKds(string stations = "[{\"StationAlias\":\"Grill\",\"StationNumber\":1,\"AuxPrinter\":1}]")
    {
        (Settings.UseKDS, Settings.KdsStationList, Settings.KdsServerAddress, KdsHelper.CanUseKDS) = (true, stations, Kds, true);
    }

    /// <summary>
    /// Runs the job with a listener attached to Trace and returns what was written, so a test can
    /// check that a failure was logged rather than thrown. Removal sits in finally so a throwing
    /// job does not leave the listener attached, and Flush runs before the text is read.
    /// </summary>
    static string ErrorsLogged(Action job)
    {
        var log = new StringWriter();
        using var listener = new TextWriterTraceListener(log);
        Trace.Listeners.Add(listener);
        try { job(); }
        finally { Trace.Listeners.Remove(listener); }
        listener.Flush();
        return log.ToString();
    }

    /// <summary>
    /// With coordination, the item list and separator lines on, the first of two identical calls
    /// prints aux printer 1's lines. The test expects the second call to add nothing, because the
    /// printed items are flagged.
    /// </summary>
    [Fact]
    public async Task PrintTicketAsyncPrintsTheLinesRoutedToTheAuxPrinterOnce()
    {
        Store.Open();
        (Settings.EnableKitchenCoordination, Settings.PrintItemList, Settings.PrintSeparatorLineInAuxiliaryPrinter) = (true, true, true);
        var order = ReceiptTests.Order();
        (order.CustomerId, order.CustomerName, order.CustomerPhoneNumber, order.CustomerNumber, order.CustomerAddress) = ("C1", "Ann Lee", "555-0199", "C-77", "4 Oak Rd");
        // Marks Burger for coordination, which the test expects to produce the COORDINATE WITH
        // THESE ITEMS block naming it.
        order.OrderDetailsList[0].ItemKitchenCoordination = true;
        // Fries goes to printer 2 first and printer 1 second, so it should print here and set
        // IsPrinted2 rather than IsPrinted.
        order.OrderDetailsList.Add(new POSOrderDetail { OrderDetailId = "D3", ItemName = "Fries", Quantity = 2, PrintTo = 2, PrintTo2 = 1 });
        // Iced tea goes only to printer 2, so it must stay off this ticket and remain unflagged.
        order.OrderDetailsList.Add(new POSOrderDetail { OrderDetailId = "D4", ItemName = "Iced tea", PrintTo = 2 });
        var printer = new ZenrilinPrinter(1, 1);

        await new PrintHelper().PrintTicketAsync(printer, order);
        await new PrintHelper().PrintTicketAsync(printer, order);

        string ticket = Store.Printed(Store.Kitchen);
        Assert.Contains(AlignCenter + "KITCHEN" + BigFontOff + "\n" + AlignLeft + line, ticket);
        Assert.Contains(BigFontOn + ItemsFontSize + "Ticket #: 7" + BigFontOff, ticket);
        Assert.Contains("Station: 1\n" + ItemsFontSize + "Table: 5" + BigFontOff + "\nEmployee: Maria Lopez\nOrder #: 1042\n", ticket);
        Assert.Contains(AlignLeft + ItemsFontSize + "1  Burger\n     " + ItemsFontSize + "Extra cheese\n", ticket);
        Assert.Contains(AlignLeft + ItemsFontSize + "1  Lemonade\n", ticket);
        Assert.Contains(AlignLeft + ItemsFontSize + "2  Fries\n" + kitchenCoordinationLine, ticket);
        // Exactly two separator lines of this form are expected; Split yields one more piece than
        // there are matches.
        Assert.Equal(2, ticket.Split(AlignLeft + BigFontOff + line).Length - 1);
        Assert.Contains("Ann Lee - 555-0199\nC-77\n4 Oak Rd\n" + line, ticket);
        Assert.DoesNotContain("Iced tea", ticket);
        Assert.Contains("COORDINATE WITH THESE ITEMS:" + BigFontOff + "\n\n>> Burger\n", ticket);
        Assert.EndsWith(LineFeed(2) + PartialCutEPSON, ticket);
        // A single ticket header across both calls shows that the second call printed nothing.
        Assert.Single(ticket.Split("Ticket #").Skip(1));
        Assert.True(order.OrderDetailsList[0].IsPrinted && order.OrderDetailsList[2].IsPrinted2 && !order.OrderDetailsList[3].IsPrinted);

        // A reprint prints items again even though they are flagged as printed, under a REPRINT
        // banner.
        await new PrintHelper().PrintTicketAsync(printer, order, isReprint: true);
        // Slices off the earlier output so that these assertions see only the reprint.
        string reprint = Store.Printed(Store.Kitchen)[ticket.Length..];
        Assert.Contains("1  Burger", reprint);
        Assert.Contains("*** REPRINT ", reprint);
    }

    /// <summary>
    /// Checks the ticket heading and cut when an alias and cut command are set, voided and
    /// fractional items, and the JSON the KDS station receives. It also checks that a KDS outage is
    /// logged rather than thrown.
    /// </summary>
    [Fact]
    public async Task PrintTicketAsyncSendsTheTicketToTheKdsStationOfTheAuxPrinter()
    {
        Store.Open();
        // The alias replaces the KITCHEN heading, and the cut command "27,109" is expected to end
        // the ticket with ESC m.
        UseKds();
        (Settings.Aux1Alias, POSUtils.CurrentPrinters.Aux1PartialCutCommand) = ("Hot Line", "27,109");
        var order = ReceiptTests.Order();
        // Soup, with status 2 and listed in VoidedItems, should print under a VOIDED banner and
        // reach the KDS with status Voided.
        order.OrderDetailsList.Add(new POSOrderDetail { OrderDetailId = "D3", ItemName = "Soup", Status = 2, PrintTo = 1 });
        order.VoidedItems.Add("D3");
        // A fractional quantity, expected to reach the KDS unchanged as 0.5.
        order.OrderDetailsList.Add(new POSOrderDetail { OrderDetailId = "D4", ItemName = "Broth", Quantity = 0.5m, PrintTo = 1 });
        // using disposes the server even if an assertion fails.
        using var server = KdsServer.Start(Kds);

        await new PrintHelper().PrintTicketAsync(new ZenrilinPrinter(1, 1), order);

        string ticket = Store.Printed(Store.Kitchen);
        Assert.Contains(AlignCenter + "Hot Line" + BigFontOff, ticket);
        Assert.Contains(HighlightOn + "*** VOIDED ***" + HighlightOff + BigFontOff + "\n" + AlignLeft + ItemsFontSize + "1  Soup", ticket);
        Assert.EndsWith(LineFeed(2) + "\u001Bm", ticket);
        // Exactly one order reaches the server: the one for station Grill, which aux printer 1
        // maps to.
        var sent = Assert.Single(server.Orders);
        // GetProperty is case-sensitive, so these lookups require camelCase names in the JSON as
        // sent. The table is sent as a string, and the ticket and order numbers as numbers.
        Assert.Equal(("Grill", 7m, 1042m, "5", "Maria Lopez", "Dine In"), (sent.GetProperty("kdsStationAlias").GetString(), sent.GetProperty("ticketNumber").GetDecimal(),
            sent.GetProperty("orderNumber").GetDecimal(), sent.GetProperty("table").GetString(), sent.GetProperty("takenBy").GetString(), sent.GetProperty("orderType").GetString()));
        // Each item becomes quantity, name, modifiers, station and status. An item without options
        // gives empty modifier text, hence the double spaces in the expected strings.
        var items = sent.GetProperty("items").EnumerateArray().Select(i => $"{i.GetProperty("quantity")} {i.GetProperty("itemName")} {i.GetProperty("modifiers")} {i.GetProperty("station")} {(KitchenItemStatus)i.GetProperty("status").GetInt32()}");
        Assert.Equal(new[] { "1 Burger [\"Extra cheese\"] Grill Active", "1 Lemonade  Grill Active", "1 Soup  Grill Voided", "0.5 Broth  Grill Active" }, items);

        // With the server stopped, the send fails; the test expects the reprint to finish anyway
        // and a trace message naming SendOrderAsync. The task is awaited synchronously because
        // ErrorsLogged takes an Action.
        server.Stop();
        Assert.Contains("SendOrderAsync", ErrorsLogged(() => new PrintHelper().PrintTicketAsync(new ZenrilinPrinter(1, 1), order, isReprint: true).GetAwaiter().GetResult()));
    }

    /// <summary>
    /// Seven copies are requested but five cut sections are expected, so the copy count is capped
    /// at five.
    /// </summary>
    [Fact]
    public async Task PrintKitchenPrintsTheCoverPageAndOneDetailTicketPerItemAtMostFiveTimes()
    {
        Store.Open();
        var pizza = new POSOrderDetail { ItemName = "Pizza", ItemNotes = "Well done" };
        // Level -1 should print as NO ONIONS and Quantity 2 as 2 x FRIES; options print
        // upper-cased, each followed by a colon.
        pizza.OptionList.AddRange(new POSOrderDetail[] { new() { CategoryID = 7, CategoryText = "Extra cheese" }, new() { CategoryID = 8, CategoryText = "Crispy" },
            new() { CategoryID = 9, CategoryText = "Large" }, new() { CategoryID = 10, CategoryText = "Onions", Level = -1 }, new() { CategoryID = 10, CategoryText = "Fries", Quantity = 2 } });
        // Order type 3 is expected to print as Home Delivery on the cover page, and BaconNumber to
        // print after the "ORD Beacon #" label.
        var order = new POSOrder
        {
            OrderNumber = 1042, OrderDate = new DateTime(2026, 12, 10, 12, 30, 0), EmployeeName = "Tom Reed", OrderType = 3, BaconNumber = "B12", OrderSrcText = "Web",
            CustomerName = "Ann Lee", CustomerPhoneNumber = "555-0199", CustomerAddress = "4 Oak Rd", Notes = "Ring bell", TotalGuests = 2,
            OrderDetailsList = new POSOrderDetailList { pizza, new() { ItemName = "Salmon", IsByWeight = true, WeightDetails = "1.25 lb @ 12.00/lb", DiscountName = "Staff", Discount = 2, PriceOverrideReason = "Manager", OverridePrice = 10 } }
        };

        await PrintHelper.PrintKitchen(order, new ZenrilinPrinter(1, 1) { OrderCoverPage = true, OrderDetailTicket = true }, copies: 7);

        string printed = Store.Printed(Store.Kitchen);
        Assert.Equal(5, printed.Split(PartialCutEPSON).Length - 1);
        // Text before the first cut is the first copy; it holds both the cover page and the item
        // tickets.
        string copy = printed.Split(PartialCutEPSON)[0];
        Assert.Contains($"{order.OrderDate:F} Maria Lopez\n{BigFontOn}Cafe Luna{BigFontOff}\n\nORD Beacon # B12\n\nORDER SRC: Web\n\nORD #1042\n\nSERVER: Tom Reed\n\nORDER TYPE: Home Delivery\n\n" +
            "NAME: Ann Lee\n\nPHONE: 555-0199\n\nADDRESS: 4 Oak Rd\n\nORDER NOTES: Ring bell\n\n\nCOVERS: 2\n", copy);
        Assert.Contains(AlignCenter + EmphasizedOn + BigFontOn + "Pizza" + BigFontOff + EmphasizedOff + "\n" + AlignLeft + "EXTRA CHEESE:\n" + AlignLeft + "CRISPY:\n" + AlignLeft + "LARGE:\n" +
            AlignLeft + "NO ONIONS:\n2 x FRIES:\n" + AlignLeft + BigFontOn + "Well done" + BigFontOff + "\n", copy);
        // A by-weight item prints its weight details in big font, followed by the discount name
        // and the price override reason.
        Assert.Contains(BigFontOn + "Salmon" + BigFontOff + EmphasizedOff + "\n" + AlignLeft + BigFontOn + "1.25 lb @ 12.00/lb" + BigFontOff + "\n\n" + AlignLeft + "Discount: Staff\n" + AlignLeft + "PRICE OVERRIDE: Manager\n", copy);

        // Changing the receipt printer type must not change kitchen output: the text appended by
        // the second run equals the first run exactly, control codes included.
        POSUtils.CurrentPrinters.ReceiptPrinterType = 6;
        await PrintHelper.PrintKitchen(order, new ZenrilinPrinter(1, 1) { OrderCoverPage = true, OrderDetailTicket = true }, copies: 7);
        Assert.Equal(printed, Store.Printed(Store.Kitchen)[printed.Length..]);
    }

    /// <summary>
    /// TM-style header fields come back as strings: the aux alias as the printer name, and the
    /// guest count appended to the table when both guest-count settings are on.
    /// </summary>
    [Fact]
    public void PrintKitchenTMStyleFillsTheKitchenOrderHeader()
    {
        Store.Open();
        (Settings.Aux1Alias, Settings.UseGuestCountForDineInOrders, Settings.PrintTotalGuestCountOnKitchen) = ("Hot Line", true, true);
        var order = ReceiptTests.Order();
        (order.TotalGuests, order.CustomerName) = (4, "Ann Lee");

        var kitchen = PrintHelper.PrintKitchenTMStyle(order, new ZenrilinPrinter(1, 1));

        Assert.Equal(("Hot Line", "Ticket #: 7", $"Date: {order.OrderDate}", "Station: 1", "Employee: Maria Lopez", "Order #: 1042", "Customer: Ann Lee\n"),
            (kitchen.PrinterName, kitchen.TicketNumber, kitchen.Date, kitchen.StationNumber, kitchen.EmployeeName, kitchen.OrderNumber, kitchen.CustomerInfo));
        Assert.Equal("Table: 5, 4 Guests", kitchen.Table);
        order.OrderType = OrderType.Delivery;
        // For a delivery order, the customer line loses its "Customer: " prefix.
        Assert.Equal("Ann Lee\n", PrintHelper.PrintKitchenTMStyle(order, new ZenrilinPrinter(1, 1)).CustomerInfo);
    }

    [Fact]
    public void PrintKitchenTableChangeNotificationPrintsTheOldAndNewTable()
    {
        Store.Open();
        // Padding of 3 turns ticket 7 into 007 in the header.
        Settings.TicketNumberPadding = 3;
        var order = new POSReadOnlyOrder { OrderNumber = 1042, TicketNumber = 7, OrderDate = new DateTime(2026, 12, 10, 12, 30, 0), OrderType = 1 };

        // The notice is read back from the receipt printer's output, not the kitchen one, and ends
        // with three line feeds and a cut.
        PrintHelper.PrintKitchenTableChangeNotification(order, new ZenrilinPrinter(1, 1), "5", "9");

        string printed = Store.Printed(Store.Receipt);
        Assert.Contains(AlignCenter + "KITCHEN" + BigFontOff + "\n" + AlignLeft + line + "\n" + BigFontOn + ItemsFontSize + "Ticket #: 007" + BigFontOff, printed);
        Assert.Contains($"Date: {order.OrderDate}\nOrder #: 1042\n", printed);
        Assert.Contains(AlignCenter + "*** Table 5 ***\n\nMOVED TO TABLE\n\n*** 9 ***\n\n", printed);
        Assert.EndsWith(LineFeed(3) + PartialCutEPSON, printed);
    }

    /// <summary>
    /// Stations come back only when the UseKDS setting and CanUseKDS are both on and the JSON
    /// parses; otherwise the result is empty.
    /// </summary>
    [Fact]
    public void GetKdsStationsReadsTheStationListOnlyWhenKdsIsOn()
    {
        Store.Open();
        UseKds();
        var station = Assert.Single(KdsHelper.GetKdsStations());
        Assert.Equal(("Grill", 1, 1), (station.StationAlias, station.StationNumber, station.AuxPrinter));

        // Truncated JSON gives an empty result rather than an exception.
        UseKds("[{\"StationAlias\":");
        Assert.Empty(KdsHelper.GetKdsStations());
        UseKds();
        Settings.UseKDS = false;
        Assert.Empty(KdsHelper.GetKdsStations());
        UseKds();
        KdsHelper.CanUseKDS = false;
        Assert.Empty(KdsHelper.GetKdsStations());

        (KdsHelper.kds_httpClient, Settings.KdsServerAddress) = (new HttpClient(), "no such host:x");
        // With an unusable server address, the lookup's failure is logged under GetKdsStations
        // instead of being thrown.
        KdsHelper.CanUseKDS = true;
        Assert.Contains("GetKdsStations", ErrorsLogged(() => KdsHelper.GetKdsStations()));
    }

    /// <summary>
    /// Serializes the properties to XML and reads them back under the root name PrintProperties.
    /// Every public property must survive the trip, and its name serves as the failure message.
    /// </summary>
    [Fact]
    public void GetXMLKitchenOrderPropertiesIsReadBackAsThePrintProperties()
    {
        // The sizes all differ and the booleans are mixed, so a field that is dropped or swapped
        // shows up as a mismatch.
        var properties = new KitchenOrderProperties
        {
            ItemFontFamily = "Consolas", OptionsFontFamily = "Verdana", ItemFontSize = 22, OptionsFontSize = 15, TicketNumberFontSize = 30, DateFontSize = 11, TableFontSize = 25,
            EmployeeNameFontSize = 12, OrderNumberFontSize = 13, ItemFontBold = false, ItemFontItalic = true, OptionsFontBold = true, OptionsFontItalic = false, PrintTicketNumber = false,
            PrintDate = false, PrintStationNumber = false, PrintEmployeeName = false, PrintOrderNumber = false, PrintCustomerInfo = false, NotesFontSize = 24, PaperWidth = 512
        };

        string xml = PrintHelper.GetXMLKitchenOrderProperties(properties);

        var back = (KitchenOrderProperties)new XmlSerializer(typeof(KitchenOrderProperties), new XmlRootAttribute("PrintProperties")).Deserialize(new StringReader(xml))!;
        foreach (var p in typeof(KitchenOrderProperties).GetProperties())
            Assert.True(Equals(p.GetValue(properties), p.GetValue(back)), p.Name);
    }
}
