/*
 * Holds one station's configuration as a single wide row. It covers login prompts, button sizes,
 * customer display, backup, pole display and scale serial settings, print-server sharing and
 * payment-terminal connections. EF Core maps it by convention with Id as the key. Every flag and
 * code is a plain column that this class neither validates nor links to other entities, so StoreId
 * and DefaultEmployeeId are required strings without navigations.
 */
using System;

namespace POSData.Models;

public class Station
{
    /// <summary>
    /// StationNumber is an int kept separately from the string key, and no uniqueness is configured
    /// for it in this model.
    /// </summary>
    public string Id { get; set; } = null!;
    public string StoreId { get; set; } = null!;
    public int StationNumber { get; set; }
    public string ComputerName { get; set; } = null!;
    public int OperationMode { get; set; }
    public int Language { get; set; }
    public bool ReqPwSettle { get; set; }
    public bool ReqPwOrderEntry { get; set; }
    public bool ReqPwdForEveryNeworder { get; set; }
    public string DefaultEmployeeId { get; set; } = null!;
    public bool ShowSpecialInstructions { get; set; }
    public int MessagesAutoCloseTime { get; set; }
    public bool GiftcardEnabled { get; set; }
    public bool ShowOpenCashdrawerBtn { get; set; }
    public bool ShowDineInBtn { get; set; }
    public string? DineinImage { get; set; }
    public bool ShowCustomersBtn { get; set; }
    public bool ShowTimecardBtn { get; set; }
    public bool AllowCashierOperations { get; set; }
    public bool UseSoundeffects { get; set; }
    public bool UseLcdDisplay { get; set; }
    public int LcdDisplaySlideshowSpeed { get; set; }
    public string? Lcddisplayimagepath { get; set; }
    public int LcddisplayTop { get; set; }
    public int LcddisplayLeft { get; set; }
    public int LcddisplayWindowStyle { get; set; }
    public int LcddisplayWindowState { get; set; }
    public string? Stationimagepath { get; set; }
    public int MenuGroupBtnSize { get; set; }
    public int ItemBtnSize { get; set; }
    public bool ReqPwdToexitProgram { get; set; }
    /// <summary>
    /// BackupTime and LastBkpDate are nullable, so a station that has never backed up can leave
    /// them empty.
    /// </summary>
    public string? BackupPath { get; set; }
    public bool Autobackup { get; set; }
    public DateTime? BackupTime { get; set; }
    public DateTime? LastBkpDate { get; set; }
    public bool UseNewSaleBtn { get; set; }
    public string? StationCode { get; set; }
    public bool EnableBarTabOrders { get; set; }
    public bool DoNotChargeTaxToBarItems { get; set; }
    public bool IsBackoffice { get; set; }
    public bool ReqImmediatePayment { get; set; }
    public bool ReturnToDineinScreen { get; set; }
    /// <summary>
    /// Baud rate, parity, data bits and stop bits are separate int codes whose meaning is set by
    /// the code that opens the port.
    /// </summary>
    public bool UsePoleDisplay { get; set; }
    public string? PoleDisplayPort { get; set; }
    public string? PoleDisplayLine1 { get; set; }
    public string? PoleDisplayLine2 { get; set; }
    public int PoleDisplayBaudrate { get; set; }
    public int PoleDisplayParity { get; set; }
    public int PoleDisplayDatabits { get; set; }
    public int PoleDisplayStopbits { get; set; }
    public int PoleDisplayType { get; set; }
    /// <summary>
    /// The scale has its own serial settings. TareAmount and ScaleCapacity are stored as text, so
    /// parsing them is left to their readers.
    /// </summary>
    public bool UseScale { get; set; }
    public string? ScalePort { get; set; }
    public int ScaleBaudrate { get; set; }
    public int ScaleParity { get; set; }
    public int ScaleDatabits { get; set; }
    public int ScaleStopbits { get; set; }
    public int ScaleType { get; set; }
    public string? ScaleCommand { get; set; }
    public int ScaleUnit { get; set; }
    public bool NeedRefreshCache { get; set; }
    public int DepartmentHeight { get; set; }
    public int DepartmentButtonWidth { get; set; }
    public int DepartmentButtonHeight { get; set; }
    public int ItemButtonWidth { get; set; }
    public int ItemButtonHeight { get; set; }
    /// <summary>
    /// EnablePrintserver and PrintserverPort describe this station sharing its printers. The remote
    /// fields that follow choose another PC's print server, with one UseRemote flag for each of the
    /// six slots in Printer.
    /// </summary>
    public bool EnablePrintserver { get; set; }
    public int PrintserverPort { get; set; }
    public bool UsePrintersFromOtherPc { get; set; }
    public string? RemotePrintserverName { get; set; }
    public string? RemotePrintserverIpaddress { get; set; }
    public int RemotePrintserverPort { get; set; }
    public bool UseRemoteReceiptprinter { get; set; }
    public bool UseRemoteJournalprinter { get; set; }
    public bool UseRemoteAux1printer { get; set; }
    public bool UseRemoteAux2printer { get; set; }
    public bool UseRemoteAux3printer { get; set; }
    public bool UseRemoteAux4printer { get; set; }
    public bool StationIsActive { get; set; }
    /// <summary>
    /// Payment-terminal settings are grouped by device, and each group has its own address or port,
    /// printer type, auto-print and tip flags.
    /// </summary>
    public string? EftclientAddress { get; set; }
    public int? EftclientPort { get; set; }
    public int? EftPrintertype { get; set; }
    public bool CutReceipt { get; set; }
    public bool EftAutoprint { get; set; }
    public bool EftAllowtips { get; set; }
    public string? DejavooUrl { get; set; }
    public string? RegisterId { get; set; }
    public string? Authkey { get; set; }
    public int? DejavooPrintertype { get; set; }
    public bool DejavooAutoprint { get; set; }
    public bool DejavooAllowtips { get; set; }
    public bool DejavooReqsignature { get; set; }
    public int? DejavooDeftranstype { get; set; }
    public bool Enabledebit { get; set; }
    public string? McryEmvSecuredevice { get; set; }
    public int? McryEmvComport { get; set; }
    public string? TareAmount { get; set; }
    public bool CreateBackupAtExit { get; set; }
    public string? ScaleCapacity { get; set; }
    public int ScalePolingInterval { get; set; }
    /// <summary>
    /// Four decimal Consecutivo columns are kept per station; this class doesn't change them.
    /// </summary>
    public decimal Consecutivo { get; set; }
    public decimal ConsecutivoTiquete { get; set; }
    public decimal ConsecutivoNotacredito { get; set; }
    public decimal ConsecutivoMsgreceptor { get; set; }
}
