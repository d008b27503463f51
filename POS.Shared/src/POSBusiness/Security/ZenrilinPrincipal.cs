/*
 * Holds the current employee's name and tip-reporting flag in one static, process-wide slot.
 */
namespace POSBusiness.Security;

public class ZenrilinPrincipal
{
    public static ZenrilinIdentity CurrentIdentity { get; set; }
}

public class ZenrilinIdentity
{
    public string EmployeeFullName { get; set; }
    public bool ReportTips { get; set; }
}
