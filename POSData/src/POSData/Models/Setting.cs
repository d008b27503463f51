/*
 * A named setting with one nullable column per value type. A reader must know which column
 * (string, bit, int, decimal or date) holds the value.
 */
using System;

namespace POSData.Models;

public class Setting
{
    public string Settingid { get; set; } = null!;
    public string Name { get; set; } = null!;
    public string? Stringvalue { get; set; }
    public bool? Bitvalue { get; set; }
    public int? Intvalue { get; set; }
    public decimal? Decimalvalue { get; set; }
    public DateTime? Datetimevalue { get; set; }
    public string? StoreId { get; set; }
}
