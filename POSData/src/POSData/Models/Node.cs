/*
 * Defines Node, a shape placed within one NodeGroup. It holds a name, an optional guest limit, a
 * picture, position, Witdh, Height, rotation, shape and color, plus interaction and active flags.
 */
namespace POSData.Models;

public partial class Node
{
    public string NodeId { get; set; } = null!;

    public string NodeGroupId { get; set; } = null!;

    public string StoreId { get; set; } = null!;

    public string? NodeName { get; set; }

    public int? Maxguest { get; set; }

    public byte[]? Picture { get; set; }

    /// <summary>
    /// All geometry values are nullable doubles, so a node with no geometry carries nulls rather
    /// than zeros.
    /// </summary>
    public double? PositionX { get; set; }

    public double? PositionY { get; set; }

    public double? Witdh { get; set; }

    public double? Height { get; set; }

    public double? RotateAngle { get; set; }

    public string? Shape { get; set; }

    public bool Userinteraction { get; set; }

    public bool Active { get; set; }

    public string? Color { get; set; }

    public virtual NodeGroup NodeGroup { get; set; } = null!;
}
