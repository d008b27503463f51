/*
 * Defines Item, the record for one item in a store: identifiers, names and descriptions, a default
 * price plus many alternate prices, four tax flags, print and display routing numbers, stock and
 * cost figures, and links to its category, department and dependent collections. It holds data
 * only, and no member computes anything. Any rule about which price or tax applies has to live in
 * code that reads these properties. The class is partial, so another file can add members to it
 * without editing this one.
 */
namespace POSData.Models;

public partial class Item
{
    /// <summary>
    /// ItemId and StoreId are non-nullable but start as null through null!, so a new Item holds
    /// null in both until a caller sets them, and the compiler gives no warning about it.
    /// </summary>
    public string ItemId { get; set; } = null!;

    public string StoreId { get; set; } = null!;

    public string? CategoryId { get; set; }

    public string? DepartmentId { get; set; }

    public int ItemType { get; set; }

    public string? ItemName { get; set; }

    public string? ItemDescription { get; set; }

    /// <summary>
    /// Defaultprice is one of many stored prices (DineInPrice through PickupPrice, Xyprice,
    /// NoPrice, ExtraPrice, Price5 to Price11), and nothing here chooses among them.
    /// </summary>
    public decimal Defaultprice { get; set; }

    /// <summary>
    /// The four ApplyTax flags are independent, so any combination can be stored, including all
    /// false.
    /// </summary>
    public bool ApplyTax1 { get; set; }

    public bool ApplyTax2 { get; set; }

    public bool ApplyTax3 { get; set; }

    public bool ApplyTax4 { get; set; }

    /// <summary>
    /// Picture holds raw bytes and PicturePath holds a path string. Both are optional, and nothing
    /// here keeps them in step.
    /// </summary>
    public byte[]? Picture { get; set; }

    public string? Barcode { get; set; }

    public bool Orderbyweight { get; set; }

    public bool Isstockitem { get; set; }

    public string? Color { get; set; }

    public string? Itemcode { get; set; }

    public string? Skunumber { get; set; }

    public int? Displayindex { get; set; }

    /// <summary>
    /// Itemcost and Qtyonhand are nullable, so a missing value is kept apart from zero.
    /// </summary>
    public decimal? Itemcost { get; set; }

    public decimal? Qtyonhand { get; set; }

    public string? SecondaryLanguage { get; set; }

    /// <summary>
    /// Auxprinter is nullable, but Auxprinter2, AuxDisplay and AuxDisplay2 are not, so those three
    /// are 0 on a new instance.
    /// </summary>
    public int? Auxprinter { get; set; }

    public int Auxprinter2 { get; set; }

    public int AuxDisplay { get; set; }

    public string? PopupOptioncategory { get; set; }

    public int Xyminqty { get; set; }

    public decimal Xyprice { get; set; }

    public string? Xypricenote { get; set; }

    public decimal DineInPrice { get; set; }

    public decimal BarTabPrice { get; set; }

    public decimal ToGoPrice { get; set; }

    public decimal DeliveryPrice { get; set; }

    public decimal PickupPrice { get; set; }

    public bool ShowPizzaBuilder { get; set; }

    public bool PromptPrice { get; set; }

    public bool PromptQty { get; set; }

    public bool IsBarItem { get; set; }

    public bool IsRandomWeightPrice { get; set; }

    public int CheckidLevel { get; set; }

    public string? PicturePath { get; set; }

    public string? CodigoCabys { get; set; }

    public bool PrintOnReceipt { get; set; }

    public bool IsEbtFoodStamp { get; set; }

    public bool AllowNo { get; set; }

    public decimal NoPrice { get; set; }

    public bool AllowExtra { get; set; }

    public decimal ExtraPrice { get; set; }

    public bool Ispizzatopping { get; set; }

    public bool Isactive { get; set; }

    public string? Location { get; set; }

    public int IngredientDeductionMethod { get; set; }

    public bool IsDisabled { get; set; }

    public int AuxDisplay2 { get; set; }

    public bool PrintLabel { get; set; }

    public decimal Price5 { get; set; }

    public decimal Price6 { get; set; }

    public decimal Price7 { get; set; }

    public decimal Price8 { get; set; }

    public decimal Price9 { get; set; }

    public decimal Price10 { get; set; }

    public decimal Price11 { get; set; }

    /// <summary>
    /// The collection navigations start as empty lists, so looping over them on a fresh Item never
    /// meets null. Category and Department are nullable single references.
    /// </summary>
    public virtual ICollection<AssociatedItem> AssociatedItems { get; set; } = new List<AssociatedItem>();

    public virtual Category? Category { get; set; }

    public virtual Department? Department { get; set; }

    public virtual ICollection<InventoryIngredient> InventoryIngredients { get; set; } = new List<InventoryIngredient>();

    public virtual ICollection<ItemAutoPrice> ItemAutoPrices { get; set; } = new List<ItemAutoPrice>();

    public virtual ICollection<ItemOptionXref> ItemOptionXrefs { get; set; } = new List<ItemOptionXref>();
}
