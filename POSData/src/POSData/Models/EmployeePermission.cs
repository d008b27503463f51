/*
 * Holds a set of boolean permissions shared by the Employee records that reference it through
 * EmployeePermissionId. Every flag is a plain bool, so each one starts false on a new instance
 * until set.
 */
using System.Collections.Generic;

namespace POSData.Models;

public partial class EmployeePermission
{
    public string EmployeePermissionId { get; set; } = null!;

    /// <summary>
    /// Iscashier, ReportTips, Isdriver and UseStaffBank also appear on Employee, and the two sets
    /// of values are stored separately.
    /// </summary>
    public bool Iscashier { get; set; }

    public bool ReportTips { get; set; }

    public bool Isdriver { get; set; }

    public bool CanReopenOrder { get; set; }

    public bool CanVoidOrder { get; set; }

    public bool CanAccessReports { get; set; }

    public bool CanAccessBackoffice { get; set; }

    public bool UseStaffBank { get; set; }

    public bool AllowCashierOperations { get; set; }

    public bool AllowPayouts { get; set; }

    public bool CanVoidItemsEditedOrder { get; set; }

    public bool CanVoidItemsNeworders { get; set; }

    public bool CanApplyDiscount { get; set; }

    public bool CanTaxexempt { get; set; }

    public bool CanManualitem { get; set; }

    public bool CanPriceChange { get; set; }

    public bool AllowRefunds { get; set; }

    public bool CanVoidRefund { get; set; }

    public bool CanVoidPayout { get; set; }

    public bool CanSplitorders { get; set; }

    public bool CanCombineorders { get; set; }

    public bool CanReprintrecipts { get; set; }

    public bool CanReprintkitchen { get; set; }

    public bool CanModifyothersorders { get; set; }

    public bool CanReturnItems { get; set; }

    public bool CanIssueGiftcardsNocharge { get; set; }

    public bool CanEditQtyonhand { get; set; }

    public bool CanApplysurcharge { get; set; }

    public bool CanManualoption { get; set; }

    /// <summary>
    /// Employees starts as an empty list and mirrors Employee.EmployeePermission.
    /// </summary>
    public virtual ICollection<Employee> Employees { get; set; } = new List<Employee>();
}
