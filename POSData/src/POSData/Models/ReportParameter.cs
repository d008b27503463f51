/*
 * One parameter of a report, linked to its Report through the required ReportId. ParamenterOrder
 * and ParameterType are optional ints.
 */
namespace POSData.Models;

public class ReportParameter
{
    public string ParameterId { get; set; } = null!;
    public string ReportId { get; set; } = null!;
    public string ParameterName { get; set; } = null!;
    public int? ParamenterOrder { get; set; }
    public int? ParameterType { get; set; }
    public string? SummaryName { get; set; }
    public string? MappingName { get; set; }

    public virtual Report Report { get; set; } = null!;
}
