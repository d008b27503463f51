/*
 * Groups reports under a name and an optional icon. Reports is the inverse side of
 * Report.ReportGroup and starts empty.
 */
using System.Collections.Generic;

namespace POSData.Models;

public class ReportGroup
{
    public string ReportGroupId { get; set; } = null!;
    public string ReportGroupName { get; set; } = null!;
    public int? Displayorder { get; set; }
    public string? Icon { get; set; }

    public virtual ICollection<Report> Reports { get; set; } = new List<Report>();
}
