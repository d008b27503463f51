/*
 * Defines OrderType, a named order type with an optional TypeId, custom name and auto note, a
 * RequireCustomer int, an Active flag and a sort order.
 */
namespace POSData.Models;

public partial class OrderType
{
    public string OrderTypeId { get; set; } = null!;

    public string? Description { get; set; }

    public int? TypeId { get; set; }

    public string? CustomName { get; set; }

    public string? AutoNote { get; set; }

    public int RequireCustomer { get; set; }

    public bool Active { get; set; }

    public int SortOrder { get; set; }
}
