/*
 * Holds one store employee: credentials, contact and identity fields, pay rates, several flags, an
 * optional permission set, a required security level and the employee's timecards.
 */
using System.Collections.Generic;

namespace POSData.Models;

public partial class Employee
{
    public string EmployeeId { get; set; } = null!;

    public string StoreId { get; set; } = null!;

    /// <summary>
    /// EmployeePermissionId pairs with the optional EmployeePermission navigation, which lists its
    /// employees in Employees.
    /// </summary>
    public string? EmployeePermissionId { get; set; }

    public string? EmpPassword { get; set; }

    public string? MagneticCode { get; set; }

    public string Firstname { get; set; } = null!;

    public string? Lastname { get; set; }

    public string? Address { get; set; }

    public string? City { get; set; }

    public string? State { get; set; }

    public string? Zipcode { get; set; }

    public string? Phone { get; set; }

    public string? DocIdnumber { get; set; }

    public string? Ssn { get; set; }

    /// <summary>
    /// SecuritylevelId is a non-nullable int backing the required Securitylevel navigation, which
    /// itself starts null until assigned.
    /// </summary>
    public int SecuritylevelId { get; set; }

    public decimal Payrate { get; set; }

    public decimal OvertimePayrate { get; set; }

    public byte[]? Picture { get; set; }

    public string? Email { get; set; }

    public bool Isactive { get; set; }

    public string? ExcludedReports { get; set; }

    /// <summary>
    /// ReportTips, Isdriver and UseStaffBank repeat flags also held on EmployeePermission; this
    /// type does not keep the two in step.
    /// </summary>
    public bool ReportTips { get; set; }

    public bool Isdriver { get; set; }

    public bool UseStaffBank { get; set; }

    public virtual EmployeePermission? EmployeePermission { get; set; }

    public virtual Securitylevel Securitylevel { get; set; } = null!;

    public virtual ICollection<Timecard> Timecards { get; set; } = new List<Timecard>();
}
