/*
 * Maps an internal report name to a display report name, with an AutoSend flag.
 */
namespace POSData.Models;

public partial class EmailReport
{
    public string Id { get; set; } = null!;

    public string InternalReportName { get; set; } = null!;

    public string ReportName { get; set; } = null!;

    public bool AutoSend { get; set; }
}
