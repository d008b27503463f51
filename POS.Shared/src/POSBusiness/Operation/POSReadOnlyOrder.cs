/*
 * Plain data record of an order's number, ticket, date and type.
 */
namespace POSBusiness.Operation;

public class POSReadOnlyOrder
{
    public decimal OrderNumber { get; set; }
    public decimal TicketNumber { get; set; }
    public DateTime OrderDate { get; set; }
    public int OrderType { get; set; }
}
