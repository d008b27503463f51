/*
 * Defines ItemOptionXref, which links an ItemId to a MenuOptionId for one store. It carries level
 * and display ordering, a price, no and extra flags with their prices, a Maxlimit and a default
 * flag.
 */
namespace POSData.Models;

public partial class ItemOptionXref
{
    public string ItemOptionXrefId { get; set; } = null!;

    public string StoreId { get; set; } = null!;

    public string ItemId { get; set; } = null!;

    public string MenuOptionId { get; set; } = null!;

    public int LevelIndex { get; set; }

    public int DisplayIndex { get; set; }

    public bool Isforcedoption { get; set; }

    public decimal Price { get; set; }

    public bool AllowNo { get; set; }

    public decimal NoPrice { get; set; }

    public bool AllowExtra { get; set; }

    public decimal ExtraPrice { get; set; }

    public int Maxlimit { get; set; }

    public bool Ispizzatopping { get; set; }

    public string? Note { get; set; }

    public bool IsDefault { get; set; }

    /// <summary>
    /// This navigation is typed Item, not the MenuOption class, despite its name.
    /// </summary>
    public virtual Item MenuOption { get; set; } = null!;
}
