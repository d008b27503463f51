/*
 * Records one employee punch for a store, keeping both the current and original clock-in and
 * clock-out times alongside the modification date and author. The clock-out fields are nullable,
 * so a card can exist with only a clock-in.
 */
using System;

namespace POSData.Models;

public class Timecard
{
    public string TimecardId { get; set; } = null!;
    public string EmployeeId { get; set; } = null!;
    public string StoreId { get; set; } = null!;
    public DateTime Clockindate { get; set; }
    public DateTime Originalclockindate { get; set; }
    public DateTime? Clockoutdate { get; set; }
    public DateTime? Originalclockoutdate { get; set; }
    public decimal Totaltime { get; set; }
    public decimal TotalOvertime { get; set; }
    public decimal TotalTipsReceived { get; set; }
    public string? Comments { get; set; }
    public DateTime? ModifyDate { get; set; }
    public string? ModifiedBy { get; set; }
    public int PunchType { get; set; }
    public string? ParentId { get; set; }

    /// <summary>
    /// Required link to Employee through the non-nullable EmployeeId. ParentId is a plain string
    /// with no navigation.
    /// </summary>
    public virtual Employee Employee { get; set; } = null!;
}
