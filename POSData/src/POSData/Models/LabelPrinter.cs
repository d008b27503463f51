/*
 * Defines LabelPrinter, a label printer setting for an optional station: a printer name, numeric
 * type, job, orientation and page size codes, and an optional default label file.
 */
namespace POSData.Models;

public partial class LabelPrinter
{
    public string Id { get; set; } = null!;

    public int? StationId { get; set; }

    public string? PrinterName { get; set; }

    public int? PrinterType { get; set; }

    public int? PrinterJob { get; set; }

    public int? PrintOrientation { get; set; }

    public int? PrintPageSize { get; set; }

    public bool HasDefaultLabel { get; set; }

    public string? DefaultLabelFile { get; set; }
}
