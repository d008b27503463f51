/*
 * Defines ItemAutoPrice, a Price tied to one Item through ItemId, with an optional weekday and
 * optional start and stop times.
 */
namespace POSData.Models;

public partial class ItemAutoPrice
{
    public string Id { get; set; } = null!;

    public string ItemId { get; set; } = null!;

    public int? WeekDay { get; set; }

    public DateTime? StartTime { get; set; }

    public DateTime? StopTime { get; set; }

    public decimal Price { get; set; }

    public string? Description { get; set; }

    public virtual Item Item { get; set; } = null!;
}
