/*
 * Defines LoyaltyPlan, a per-store plan with a description, an AccumulatePoints flag and the
 * Customers in it, which start as an empty list.
 */
namespace POSData.Models;

public partial class LoyaltyPlan
{
    public string LoyaltyPlanId { get; set; } = null!;

    public string StoreId { get; set; } = null!;

    public string? Description { get; set; }

    public bool AccumulatePoints { get; set; }

    public virtual ICollection<Customer> Customers { get; set; } = new List<Customer>();
}
