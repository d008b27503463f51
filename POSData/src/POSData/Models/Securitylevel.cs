/*
 * An int-keyed security level with an optional type name and its employees, held as an initially
 * empty collection.
 */
using System.Collections.Generic;

namespace POSData.Models;

public class Securitylevel
{
    public int SecuritylevelId { get; set; }
    public string? SecuritylevelType { get; set; }

    public virtual ICollection<Employee> Employees { get; set; } = new List<Employee>();
}
