// Stand-in for the Windows print spooler (winspool.drv) and the printers behind it, which this machine does not have.
// Each document handed to a printer is appended to <POS_PRINTER_DIR>/<printer name>.prn
// (POS_PRINTER_DIR defaults to a "printers" folder under the temp folder), so a run or a test can read what was printed.
namespace PrintSpooler;

public static class WinSpool
{
    public static string PrinterFolder
    {
        get
        {
            string? folder = Environment.GetEnvironmentVariable("POS_PRINTER_DIR");
            return string.IsNullOrEmpty(folder) ? Path.Combine(Path.GetTempPath(), "printers") : folder;
        }
    }

    public static string PrinterFile(string printerName)
    {
        string fileName = string.Concat(printerName.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c));
        return Path.Combine(PrinterFolder, fileName + ".prn");
    }

    public static void WritePrinter(string printerName, byte[] document)
    {
        Directory.CreateDirectory(PrinterFolder);
        using var stream = new FileStream(PrinterFile(printerName), FileMode.Append);
        stream.Write(document);
    }
}
