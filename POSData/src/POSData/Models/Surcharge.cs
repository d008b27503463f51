/*
 * A per-store surcharge whose single SurchargeAmount is read according to Isbypercentage. Flags
 * control whether it is active, added automatically or applied per item, and it has an int order
 * type.
 */
namespace POSData.Models;

public class Surcharge
{
    public string SurchargeId { get; set; } = null!;
    public string StoreId { get; set; } = null!;
    public string SurchargeDesc { get; set; } = null!;
    public decimal SurchargeAmount { get; set; }
    public bool Isbypercentage { get; set; }
    public bool Active { get; set; }
    public bool AutoAdd { get; set; }
    public int OrderType { get; set; }
    public bool ApplyPerItem { get; set; }
}
