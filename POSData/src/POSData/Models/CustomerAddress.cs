/*
 * Stores one address for a customer, with its own delivery charge and comp, primary and active
 * flags, an int AddressType, and a required navigation back to Customer, which lists these in
 * CustomerAddresses.
 */
namespace POSData.Models;

public partial class CustomerAddress
{
    public string AddressId { get; set; } = null!;

    public string CustomerId { get; set; } = null!;

    public string StoreId { get; set; } = null!;

    public string Address { get; set; } = null!;

    public string City { get; set; } = null!;

    public string State { get; set; } = null!;

    public string Postalcode { get; set; } = null!;

    /// <summary>
    /// DeliveryCharge is nullable here as on Customer, while DeliveryComp starts at zero.
    /// </summary>
    public decimal? DeliveryCharge { get; set; }

    public decimal DeliveryComp { get; set; }

    public bool IsPrimary { get; set; }

    public bool Active { get; set; }

    public int AddressType { get; set; }

    public virtual Customer Customer { get; set; } = null!;
}
