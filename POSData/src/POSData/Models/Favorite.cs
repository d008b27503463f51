/*
 * Stores an optional item id under its own Id.
 */
namespace POSData.Models;

public partial class Favorite
{
    public string Id { get; set; } = null!;

    public string? Itemid { get; set; }
}
