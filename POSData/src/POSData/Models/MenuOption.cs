/*
 * Defines MenuOption, an option with a name, a second name, a base price, an optional color, no
 * and extra flags with their prices, and a category id. Every string except the color starts null
 * through null!.
 */
namespace POSData.Models;

public partial class MenuOption
{
    public string MenuOptionGuid { get; set; } = null!;

    public string MenuOptionName { get; set; } = null!;

    public string MenuOptionSecondname { get; set; } = null!;

    public decimal MenuOptionPrice { get; set; }

    public string? MenuOptionColor { get; set; }

    public bool IsActive { get; set; }

    public bool AllowNo { get; set; }

    public decimal NoPrice { get; set; }

    public bool AllowExtra { get; set; }

    public decimal ExtraPrice { get; set; }

    public string CategoryId { get; set; } = null!;
}
