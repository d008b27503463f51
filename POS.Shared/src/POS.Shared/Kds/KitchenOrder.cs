/*
 * Holds one kitchen order tagged with a KDS station alias and stored with its items as a LiteDB
 * document. Some of its properties hold screen state only.
 */
using LiteDB;
using System;
using System.Collections.Generic;

namespace POS.Shared.Kds
{
    public class KitchenOrder
    {
        /// <summary>
        /// Each new instance gets its own GUID Id and a local-time TimePlaced.
        /// </summary>
        public string Id { get; set; } = Guid.NewGuid().ToString();
        public string KdsStationAlias { get; set; } = "";
        public DateTime TimePlaced { get; set; } = DateTime.Now;
        public decimal OrderNumber { get; set; }
        public decimal TicketNumber { get; set; }
        public string Table { get; set; }
        public string OrderType { get; set; } = "";
        public string CustomerName { get; set; }
        public string TakenBy { get; set; }
        public string Note { get; set; }
        public bool IsDone { get; set; }
        public List<KitchenOrderItem> Items { get; set; } = new List<KitchenOrderItem>();

        /// <summary>
        /// BsonIgnore keeps these flags out of the stored document, so they go back to their
        /// defaults when an order is loaded.
        /// </summary>
        [BsonIgnore]
        public bool IsRemoving { get; set; }
        [BsonIgnore]
        public bool IsSelected { get; set; }
        [BsonIgnore]
        public int CardIndex { get; set; }
        
        public int SplitIndex { get; set; } = -1;
    }
}
