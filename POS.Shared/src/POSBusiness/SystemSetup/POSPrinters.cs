/*
 * Per-station printer setup: one receipt printer, one journal printer and four auxiliary printers.
 * Each has a name, a numeric type and line feeds, and all but the journal printer have a cut
 * command; receipt printing flags sit alongside them. A second class describes a label printer. No
 * defaults are set, so numbers start at zero, flags at false and strings at null.
 */
namespace POSBusiness.SystemSetup;

public class POSPrinters
{
    public int StationNumber { get; set; }
    public string ReceiptPrinterName { get; set; }
    /// <summary>
    /// The tests set 6 here and then expect cashier reports to contain no ESC or GS bytes.
    /// </summary>
    public int ReceiptPrinterType { get; set; }
    public int ReceiptPrinterLineFeed { get; set; }
    public int ReceiptLeftMargin { get; set; }
    public string ReceiptPartialCutCommand { get; set; }
    public string ReceiptLogoPath { get; set; }
    public string ReceiptFooterLogoPath { get; set; }
    public string JournalPrinterName { get; set; }
    public int JournalPrinterType { get; set; }
    public int JournalPrinterLineFeed { get; set; }
    public bool HideStoreName { get; set; }
    public bool HideTicketNumber { get; set; }
    public bool HideOrderNumber { get; set; }
    public bool PrintOptionsInRed { get; set; }
    public bool UseAuxLanguageForKitchen { get; set; }
    public string Aux1PrinterName { get; set; }
    public int Aux1PrinterType { get; set; }
    public int Aux1NumberOfCopies { get; set; }
    public int Aux1TopLineFeed { get; set; }
    public int Aux1LineFeed { get; set; }
    /// <summary>
    /// Text of comma-separated decimal character codes: a test sets "27,109" and expects the
    /// kitchen ticket to end with ESC followed by m.
    /// </summary>
    public string Aux1PartialCutCommand { get; set; }
    public bool AutoPrintAux1 { get; set; }
    public string Aux2PrinterName { get; set; }
    public int Aux2PrinterType { get; set; }
    public int Aux2NumberOfCopies { get; set; }
    public int Aux2TopLineFeed { get; set; }
    public int Aux2LineFeed { get; set; }
    public string Aux2PartialCutCommand { get; set; }
    public bool AutoPrintAux2 { get; set; }
    public string Aux3PrinterName { get; set; }
    public int Aux3PrinterType { get; set; }
    public int Aux3NumberOfCopies { get; set; }
    public int Aux3TopLineFeed { get; set; }
    public int Aux3LineFeed { get; set; }
    public string Aux3PartialCutCommand { get; set; }
    public bool AutoPrintAux3 { get; set; }
    public string Aux4PrinterName { get; set; }
    public int Aux4PrinterType { get; set; }
    public int Aux4NumberOfCopies { get; set; }
    public int Aux4TopLineFeed { get; set; }
    public int Aux4LineFeed { get; set; }
    public string Aux4PartialCutCommand { get; set; }
    public bool AutoPrintAux4 { get; set; }
}

public class POSLabelPrinter
{
    public string PrinterName { get; set; }
    public int PrinterType { get; set; }
    public int PrintOrientation { get; set; }
    public int PrintPageSize { get; set; }
}
