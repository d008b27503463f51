/*
 * Plain data carriers for one kitchen ticket. An order header of nullable strings sits alongside a
 * list of item entries and optional print settings, and nothing here validates or fills in the
 * header fields.
 */
using System;
using System.Collections.Generic;

namespace POS.Shared.Helpers
{
    public class KitchenOrder
    {
        public String? PrinterName { get; set; }

        public String? TicketNumber { get; set; }

        public String? Date { get; set; }

        public String? StationNumber { get; set; }

        public String? Table { get; set; }
        
        public String? EmployeeName { get; set; }
        
        public String? OrderNumber { get; set; }

        public String? CustomerInfo { get; set; }

        /// <summary>
        /// This list can be null as well as empty, because nothing in this class initialises it.
        /// </summary>
        public List<KitchenItemDTO>? ItemList { get; set; }

        public String? Notes { get; set; }

        public String? KitchenCoordinationMsg { get; set; }

        public String? KitchenCoordinationItemList { get; set; }


        public KitchenOrderProperties? PrintProperties { get; set; }
    }

    public class KitchenItemDTO
    {
        public String Item { get; set; }

        public String ItemId { get; set; } = string.Empty;
        
        public String? KdsItemName { get; set; }

        /// <summary>
        /// The quantity is a decimal, so fractional amounts can be held, and a new item counts as
        /// one unless it is set.
        /// </summary>
        public decimal Quantity { get; set; } = 1;
        
        public List<String>? Options { get; set; }
        
        public Int32 AuxPrinter { get; set; }

        /// <summary>
        /// Each new item starts with status 1, and AuxPrinter starts at 0.
        /// </summary>
        public Int32 Status { get; set; } = 1;
    }
}
