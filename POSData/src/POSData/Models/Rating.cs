/*
 * Stores one dated score with optional comments, tied to an employee number and location only as
 * plain text.
 */
using System;

namespace POSData.Models;

public class Rating
{
    public string RatingId { get; set; } = null!;
    public DateTime RatingDate { get; set; }
    public string? EmployeeNumber { get; set; }
    public string? Location { get; set; }
    public int Score { get; set; }
    public string? Comments { get; set; }
}
