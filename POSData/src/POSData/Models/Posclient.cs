/*
 * Defines Posclient, an id with a connection date and an Isconnected flag.
 */
namespace POSData.Models;

public partial class Posclient
{
    public string Id { get; set; } = null!;

    public DateTime Connectiondate { get; set; }

    public bool Isconnected { get; set; }
}
