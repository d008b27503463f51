/*
 * Stores a supplier's contact, address and ordering defaults for one store. Only VendorId, StoreId
 * and Active are required; every other field may be null.
 */
namespace POSData.Models;

public class Vendor
{
    public string VendorId { get; set; } = null!;
    public string StoreId { get; set; } = null!;
    public string? FirstName { get; set; }
    public string? LastName { get; set; }
    public string? Company { get; set; }
    public string? Address1 { get; set; }
    public string? Address2 { get; set; }
    public string? City { get; set; }
    public string? State { get; set; }
    public string? ZipCode { get; set; }
    public string? Phonenumber { get; set; }
    public string? Faxnumber { get; set; }
    public string? Country { get; set; }
    public string? Email { get; set; }
    public string? Website { get; set; }
    public decimal? MinimumOrder { get; set; }
    public string? TaxId { get; set; }
    /// <summary>
    /// Terms and TaxId are free strings. No navigation ties Terms to the Term entity, and this
    /// TaxId differs in type from the int Tax.TaxId.
    /// </summary>
    public string? Terms { get; set; }
    /// <summary>
    /// short? maps to a 16-bit column, and the meaning of its codes isn't defined in this class.
    /// </summary>
    public short? DefaultOrderingMode { get; set; }
    public string? DefaultBillableDepartment { get; set; }
    public short? DefaultPoDelivery { get; set; }
    public bool Active { get; set; }
}
