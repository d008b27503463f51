/*
 * Describes a store's item category with a name, active and option flags, modify and sync
 * timestamps, and the Items in it.
 */
using System;
using System.Collections.Generic;

namespace POSData.Models;

public partial class Category
{
    public string CategoryId { get; set; } = null!;

    public string StoreId { get; set; } = null!;

    public string Name { get; set; } = null!;

    public bool IsOptionCategory { get; set; }

    public DateTime? ModifyDate { get; set; }

    public DateTime? SyncDate { get; set; }

    public bool Active { get; set; }

    /// <summary>
    /// Items starts as an empty list on a new instance.
    /// </summary>
    public virtual ICollection<Item> Items { get; set; } = new List<Item>();
}
