/*
 * Builds the settings of one auxiliary printer, numbered 1 to 4, for a station. It copies that
 * slot's columns from the first matching entry in the global printer list and takes the alias from
 * store-wide settings. It then marks the printer as a kitchen display target when a KDS station is
 * mapped to the same auxiliary number. All of this happens in the constructor. If the global list
 * is null or no entry matches the station, every property keeps its default, so KdsStation stays
 * "NONE".
 */
using System.Linq;
using POS.Shared.Kds;
using POSBusiness.Helpers;
using POSBusiness.SystemSetup;

namespace POS.Shared.Helpers;

public class ZenrilinPrinter
{
    public int PrinterNumber { get; set; }
    public string Name { get; set; }
    public string KdsStation { get; set; } = "NONE";
    public int Type { get; set; }
    public int Copies { get; set; }
    public int TopMargin { get; set; }
    public int BottomMargin { get; set; }
    public string Alias { get; set; }
    public string PartialCutCommand { get; set; }
    public bool AutoPrint { get; set; }
    public bool PrintOptionsInRed { get; set; }
    public bool UseSecondLanguage { get; set; }
    public bool IsKdsPrinter { get; set; }
    /// <summary>
    /// The constructor does not set LeftMargin, OrderCoverPage or OrderDetailTicket, so they hold
    /// their defaults until a caller sets them.
    /// </summary>
    public int LeftMargin { get; set; }
    public bool OrderCoverPage { get; set; }
    public bool OrderDetailTicket { get; set; }

    public ZenrilinPrinter(int auxPrinterNumber, int stationNumber, bool isReceiptPrinter = false)
    {
        if (POSUtils.GlobalPrinters != null)
        {
            POSPrinters printer = POSUtils.GlobalPrinters.Where(s => s.StationNumber == stationNumber).FirstOrDefault();
            if (printer != null)
            {
                // PrinterNumber and the two station-wide flags are set before the switch, so they
                // are filled even for numbers outside 1 to 4.
                PrinterNumber = auxPrinterNumber;
                PrintOptionsInRed = printer.PrintOptionsInRed;
                UseSecondLanguage = printer.UseAuxLanguageForKitchen;

                switch (auxPrinterNumber)
                {
                    case 1:
                        Name = printer.Aux1PrinterName;
                        Type = printer.Aux1PrinterType;
                        Copies = printer.Aux1NumberOfCopies;
                        // TopLineFeed maps to TopMargin and LineFeed maps to BottomMargin, and
                        // every case follows this same column mapping for its own slot.
                        TopMargin = printer.Aux1TopLineFeed;
                        BottomMargin = printer.Aux1LineFeed;
                        Alias = POSUtils.CurrentSettings.Store.SystemWideSettings.Aux1Alias;
                        PartialCutCommand = printer.Aux1PartialCutCommand;
                        AutoPrint = printer.AutoPrintAux1;
                        break;
                    case 2:
                        Name = printer.Aux2PrinterName;
                        Type = printer.Aux2PrinterType;
                        Copies = printer.Aux2NumberOfCopies;
                        TopMargin = printer.Aux2TopLineFeed;
                        BottomMargin = printer.Aux2LineFeed;
                        Alias = POSUtils.CurrentSettings.Store.SystemWideSettings.Aux2Alias;
                        PartialCutCommand = printer.Aux2PartialCutCommand;
                        AutoPrint = printer.AutoPrintAux2;
                        break;
                    case 3:
                        Name = printer.Aux3PrinterName;
                        Type = printer.Aux3PrinterType;
                        Copies = printer.Aux3NumberOfCopies;
                        TopMargin = printer.Aux3TopLineFeed;
                        BottomMargin = printer.Aux3LineFeed;
                        Alias = POSUtils.CurrentSettings.Store.SystemWideSettings.Aux3Alias;
                        PartialCutCommand = printer.Aux3PartialCutCommand;
                        AutoPrint = printer.AutoPrintAux3;
                        break;
                    case 4:
                        Name = printer.Aux4PrinterName;
                        Type = printer.Aux4PrinterType;
                        Copies = printer.Aux4NumberOfCopies;
                        TopMargin = printer.Aux4TopLineFeed;
                        BottomMargin = printer.Aux4LineFeed;
                        Alias = POSUtils.CurrentSettings.Store.SystemWideSettings.Aux4Alias;
                        PartialCutCommand = printer.Aux4PartialCutCommand;
                        AutoPrint = printer.AutoPrintAux4;
                        break;
                    // Any other number leaves Name, Type, Copies, margins, Alias, cut command and
                    // AutoPrint at their defaults, but the KDS lookup below still runs.
                    default:
                        break;
                }

                // Matches on the auxiliary number alone, not the station, and the first KDS
                // station found wins. For example, aux 2 with a station whose AuxPrinter is 2
                // takes that station's alias and sets IsKdsPrinter.
                KdsStationDto kdsStation = KdsHelper.GetKdsStations().FirstOrDefault(k => k.AuxPrinter == auxPrinterNumber);
                if (kdsStation != null)
                {
                    KdsStation = kdsStation.StationAlias;
                    IsKdsPrinter = true;
                }
            }
        }
    }
}
