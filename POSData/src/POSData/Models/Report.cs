/*
 * Describes one report within a group. ReportGroupId is non-nullable, so every report must belong
 * to a ReportGroup. Its parameters load through ReportParameters, which starts as an empty list
 * rather than null.
 */
using System.Collections.Generic;

namespace POSData.Models;

public class Report
{
    public string ReportId { get; set; } = null!;
    public string ReportGroupId { get; set; } = null!;
    public string ReportName { get; set; } = null!;
    public int? Displayorder { get; set; }
    public bool Active { get; set; }
    public string? CustomReportCode { get; set; }

    public virtual ReportGroup ReportGroup { get; set; } = null!;
    public virtual ICollection<ReportParameter> ReportParameters { get; set; } = new List<ReportParameter>();
}
