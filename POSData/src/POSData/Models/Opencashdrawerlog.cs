/*
 * Defines Opencashdrawerlog, one dated entry for an opened cash drawer. It holds a required
 * reason, amounts in and out, the station, and a required link to a Cashier record through
 * CashierlogId.
 */
namespace POSData.Models;

public partial class Opencashdrawerlog
{
    public string Id { get; set; } = null!;

    public string? StoreId { get; set; }

    public string? EmployeeId { get; set; }

    public DateTime Datelog { get; set; }

    public string Reason { get; set; } = null!;

    public decimal AmountIn { get; set; }

    public decimal AmountOut { get; set; }

    public int StationId { get; set; }

    public string CashierlogId { get; set; } = null!;

    public virtual Cashier Cashierlog { get; set; } = null!;
}
