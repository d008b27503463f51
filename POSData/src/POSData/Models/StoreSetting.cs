/*
 * Holds a store's name, address and contact details. It is keyed by StoreId as set in
 * POSDbContext, so there is one row per store id. Other entities refer to a store only through
 * their own StoreId strings.
 */
namespace POSData.Models;

public class StoreSetting
{
    public string StoreId { get; set; } = null!;
    public int StoreNumber { get; set; }
    public string CompanyName { get; set; } = null!;
    public string MainAddress { get; set; } = null!;
    public string City { get; set; } = null!;
    public string State { get; set; } = null!;
    public string PostalCode { get; set; } = null!;
    public string? Phonenumber { get; set; }
    public string? Email { get; set; }
    public string? Website { get; set; }
    public string? Sfrd { get; set; }
    public string? Sn { get; set; }
    public string? Acod { get; set; }
    public string? AuxprinterStyle2 { get; set; }
}
