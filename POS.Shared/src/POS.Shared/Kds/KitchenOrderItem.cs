/*
 * Data holder for one item on a kitchen display; Status starts as Active and Modifiers stays null
 * until assigned.
 */
using System.Collections.Generic;

namespace POS.Shared.Kds
{
    public class KitchenOrderItem
    {
        public string ItemId { get; set; }
        public string ItemName { get; set; }
        public decimal Quantity { get; set; }
        public List<string> Modifiers { get; set; }
        public string Station { get; set; }
        public bool IsDone { get; set; }
        public KitchenItemStatus Status { get; set; } = KitchenItemStatus.Active;
    }
}
