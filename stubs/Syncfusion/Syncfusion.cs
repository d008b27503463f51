// Plain stand-in for the Syncfusion PDF, XPS-to-PDF and PDF viewer libraries (paid licence, not
// available). It holds only the types and members POS.Shared calls (PDFPrintHelper; PrintHelper and
// KitchenStyle2 only import the namespaces), so that the WPF code builds. It draws, converts and
// prints nothing: it is only reached from WPF code, which does not run here.
using System.Drawing;
using System.IO;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf
{
    public class PdfDocument
    {
        public PdfPageSettings PageSettings { get; } = new PdfPageSettings();
        public PdfDocumentPageCollection Pages { get; } = new PdfDocumentPageCollection();
        /// <summary>
        /// Writes nothing in this stub, unlike Syncfusion, whose Save writes the PDF to the file or
        /// stream.
        /// </summary>
        public void Save(string fileName) { }
        public void Save(Stream stream) { }
        public void Close(bool completely = false) { }
    }

    public class PdfDocumentPageCollection
    {
        /// <summary>
        /// Handlers are dropped here, so PageAdded never fires, unlike Syncfusion, which raises it
        /// for each new page.
        /// </summary>
        public event EventHandler<PageAddedEventArgs> PageAdded { add { } remove { } }
        public PdfPage Add() => new PdfPage();
    }

    public class PageAddedEventArgs : EventArgs { public PdfPage Page { get; } }
    public class ProgressEventArgs : EventArgs { public int Progress { get; } }
    public class PdfPageSettings { public SizeF Size { get; set; } public PdfMargins Margins { get; } = new PdfMargins(); }
    public class PdfMargins { public float Top { get; set; } public float Left { get; set; } public float Bottom { get; set; } public float Right { get; set; } }
    public static class PdfPageSize { public static readonly SizeF Letter = new SizeF(612, 792); }

    public class PdfPage
    {
        public PdfGraphics Graphics { get; } = new PdfGraphics();
        /// <summary>
        /// Returns a zero size here, while Syncfusion returns the page size less its margins.
        /// </summary>
        public SizeF GetClientSize() => default;
    }
}

namespace Syncfusion.Pdf.Graphics
{
    public enum PdfLayoutType { Paginate }
    public enum PdfLayoutBreakType { FitPage }
    public enum PdfFontFamily { Helvetica }
    public enum PdfFontStyle { Bold }
    public class PdfLayoutFormat { public PdfLayoutType Layout { get; set; } public PdfLayoutBreakType Break { get; set; } }
    public class PdfLayoutResult { public RectangleF Bounds { get; } }
    public class PdfStringFormat { public bool ComplexScript { get; set; } }
    public class PdfImage { public static PdfImage FromFile(string path) => new PdfImage(); }
    public class PdfFont { }
    public class PdfTrueTypeFont : PdfFont { public PdfTrueTypeFont(Font font, bool unicode) { } }
    public class PdfStandardFont : PdfFont { public PdfStandardFont(PdfFontFamily family, float size, PdfFontStyle style) { } }
    public class PdfBrush { }
    public static class PdfBrushes { public static PdfBrush Black { get; } = new PdfBrush(); }
    public class PdfPen { public PdfPen(PdfBrush brush, float width) { } }
    public static class PdfPens { public static PdfPen Black { get; } = new PdfPen(PdfBrushes.Black, 1); public static PdfPen Transparent { get; } = new PdfPen(new PdfBrush(), 1); }

    public class PdfGraphics
    {
        public void DrawImage(PdfImage image, RectangleF bounds) { }
        public void DrawString(string s, PdfFont font, PdfBrush brush, RectangleF layout, PdfStringFormat format) { }
    }

    public class PdfTextElement
    {
        public PdfTextElement(string text, PdfFont font, PdfPen pen, PdfBrush brush, PdfStringFormat format) { Text = text; Font = font; }
        public string Text { get; set; }
        public PdfFont Font { get; set; }
        public PdfLayoutResult Draw(PdfPage page, PointF location, PdfLayoutFormat format = null) => new PdfLayoutResult();
    }

    public class PdfLine
    {
        public PdfLine(PointF start, PointF end) { }
        public PdfPen Pen { get; set; }
        public PdfLayoutResult Draw(PdfPage page, PointF location) => new PdfLayoutResult();
    }
}

namespace Syncfusion.Pdf.Grid
{
    public class PdfGrid
    {
        public object DataSource { get; set; }
        public PdfGridColumnCollection Columns { get; } = new PdfGridColumnCollection();
        public PdfGridRowCollection Headers { get; } = new PdfGridRowCollection();
        public PdfGridRowCollection Rows { get; } = new PdfGridRowCollection();
        public PdfLayoutResult Draw(Syncfusion.Pdf.PdfPage page, PointF location) => new PdfLayoutResult();
    }

    public class PdfGridColumnCollection { public PdfGridColumn this[int index] => new PdfGridColumn(); }
    public class PdfGridColumn { public float Width { get; set; } }
    public class PdfGridRowCollection { public void ApplyStyle(PdfGridCellStyle style) { } }
    public class PdfGridCellStyle { public PdfBorders Borders { get; } = new PdfBorders(); }
    public class PdfBorders { public PdfPen All { get; set; } }
}

namespace Syncfusion.Pdf.Barcode
{
    public enum PdfErrorCorrectionLevel { High }

    public class PdfQRBarcode
    {
        public PdfErrorCorrectionLevel ErrorCorrectionLevel { get; set; }
        public float XDimension { get; set; }
        public string Text { get; set; }
        public void Draw(Syncfusion.Pdf.PdfPage page, PointF location) { }
    }
}

namespace Syncfusion.XPS
{
    /// <summary>
    /// Ignores the XPS bytes and returns an empty document, unlike Syncfusion, which converts them
    /// to PDF pages.
    /// </summary>
    public class XPSToPdfConverter { public Syncfusion.Pdf.PdfDocument Convert(byte[] xps) => new Syncfusion.Pdf.PdfDocument(); }
}

namespace Syncfusion.Windows.PdfViewer
{
    // PdfViewerPrintOrientation is only cast to from a stored POSLabelPrinter number.
    public enum PdfViewerPrintOrientation { }
    public enum PdfViewerPrintSize { ActualSize }
    public class PdfViewerPrinterSettings { public PdfViewerPrintSize PageSize { get; set; } public PdfViewerPrintOrientation PageOrientation { get; set; } public bool ShowPrintStatusDialog { get; set; } }

    public class PdfDocumentView
    {
        public PdfViewerPrinterSettings PrinterSettings { get; } = new PdfViewerPrinterSettings();
        public void Load(string fileName) { }
        public void Print(string printerName, System.Drawing.Printing.PageSettings pageSettings) { }
        public void Unload(bool dispose) { }
    }

    public class PdfViewerControl
    {
        public PdfViewerPrinterSettings PrinterSettings { get; } = new PdfViewerPrinterSettings();
        public void Load(Stream stream) { }
        /// <summary>
        /// Prints nothing in this stub, unlike Syncfusion, which sends the loaded document to the
        /// printer.
        /// </summary>
        public void Print(string printerName) { }
        public void Print(bool showPrintDialog) { }
    }
}
