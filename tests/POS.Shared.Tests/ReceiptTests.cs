using POS.Shared.Helpers;
using POSBusiness.Helpers;
using POSBusiness.Operation;

namespace POS.Shared.Tests;

public class ReceiptTests
{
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
        Assert.Contains("1    Burger" + "8.50".PadLeft(42 - 11), receipt);
        Assert.Contains("       Extra cheese", receipt);
        Assert.Contains("1    Lemonade", receipt);
        Assert.Contains("SubTotal:" + "12.00".PadLeft(42 - 9), receipt);
        Assert.Contains("Sales Tax:" + "0.96".PadLeft(42 - 10), receipt);
        Assert.Contains("Total:" + "12.96".PadLeft(42 - 6), receipt);
        Assert.Contains("Cash:" + "12.96".PadLeft(42 - 5), receipt);
        Assert.Contains("Change:" + "7.04".PadLeft(42 - 7), receipt);
        Assert.Contains("** SETTLED:", receipt);
        Assert.EndsWith(RawPrinterHelper.LineFeed(3) + RawPrinterHelper.PartialCutEPSON, receipt);
        Assert.Equal(string.Empty, Store.Printed(Store.Journal));
    }
}
