/*
 * One KDS station entry, as deserialized from the store's station list JSON.
 */
namespace POS.Shared.Kds
{
    public class KdsStationDto
    {
        public string StationAlias { get; set; } = string.Empty;
        public int StationNumber { get; set; }
        public int AuxPrinter { get; set; }
    }
}
