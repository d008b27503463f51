/*
 * Test fixture that each printing test calls first. Open sets POS_PRINTER_DIR to a temporary
 * folder and deletes that folder. It then replaces the static store, station, printer, payment
 * method, order type, tax and identity settings with one fixed sample set. Printed reads back what
 * was written for one printer name. Because this state is static and shared, test parallelization
 * is disabled for the assembly.
 */
using System.Text;
using POSBusiness.Helpers;
using POSBusiness.Security;
using POSBusiness.SystemSetup;
using PrintSpooler;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace POS.Shared.Tests;

public static class Store
{
    /// <summary>
    /// These printer names also select the files that Printed reads.
    /// </summary>
    public const string Receipt = "RECEIPT";
    public const string Journal = "JOURNAL";
    public const string Kitchen = "KITCHEN";

    public static void Open()
    {
        string folder = Path.Combine(Path.GetTempPath(), "pos-shared-tests");
        Environment.SetEnvironmentVariable("POS_PRINTER_DIR", folder);
        if (Directory.Exists(folder))
            Directory.Delete(folder, true);

        POSUtils.CurrentSettings = new POSSettings
        {
            Store = new POSStore { StoreName = "Cafe Luna", StoreAddress = "12 Main St", City = "Springfield", State = "IL", PostalCode = "62701", PhoneNumber = "555-0100" },
            Station = new POSStation { StationCode = "A" }
        };
        POSUtils.CurrentPrinters = new POSPrinters
        {
            StationNumber = 1, ReceiptPrinterName = Receipt, ReceiptPrinterLineFeed = 3, JournalPrinterName = Journal,
            Aux1PrinterName = Kitchen, Aux1NumberOfCopies = 1, Aux1LineFeed = 2
        };
        // The station's printers are also the only global printer set.
        POSUtils.GlobalPrinters = new List<POSPrinters> { POSUtils.CurrentPrinters };
        POSUtils.PaymentMethods = new List<POSReadOnlyPaymentMethod>
        {
            new() { PaymentMethodNumber = 1, Description = "Cash" },
            new() { PaymentMethodNumber = 2, Description = "Check" },
            new() { PaymentMethodNumber = 3, Description = "Card", PreventOvertendering = true },
            new() { PaymentMethodNumber = 7, Description = "House Account" },
            new() { PaymentMethodNumber = 8, Description = "Voucher" }
        };
        POSUtils.OrderTypeList = new List<POSReadOnlyOrderType> { new() { OrderTypeNumber = 1, Description = "Dine In" }, new() { OrderTypeNumber = 3, Description = "Delivery", CustomName = "Home Delivery" } };
        POSUtils.TaxList = new List<POSData.Models.Tax> { new() { TaxId = 1, TaxName = "Sales Tax" } };
        ZenrilinPrincipal.CurrentIdentity = new ZenrilinIdentity { EmployeeFullName = "Maria Lopez" };
    }

    public static string Printed(string printer)
    {
        string file = WinSpool.PrinterFile(printer);
        // Latin-1 maps each byte to one char, so ESC/POS control bytes compare exactly. A printer
        // that was never written to reads as empty.
        return File.Exists(file) ? Encoding.Latin1.GetString(File.ReadAllBytes(file)) : string.Empty;
    }
}
