/*
 * Fills the global POS settings with one store, one receipt printer and cash as the one payment
 * method, prints the receipt of a cash order, and shows what reached the printer. The spool file
 * is deleted first because writes append to it, so it then holds only this receipt.
 */
using System.Text;
using System.Text.RegularExpressions;
using POS.Shared.Helpers;
using POSBusiness.Helpers;
using POSBusiness.Operation;
using POSBusiness.SystemSetup;
using PrintSpooler;

POSUtils.CurrentSettings = new POSSettings
{
    Store = new POSStore { StoreName = "Cafe Luna", StoreAddress = "12 Main St", City = "Springfield", State = "IL", PostalCode = "62701", PhoneNumber = "555-0100" }
};
POSUtils.CurrentPrinters = new POSPrinters { ReceiptPrinterName = "FrontCounter", ReceiptPrinterLineFeed = 3 };
POSUtils.PaymentMethods = new List<POSReadOnlyPaymentMethod> { new() { PaymentMethodNumber = (int)PaymentMethod.Cash, Description = "Cash" } };

var burger = new POSOrderDetail { ItemName = "Burger", ItemPrice = 8.50m };
burger.OptionList.Add(new POSOrderDetail { ItemName = "Extra cheese", ItemPrice = 1.00m });
var order = new POSOrder
{
    OrderNumber = 1042, TicketNumber = 7, OrderDate = DateTime.Now, StationId = 1, EmployeeName = "Maria Lopez", OrderStatus = 2,
    Amount = 12.00m, AmountDue = 12.00m,
    OrderDetailsList = new POSOrderDetailList { burger, new POSOrderDetail { ItemName = "Lemonade", ItemPrice = 2.50m } },
    PaymentList = new List<POSPayment> { new() { PaymentMethod = (int)PaymentMethod.Cash, PaymentDate = DateTime.Now, AmountTendered = 20.00m, AmountPaid = 12.00m } }
};

string printerFile = WinSpool.PrinterFile("FrontCounter");
if (File.Exists(printerFile))
    File.Delete(printerFile);
await PrintHelper.PrintReceipt(order);

Console.WriteLine($"What reached the printer ({printerFile}), printer commands left out:");
string printed = Encoding.Latin1.GetString(File.ReadAllBytes(printerFile));
// Latin1 turns each byte into one char. The pattern removes GS L with its two following bytes,
// then any other ESC or GS with two bytes, and Singleline lets those bytes be newlines.
Console.WriteLine(Regex.Replace(printed, "\u001DL..|[\u001B\u001D]..", "", RegexOptions.Singleline));
