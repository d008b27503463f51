/*
 * Builds raw printer command text and sends it through WinSpool. All text is sent as Latin1 bytes,
 * so each character becomes one byte. The static fields line, kitchenCoordinationLine, CutFlag and
 * isStarPrinter are shared by every caller. SetPrinterType and SetDefaults must run before callers
 * read line or ask PartialCut for a cut.
 */
using System.Drawing;
using System.Text;
using PrintSpooler;

namespace POSBusiness.Helpers;

public static class RawPrinterHelper
{
    public const string LINE_FEED = "\n";
    public const string DEC_FORMAT = "n2";
    public const string AlignLeft = "\u001Ba\u0000";
    public const string AlignCenter = "\u001Ba\u0001";
    public const string BigFontOn = "\u001B!\u0030";
    public const string BigFontOff = "\u001B!\u0000";
    public const string ItemsFontSize = "\u001B!\u0010";
    public const string EmphasizedOn = "\u001BE\u0001";
    public const string EmphasizedOff = "\u001BE\u0000";
    public const string HighlightOn = "\u001DB\u0001";
    public const string HighlightOff = "\u001DB\u0000";
    public const string SelectRedColor = "\u001Br\u0001";
    public const string SelectBlackColor = "\u001Br\u0000";
    public const string PartialCutEPSON = "\u001DV\u0001";
    public const string PartialCutSTAR = "\u001Bd\u0003";
    private const string FullCutEPSON = "\u001DV\u0000";
    private const string FullCutSTAR = "\u001Bd\u0002";
    private const string SelectCodePage850 = "\u001Bt\u0002";

    /// <summary>
    /// Default 42-character separator; SetDefaults replaces it, and every later reader sees the new
    /// width.
    /// </summary>
    public static string line = new string('-', 42);
    public static string kitchenCoordinationLine = new string('*', 42);
    public static string CutFlag = string.Empty;
    private static bool isStarPrinter;

    static RawPrinterHelper()
    {
        // Registers the code-page provider so that Encoding.GetEncoding(850) in ConvertLatinChars
        // is available on .NET Core.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
    }

    public static void SetPrinterType(string printerName)
    {
        // A printer counts as a Star model when its name contains "STAR" in any case; a null name
        // counts as not Star.
        isStarPrinter = printerName?.Contains("STAR", StringComparison.OrdinalIgnoreCase) == true;
    }

    public static void SetDefaults(int printerType)
    {
        int width = printerType == (int)PrinterType.Receipt58mm ? 32 : 42;
        line = new string('-', width);
        kitchenCoordinationLine = new string('*', width);
    }

    public static string LeftMargin(int margin)
    {
        // The margin goes out as a low byte then a high byte: 300 gives characters with codes 44
        // and 1.
        return $"\u001DL{(char)(margin % 256)}{(char)(margin / 256)}";
    }

    public static string LineFeed(int lines)
    {
        // Zero or negative counts yield an empty string.
        return string.Concat(Enumerable.Repeat(LINE_FEED, Math.Max(lines, 0)));
    }

    /// <summary>
    /// Precedence: PDF and ESC/POS types get no cut. Next, a set CutFlag with useCutFlag gives a
    /// full cut. Then a configured comma list of decimal codes ("1,2,3" becomes three characters
    /// with codes 1, 2 and 3) is used. Otherwise the brand's default partial cut applies. A
    /// non-numeric entry makes int.Parse throw FormatException.
    /// </summary>
    public static string PartialCut(int printerType, string partialCutCommand, bool useCutFlag = false)
    {
        if (printerType == (int)PrinterType.PdfReceipt || printerType == (int)PrinterType.ESCPOS_Receipt)
            return string.Empty;
        if (useCutFlag && !string.IsNullOrEmpty(CutFlag))
            return isStarPrinter ? FullCutSTAR : FullCutEPSON;
        if (!string.IsNullOrWhiteSpace(partialCutCommand))
            return string.Concat(partialCutCommand.Split(',').Select(code => (char)int.Parse(code)));
        return isStarPrinter ? PartialCutSTAR : PartialCutEPSON;
    }

    public static string ConvertLatinChars(string text)
    {
        // Text is encoded as code page 850 and read back as Latin1, so each 850 byte survives the
        // later Latin1 GetBytes unchanged. Characters outside 850 become its replacement
        // character.
        return SelectCodePage850 + Encoding.Latin1.GetString(Encoding.GetEncoding(850).GetBytes(text));
    }

    public static void SendStringToPrinter(string printerName, string text)
    {
        WinSpool.WritePrinter(printerName, Encoding.Latin1.GetBytes(text));
    }

    public static void PrintDocument(string text, string printerName, string documentName)
    {
        WinSpool.WritePrinter(printerName, Encoding.Latin1.GetBytes(text));
    }

    public static void PrintLogo(string printerName, string logoPath)
    {
        using var logo = new Bitmap(logoPath);
        // Rows round up to whole bytes, so a 100-pixel-wide logo uses 13 bytes per row.
        int widthBytes = (logo.Width + 7) / 8;
        var raster = new byte[widthBytes * logo.Height];
        for (int y = 0; y < logo.Height; y++)
        {
            for (int x = 0; x < logo.Width; x++)
            {
                Color pixel = logo.GetPixel(x, y);
                // A pixel prints only if it is mostly opaque and darker than half brightness; bits
                // fill the leftmost pixel first.
                if (pixel.A > 127 && pixel.GetBrightness() < 0.5f)
                    raster[y * widthBytes + x / 8] |= (byte)(0x80 >> (x % 8));
            }
        }
        // Width in bytes and height in pixels are each written low byte first, then the raster
        // follows, then one trailing byte.
        byte[] header = { 0x1B, 0x61, 0x01, 0x1D, 0x76, 0x30, 0x00, (byte)(widthBytes % 256), (byte)(widthBytes / 256), (byte)(logo.Height % 256), (byte)(logo.Height / 256) };
        WinSpool.WritePrinter(printerName, header.Concat(raster).Append((byte)0x0A).ToArray());
    }
}
