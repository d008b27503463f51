/*
 * Holds one row of printer and cash-drawer settings. There are six print slots (receipt, journal
 * and four auxiliary), each described by a parallel group of name, type, copy count, auto-print,
 * line feed and partial-cut fields, plus receipt layout flags. EF Core maps it by convention with
 * PrinterId as the key. StoreId and StationId are plain columns with no navigation, so nothing
 * here links a row to a store or station.
 */
namespace POSData.Models;

public class Printer
{
    /// <summary>
    /// null! only silences the compiler. EF Core fills the value when reading, but a new instance
    /// must be given a value before saving because it maps to the required key column.
    /// </summary>
    public string PrinterId { get; set; } = null!;
    public string? StoreId { get; set; }
    public int? StationId { get; set; }
    /// <summary>
    /// Type codes are plain ints with no enum or range check in this class, so the accepted values
    /// are fixed only by the code that reads them.
    /// </summary>
    public int CashDrawerType { get; set; }
    public string? CashdrawerCustomCommand { get; set; }
    public string? CashdrawerPort { get; set; }
    public bool EscPos { get; set; }
    public string? ReceiptPrinterName { get; set; }
    public int ReceiptPrinterType { get; set; }
    public int? ReceiptNumberOfCopies { get; set; }
    public bool ReceiptAutoprint { get; set; }
    public int? ReceiptLinefeed { get; set; }
    /// <summary>
    /// Partial-cut settings are strings, not booleans, in every slot.
    /// </summary>
    public string? ReceiptPartialcut { get; set; }
    public int? ReceiptLeftmargin { get; set; }
    public string? JournalPrinterName { get; set; }
    public int JournalPrinterType { get; set; }
    public int? JournalNumberOfCopies { get; set; }
    public bool JournalAutoprint { get; set; }
    public int? JournalLinefeed { get; set; }
    public string? JournalPartialcut { get; set; }
    public string? Aux1PrinterName { get; set; }
    /// <summary>
    /// The auxiliary slots add an alias and a non-nullable top line feed, which receipt and journal
    /// lack; only the receipt slot has a left margin.
    /// </summary>
    public int Aux1PrinterType { get; set; }
    public int? Aux1NumberOfCopies { get; set; }
    public string? Aux1PrinterAlias { get; set; }
    public int? Aux1Linefeed { get; set; }
    public int Aux1Toplinefeed { get; set; }
    public bool Aux1AutoPrint { get; set; }
    public string? Aux1Partialcut { get; set; }
    public string? Aux2PrinterName { get; set; }
    public int Aux2PrinterType { get; set; }
    public int? Aux2NumberOfCopies { get; set; }
    public string? Aux2PrinterAlias { get; set; }
    public int? Aux2Linefeed { get; set; }
    public int Aux2Toplinefeed { get; set; }
    public bool Aux2AutoPrint { get; set; }
    public string? Aux2Partialcut { get; set; }
    public string? Aux3PrinterName { get; set; }
    public int Aux3PrinterType { get; set; }
    public int? Aux3NumberOfCopies { get; set; }
    public string? Aux3PrinterAlias { get; set; }
    public int? Aux3Linefeed { get; set; }
    public int Aux3Toplinefeed { get; set; }
    public bool Aux3AutoPrint { get; set; }
    public string? Aux3Partialcut { get; set; }
    public string? Aux4PrinterName { get; set; }
    public int Aux4PrinterType { get; set; }
    public int? Aux4NumberOfCopies { get; set; }
    public string? Aux4PrinterAlias { get; set; }
    public int? Aux4Linefeed { get; set; }
    public int Aux4Toplinefeed { get; set; }
    public bool Aux4AutoPrint { get; set; }
    public string? Aux4Partialcut { get; set; }
    /// <summary>
    /// Logo locations are stored as plain text paths, and nothing here checks that the files exist.
    /// </summary>
    public string? PrinterLogoPath { get; set; }
    public string? PrinterFooterLogoPath { get; set; }
    public bool PrintOptionsInRed { get; set; }
    public bool HideStoreName { get; set; }
    public bool Useauxlanguageforkitchen { get; set; }
    public bool Hideinclusivetax { get; set; }
    public bool Hideordernumber { get; set; }
    public bool Hideticketnumber { get; set; }
    public bool Printgratuityline { get; set; }
}
