/*
 * Defines PaymentMethod, a per-store tender setting: a description, numeric Id and sort order,
 * cash drawer and overtender flags, a maximum amount, a rounding value and method, and a surcharge
 * that may be a percentage.
 */
namespace POSData.Models;

public partial class PaymentMethod
{
    /// <summary>
    /// PaymentMethodGuid and Id are two separate identifiers, one string and one int.
    /// </summary>
    public string PaymentMethodGuid { get; set; } = null!;

    public string StoreId { get; set; } = null!;

    public string Description { get; set; } = null!;

    public int Id { get; set; }

    public int SortOrder { get; set; }

    public bool PopCashDrawer { get; set; }

    public bool PreventOvertendering { get; set; }

    public decimal MaximumAmount { get; set; }

    public decimal RoundValue { get; set; }

    public int RoundMethod { get; set; }

    public string? SurchargeDesc { get; set; }

    public decimal SurchargeAmount { get; set; }

    public bool SurchargeIsbypercentage { get; set; }

    public bool Active { get; set; }
}
