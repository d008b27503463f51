/*
 * Records one audited action: store, date, station, type, acting and authorizing employees, old
 * and new amounts, and optional before and after text.
 */
namespace POSData.Models;

public partial class AuditLog
{
    public string LogId { get; set; } = null!;

    public string StoreId { get; set; } = null!;

    public DateTime Logdate { get; set; }

    public int? Stationid { get; set; }

    public int? LogType { get; set; }

    public string? Action { get; set; }

    public string? Employee { get; set; }

    /// <summary>
    /// AuthorizedBy is a required string here, while Employee may be null.
    /// </summary>
    public string AuthorizedBy { get; set; } = null!;

    public decimal OldAmount { get; set; }

    public decimal Amount { get; set; }

    public string? Before { get; set; }

    public string? After { get; set; }
}
