/*
 * One work shift with clock times and totals; breaks are nested time cards.
 */
namespace POSBusiness.SystemSetup;

public class POSTimeCard
{
    public DateTime ClockInDate { get; set; }
    public DateTime? ClockOutDate { get; set; }
    public decimal TotalTime { get; set; }
    public decimal TotalTips { get; set; }
    public List<POSTimeCard> TimeBreakList { get; set; } = new List<POSTimeCard>();

    /// <summary>
    /// One line per break with short times; an open break's missing clock-out formats as empty.
    /// </summary>
    public string BreakSummary => string.Join(Environment.NewLine, TimeBreakList.Select(b => $"{b.ClockInDate:t} - {b.ClockOutDate:t}: {b.TotalTime}"));
}
