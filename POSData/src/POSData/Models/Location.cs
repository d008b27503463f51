/*
 * Defines Location, a named location in a store with an optional display order and an Active flag.
 */
namespace POSData.Models;

public partial class Location
{
    public string LocationId { get; set; } = null!;

    public string StoreId { get; set; } = null!;

    public string? LocationName { get; set; }

    public int? Displayorder { get; set; }

    public bool Active { get; set; }
}
