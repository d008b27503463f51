/*
 * Groups store, station and system-wide settings into one object. A new instance starts with empty
 * nested parts, so chained reads such as Store.SystemWideSettings work on it. The currency symbol
 * defaults to "$" and the number of decimals to 2; every other value starts at its type's default.
 */
namespace POSBusiness.SystemSetup;

public class POSSettings
{
    public POSStore Store { get; set; } = new POSStore();
    public POSStation Station { get; set; } = new POSStation();
}

public class POSStore
{
    public string StoreName { get; set; }
    public string StoreAddress { get; set; }
    public string City { get; set; }
    public string State { get; set; }
    public string PostalCode { get; set; }
    public string PhoneNumber { get; set; }
    public string CurrencySymbol { get; set; } = "$";
    public string TipCustom1Name { get; set; }
    public string TipCustom2Name { get; set; }
    public string TipCustom3Name { get; set; }
    public string TipCustom4Name { get; set; }
    public string AuxPrinterStyle2 { get; set; }
    public POSSystemWideSettings SystemWideSettings { get; set; } = new POSSystemWideSettings();
}

public class POSStation
{
    public string StationCode { get; set; }
    public bool ShowSpecialInstructions { get; set; }
}

public class POSSystemWideSettings
{
    public string ReceiptHeaderNote { get; set; }
    public string ReceiptFooterNote1 { get; set; }
    public string ReceiptFooterNote2 { get; set; }
    public string CustomerIdLabel { get; set; }
    public int ReceiptCustomerInfoSize { get; set; }
    /// <summary>
    /// Zero-padding width for ticket numbers: with 3, ticket 7 prints as 007.
    /// </summary>
    public int TicketNumberPadding { get; set; }
    public int NumberOfDecimals { get; set; } = 2;
    public bool UseTicketNumberFormat { get; set; }
    public bool UseRepDominicanaNCF { get; set; }
    public int EnableFacturaElectronicaIntegration { get; set; }
    public bool PrintIdenticalItemsGrouped { get; set; }
    public bool PrintLinkItems { get; set; }
    public bool PrintOptionsWithZeroPrice { get; set; }
    public bool PrintTaxPerItemOnReceipts { get; set; }
    public bool PrintTaxBaseAmount { get; set; }
    public bool PrintGratuityLine { get; set; }
    public string SuggestedGratuities { get; set; }
    public bool DoNotPrintNotesOnCustomerReceipt { get; set; }
    public bool PrintNumberOfItemsSold { get; set; }
    public string ForeignCurrencyName { get; set; }
    public string ForeignCurrencyRate { get; set; }
    public bool GiftCardsDoNotExpire { get; set; }
    public int PDFPrinterType { get; set; }
    /// <summary>
    /// A test expects this alias to replace the KITCHEN heading on aux printer 1's ticket, and to
    /// appear as the TM-style printer name.
    /// </summary>
    public string Aux1Alias { get; set; }
    public string Aux2Alias { get; set; }
    public string Aux3Alias { get; set; }
    public string Aux4Alias { get; set; }
    /// <summary>
    /// With this and PrintTotalGuestCountOnKitchen both on, a test expects the TM-style table line
    /// "Table: 5, 4 Guests".
    /// </summary>
    public bool UseGuestCountForDineInOrders { get; set; }
    public bool PrintTotalGuestCountOnKitchen { get; set; }
    public bool PrintSeparatorLineInAuxiliaryPrinter { get; set; }
    public bool EnableKitchenCoordination { get; set; }
    public bool PrintItemList { get; set; }
    public bool UseKDS { get; set; }
    /// <summary>
    /// JSON array of stations, each with StationAlias, StationNumber and AuxPrinter. Text that does
    /// not parse gives no stations.
    /// </summary>
    public string KdsStationList { get; set; }
    public string KdsServerAddress { get; set; }
}
