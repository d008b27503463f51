/*
 * Links an optional image path to a store and an optional station id.
 */
namespace POSData.Models;

public partial class DisplayImage
{
    public string Id { get; set; } = null!;

    public string StoreId { get; set; } = null!;

    public int? Stationid { get; set; }

    public string? ImagePath { get; set; }
}
