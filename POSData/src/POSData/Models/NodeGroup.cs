/*
 * Defines NodeGroup, a named, colored and ordered group of Node records for a store. Its Nodes
 * collection starts as an empty list.
 */
namespace POSData.Models;

public partial class NodeGroup
{
    public string NodeGroupId { get; set; } = null!;

    public string StoreId { get; set; } = null!;

    public string? NodeGroupName { get; set; }

    public string? GroupColor { get; set; }

    public int? Displayorder { get; set; }

    public bool Isactive { get; set; }

    public virtual ICollection<Node> Nodes { get; set; } = new List<Node>();
}
