/*
 * Describes a store department with a name, optional secondary-language text, display order,
 * picture bytes and color, two flags, and its Items.
 */
using System.Collections.Generic;

namespace POSData.Models;

public partial class Department
{
    public string DepartmentId { get; set; } = null!;

    public string StoreId { get; set; } = null!;

    public string Name { get; set; } = null!;

    public string? SecondaryLanguage { get; set; }

    /// <summary>
    /// Displayorder is nullable, so an unset order is null rather than zero.
    /// </summary>
    public int? Displayorder { get; set; }

    public byte[]? Picture { get; set; }

    public string? Color { get; set; }

    public bool IsOptionGroup { get; set; }

    public bool IsRetailOnly { get; set; }

    /// <summary>
    /// Items starts as an empty list on a new instance.
    /// </summary>
    public virtual ICollection<Item> Items { get; set; } = new List<Item>();
}
