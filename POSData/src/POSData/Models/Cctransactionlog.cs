/*
 * Logs one card-processing exchange: the order and payment it belongs to, station, requested,
 * authorized and gratuity amounts, and the many result and reference strings returned for it. Only
 * Logid, Resultmsg, Registerid and Resultcode are required strings; every other text field may be
 * null. Station and Status are plain ints, so they default to zero when unset.
 */
using System;

namespace POSData.Models;

public partial class Cctransactionlog
{
    public string Logid { get; set; } = null!;

    public DateTime Logdate { get; set; }

    /// <summary>
    /// PaymentGuid and OrderGuid are held as strings, not Guid values, and nothing here checks
    /// their format.
    /// </summary>
    public string? PaymentGuid { get; set; }

    public string? OrderGuid { get; set; }

    public decimal? OrderNumber { get; set; }

    public int Station { get; set; }

    public decimal Amount { get; set; }

    public decimal Authorizeamount { get; set; }

    public decimal Gratuityamount { get; set; }

    public string Resultmsg { get; set; } = null!;

    public string? Authcode { get; set; }

    public string? Refnumber { get; set; }

    public string Registerid { get; set; } = null!;

    public string Resultcode { get; set; } = null!;

    public string? Messagetext { get; set; }

    public string? Pnref { get; set; }

    public int Status { get; set; }

    public string? Responseorigin { get; set; }

    public string? DsiRetCode { get; set; }

    public string? CmdStatus { get; set; }

    public string? TransType { get; set; }

    public string? Token { get; set; }

    public string? TransDetails { get; set; }

    public string? Transportkey { get; set; }

    public string? Entrymode { get; set; }

    public string? TextResponse { get; set; }

    public string? EmvData { get; set; }

    public string? Paymenttype { get; set; }

    public string? Dejavootranstype { get; set; }

    public string? Cmvresult { get; set; }

    public string? Extdata { get; set; }

    public string? AcqRefData { get; set; }

    public string? RecordNo { get; set; }

    public string? Processdata { get; set; }

    public string? Signaturee { get; set; }

    /// <summary>
    /// Batched starts false on a new instance.
    /// </summary>
    public bool Batched { get; set; }

    public string? ControlNum { get; set; }

    /// <summary>
    /// AcntLast4 is an optional string with no length rule enforced here.
    /// </summary>
    public string? AcntLast4 { get; set; }
}
