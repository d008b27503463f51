/*
 * Builds point-of-sale receipts, letter-size receipts, credit-note documents, kitchen tickets and
 * labels, and sends them to Windows print queues or writes them as PDF files. The static receipt
 * methods fill a WPF user control from a POSOrder and the global POSUtils settings. They pair it
 * with a PrintDialog bound to a queue found by exact name, and GetFixedDocument slices the
 * measured control into page-sized FixedPages. That FixedDocument is printed directly, or the
 * static GeneratePDF turns it into an in-memory XPS package and then a Syncfusion PDF file,
 * retrying on failure. The instance members are a separate path that draws a fixed layout straight
 * into a Syncfusion PdfDocument, and Print loads whatever file the static filename field names.
 * The static receipt methods overwrite that field when they write a PDF, so both paths share it.
 */
using POSBusiness.Helpers;
using POSBusiness.Operation;
using POSBusiness.Resx;
using POSBusiness.SystemSetup;
using POS.Shared.UX;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Barcode;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Grid;
using Syncfusion.XPS;
using Syncfusion.Windows.PdfViewer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Printing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Xml.Serialization;
using Drawing = System.Drawing;
using Media = System.Windows.Media;

namespace POS.Shared.Helpers
{
    public class PDFPrintHelper
    {
        /// <summary>
        /// Shared by the instance GeneratePDF, which saves to it, and Print, which loads from it.
        /// GenerateReceipt and GenerateReceiptLetterSize reassign it whenever they produce a PDF,
        /// so its value is whatever the last such call in the process set. It starts as receipt.pdf
        /// in the working directory at the time the type is first initialized.
        /// </summary>
        private static string filename = Directory.GetCurrentDirectory() + "\\receipt.pdf";

        /// <summary>
        /// Syncfusion document drawn by the instance GeneratePDF; created in the constructor with
        /// Letter page size and closed by GeneratePDF after it is saved.
        /// </summary>
        private PdfDocument document;
        /// <summary>
        /// Paginate layout with a FitPage break, passed to the store-name, title and grid-free text
        /// draws that use it, so an element that overruns the page continues on a newly added page.
        /// </summary>
        private PdfLayoutFormat layoutFormat;
        /// <summary>
        /// Bounds of the most recently drawn element; each following element is placed at its
        /// Bottom plus a small gap, so every draw in GeneratePDF and DrawLine must store its result
        /// here before the next one reads it.
        /// </summary>
        private PdfLayoutResult layoutResult;
        /// <summary>
        /// Page that later draws target; set both by Pages.Add in GeneratePDF and by
        /// Pages_PageAdded whenever pagination adds a page.
        /// </summary>
        private PdfPage page;
        /// <summary>
        /// Margins in PDF points, copied into the document page settings at the start of
        /// GeneratePDF; they must be assigned before that call, and a fresh instance leaves all
        /// four at 0.
        /// </summary>
        public float topMargin;
        public float bottomMargin;
        public float leftMargin;
        public float rightMargin;

        /// <summary>
        /// Sets Letter size and subscribes Pages_PageAdded before any page exists, so even the
        /// first page added in GeneratePDF passes through the handler.
        /// </summary>
        public PDFPrintHelper()
        {
            document = new PdfDocument();
            document.PageSettings.Size = PdfPageSize.Letter;
            document.Pages.PageAdded += Pages_PageAdded;
            layoutFormat = new PdfLayoutFormat();
            // Paginate plus FitPage lets an element that does not fit continue on a new page
            // instead of being cut off.
            layoutFormat.Layout = PdfLayoutType.Paginate;
            layoutFormat.Break = PdfLayoutBreakType.FitPage;
        }

        /// <summary>
        /// Finalizer detaches the PageAdded handler attached in the constructor, checking Pages for
        /// null before touching it.
        /// </summary>
        ~PDFPrintHelper()
        {
            if (document.Pages != null)
            {
                document.Pages.PageAdded -= Pages_PageAdded;
            }
        }

        /// <summary>
        /// Generates PDF document
        /// </summary>
        public void GeneratePDF()
        {
            // All four margins are applied to the document page settings before the page is added
            // below, using the public fields as they stand at call time.
            document.PageSettings.Margins.Top = topMargin;
            document.PageSettings.Margins.Left = leftMargin;
            document.PageSettings.Margins.Bottom = bottomMargin;
            document.PageSettings.Margins.Right = rightMargin;
            page = document.Pages.Add();

            // g stays bound to this first page; the text, grid, line and QR draws take the page
            // field, while the complex-script string further down is drawn through g.
            PdfGraphics g = page.Graphics;

            //Create a new PDF image.
            PdfImage image = PdfImage.FromFile("D:\\store-logo.png");
            //Draw image to the PDF page.
            g.DrawImage(image, new RectangleF(50, 0, 100, 50));

            // Tahoma 12 as a TrueType font with the Unicode flag set, paired with a ComplexScript
            // string format so shaped scripts lay out correctly; a null store name is drawn as an
            // empty string at y 55, just under the 50-point-high logo.
            PdfFont font = new PdfTrueTypeFont(new Font("Tahoma", 12), true);
            PdfStringFormat format = new PdfStringFormat();
            format.ComplexScript = true;
            PdfTextElement text = new PdfTextElement(POSUtils.CurrentSettings.Store.StoreName ?? "", font, PdfPens.Black, PdfBrushes.Black, format);
            layoutResult = text.Draw(page, new PointF(0, 55), layoutFormat);

            // The same PdfTextElement is reused for every header line by swapping its Text and
            // Font; the title switches to bold Helvetica 14 and sits 5 points below the store
            // name.
            text.Text = "Top 5 sales stores";
            text.Font = new PdfStandardFont(PdfFontFamily.Helvetica, 14f, PdfFontStyle.Bold);
            layoutResult = text.Draw(page, new PointF(0, layoutResult.Bounds.Bottom + 5), layoutFormat);

            text.Text = "Ticket #: 1-0000065";
            text.Font = font;
            // These draws pass no layout format, so they use the element's default layout rather
            // than the paginating one; each line starts 2 points below the previous line's bottom.
            layoutResult = text.Draw(page, new PointF(0f, layoutResult.Bounds.Bottom + 2));

            // The order number is interpolated into the text; the lines that follow are fixed
            // strings.
            int OrderNumber = 111887;
            text.Text = $"Order #: {OrderNumber}";
            text.Font = font;
            layoutResult = text.Draw(page, new PointF(0f, layoutResult.Bounds.Bottom + 2));

            text.Text = $"Employee: Alex Sample";
            text.Font = font;
            layoutResult = text.Draw(page, new PointF(0f, layoutResult.Bounds.Bottom + 2));

            // A row of equals signs closes the header block before DrawLine adds a 2.5-point rule
            // under it.
            text.Text = $"=============================";
            text.Font = font;
            layoutResult = text.Draw(page, new PointF(0f, layoutResult.Bounds.Bottom + 2));

            // DrawLine both reads and replaces layoutResult, so it must come after at least one
            // draw has set it.
            DrawLine();

            // The grid takes its columns from the DataTable in the order they are added, so
            // Columns[0] is ID and Columns[1] is Name.
            PdfGrid pdfGrid = new PdfGrid();
            //Create the datasource for the grid.
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("ID");
            dataTable.Columns.Add("Name");
            //Add rows
            for (var x = 0; x < 10; x++)
            {
                // Ten rows are generated; for x = 3 the ID is "E03" and the Name value ends with 3
                // × 2 = 6.
                dataTable.Rows.Add(new object[] { $"E0{x}", $"Clay {x * 2}" });
            }
            //Assign data source.
            pdfGrid.DataSource = dataTable;

            //Set width
            pdfGrid.Columns[0].Width = 40;
            // The widths 40 + 164 add up to 204 points, the same length as the rule DrawLine
            // draws, so the grid and the rule line up.
            pdfGrid.Columns[1].Width = 164;

            PdfGridCellStyle gridCellStyle = new PdfGridCellStyle();
            // Transparent borders on both header and rows make the grid print as plain aligned
            // columns.
            gridCellStyle.Borders.All = PdfPens.Transparent;


            pdfGrid.Headers.ApplyStyle(gridCellStyle);
            pdfGrid.Rows.ApplyStyle(gridCellStyle);


            // The grid starts 5 points under the rule, and its layout result positions everything
            // that follows.
            layoutResult = pdfGrid.Draw(page, new PointF(0, layoutResult.Bounds.Bottom + 5));

            // A separate Tahoma 14 Unicode font and ComplexScript format are used for the
            // mixed-script line below.
            PdfFont fontUniCode = new PdfTrueTypeFont(new System.Drawing.Font("Tahoma", 14), true);
            PdfStringFormat sf = new PdfStringFormat();
            sf.ComplexScript = true;


            // Draws a complex-script string plus Latin text into a box that starts 5 points under
            // the grid and spans the page client width; DrawString does not return a layout
            // result, so layoutResult still refers to the grid.
            g.DrawString("สวัสดีชาวโลก " + "Alex 0098",
                fontUniCode, PdfBrushes.Black,
                new RectangleF(0, layoutResult.Bounds.Bottom + 5, page.GetClientSize().Width, page.GetClientSize().Height), sf);


            // High error correction and a 1.5-point module size; the code is placed 70 points from
            // the left and 25 points below the grid, 20 points under where the previous string
            // starts.
            PdfQRBarcode qrcode = new PdfQRBarcode();
            qrcode.ErrorCorrectionLevel = PdfErrorCorrectionLevel.High;
            //Size of the QRBarcode
            qrcode.XDimension = 1.5f;
            qrcode.Text = "https://www.syncfusion.com";

            qrcode.Draw(page, new PointF(70, (layoutResult.Bounds.Bottom + 25)));

            //Save the document.
            document.Save(filename);
            //Close the document.
            document.Close(true);
        }

        /// <summary>
        /// Draws line on PDF page
        /// </summary>
        private void DrawLine()
        {
            //Create the line segment for drawing.
            PdfLine line = new PdfLine(new PointF(0, 0), new PointF(204, 0));

            //Create the PDF pen for drawing line.
            PdfPen pen = new PdfPen(PdfBrushes.Black, 2.5f);

            //Assign pen to line primitive.
            line.Pen = pen;

            // The 204-point line runs from the drawing origin, 2 points under the previous
            // element, and its result replaces layoutResult so the grid lands below it.
            layoutResult = line.Draw(page, new PointF(0, layoutResult.Bounds.Bottom + 2));
        }

        /// <summary>
        /// Prints the PDF document
        /// </summary>
        public void Print()
        {
            //Create the PDF document view.
            PdfDocumentView pdfDocumentView = new PdfDocumentView();
            //Load the PDF document.
            pdfDocumentView.Load(filename);

            //Create printer settings and page settings
            System.Drawing.Printing.PageSettings pageSettings = new System.Drawing.Printing.PageSettings();
            // Print loads whatever file the static filename names, so a PDF must already have been
            // written there by GeneratePDF or a static receipt method; the page settings only fix
            // portrait orientation.
            pageSettings.Landscape = false;
            //Assign print size to PDF document viewer's printer settings
            pdfDocumentView.PrinterSettings.PageSize = PdfViewerPrintSize.ActualSize;
            // ActualSize prints the PDF without scaling it to the paper, and the status dialog is
            // suppressed so nothing pops up at the register.
            pdfDocumentView.PrinterSettings.ShowPrintStatusDialog = false;
            //Call the Print method to print the PDF document using printer settings and page settings
            pdfDocumentView.Print(POSUtils.CurrentPrinters.ReceiptPrinterName, pageSettings);

            // Unloads the document from the view once the print call returns.
            pdfDocumentView.Unload(true);
        }

        //Handle PDF page adding event
        private void Pages_PageAdded(object sender, PageAddedEventArgs args)
        {
            // Keeps page pointing at the newest page, including pages created implicitly when a
            // paginating draw overflows.
            page = args.Page;
        }

        /// <summary>
        /// Fills a Receipt control from the order and the store, station and printer settings, then
        /// prints it, writes a PDF, or both. It returns the PDF path when generatePdf is set and
        /// otherwise "". The method contains no await, so all of its work, including creating WPF
        /// controls, runs on the caller's thread before the returned task completes. isJournalPrint
        /// switches the target queue and line-feed setting to the journal printer, and isReprint
        /// adds a timestamped reprint banner.
        /// </summary>
        public static async Task<string> GenerateReceipt(POSOrder CurrentOrder, bool print, bool isReprint, bool generatePdf = false, bool isJournalPrint = false)
        {
            // Any exception inside this block, including one caused by the printer name matching
            // no queue, is logged with the inner exception's message when there is one, and the
            // method returns "".
            try
            {
                // This name is later compared with each queue's FullName, so it must match the
                // Windows queue name exactly.
                string PrinterName = isJournalPrint ? POSUtils.CurrentPrinters.JournalPrinterName : POSUtils.CurrentPrinters.ReceiptPrinterName;

                // The false argument selects the non-letter-size receipt properties;
                // GenerateReceiptLetterSize passes true.
                ReceiptProperties receiptProps = new ReceiptProperties(false);
                ReceiptExtraInfo extraInfo = new ReceiptExtraInfo();
                Receipt ucReceipt = new Receipt();
                // The root takes the print properties, the store-name and footer panels take the
                // extra info, and mainGrid takes the order, so bindings inside each region resolve
                // against a different object.
                ucReceipt.DataContext = receiptProps;
                ucReceipt.panelStoreName.DataContext = extraInfo;
                ucReceipt.gridFooter.DataContext = extraInfo;
                ucReceipt.mainGrid.DataContext = CurrentOrder;

                // Each base-amount suffix stays empty unless PrintTaxBaseAmount is on and that
                // tax's base is positive; a zero or negative base prints only the tax name.
                string tax1Basedamount = string.Empty;
                string tax2Basedamount = string.Empty;
                string tax3Basedamount = string.Empty;
                string tax4Basedamount = string.Empty;
                if (POSUtils.CurrentSettings.Store.SystemWideSettings.PrintTaxBaseAmount)
                {
                    if (CurrentOrder.BaseAmountTax1 > 0)
                    {
                        tax1Basedamount = " (" + CurrentOrder.BaseAmountTax1.ToString(RawPrinterHelper.DEC_FORMAT) + ")";
                    }
                    if (CurrentOrder.BaseAmountTax2 > 0)
                    {
                        tax2Basedamount = " (" + CurrentOrder.BaseAmountTax2.ToString(RawPrinterHelper.DEC_FORMAT) + ")";
                    }
                    if (CurrentOrder.BaseAmountTax3 > 0)
                    {
                        tax3Basedamount = " (" + CurrentOrder.BaseAmountTax3.ToString(RawPrinterHelper.DEC_FORMAT) + ")";
                    }
                    if (CurrentOrder.BaseAmountTax4 > 0)
                    {
                        tax4Basedamount = " (" + CurrentOrder.BaseAmountTax4.ToString(RawPrinterHelper.DEC_FORMAT) + ")";
                    }
                }

                // Each label is the tax name, the optional base in parentheses formatted with
                // DEC_FORMAT, and a colon; with a base of 50 the label reads as the name, a space,
                // the formatted 50 in parentheses, then a colon.
                ucReceipt.txtblockTax1.Text = POSUtils.GetTaxName(1) + tax1Basedamount + ":";
                ucReceipt.txtblockTax2.Text = POSUtils.GetTaxName(2) + tax2Basedamount + ":";
                ucReceipt.txtblockTax3.Text = POSUtils.GetTaxName(3) + tax3Basedamount + ":";
                ucReceipt.txtblockTax4.Text = POSUtils.GetTaxName(4) + tax4Basedamount + ":";

                // The logo is replaced only when a path is configured and the file exists;
                // otherwise the control keeps its own image source.
                if (!string.IsNullOrEmpty(POSUtils.CurrentPrinters.ReceiptLogoPath) && File.Exists(POSUtils.CurrentPrinters.ReceiptLogoPath))
                {
                    ucReceipt.logoImg.Source = new ImageSourceConverter().ConvertFromString(POSUtils.CurrentPrinters.ReceiptLogoPath) as ImageSource;
                }

                if (!string.IsNullOrEmpty(POSUtils.CurrentPrinters.ReceiptFooterLogoPath) && File.Exists(POSUtils.CurrentPrinters.ReceiptFooterLogoPath))
                {
                    ucReceipt.footerlogoImg.Source = new ImageSourceConverter().ConvertFromString(POSUtils.CurrentPrinters.ReceiptFooterLogoPath) as ImageSource;
                }

                // formaPago starts as B02 and becomes B01 only when both CustomerId and
                // CustomerNumber are present; it is used only by the ticket header in the
                // UseRepDominicanaNCF branch.
                string formaPago = "B02";
                // With neither id nor name the customer panel collapses; with a name but no id it
                // is shown; with an id present its visibility is left as the control defines it.
                if (string.IsNullOrEmpty(CurrentOrder.CustomerId) && string.IsNullOrEmpty(CurrentOrder.CustomerName))
                {
                    ucReceipt.gridCustomerInfo.Visibility = System.Windows.Visibility.Collapsed;
                }
                else if ((string.IsNullOrEmpty(CurrentOrder.CustomerId) && !string.IsNullOrEmpty(CurrentOrder.CustomerName)))
                {
                    ucReceipt.gridCustomerInfo.Visibility = System.Windows.Visibility.Visible;
                }

                // The customer-number row collapses when the order has no customer number.
                if (string.IsNullOrEmpty(CurrentOrder.CustomerNumber))
                {
                    ucReceipt.txtblockCustomerNumber.Visibility = System.Windows.Visibility.Collapsed;
                }

                // Electronic-invoice details are added only when the integration setting is above
                // zero; the customer email is shown only for closed orders that have one.
                if (POSUtils.CurrentSettings.Store.SystemWideSettings.EnableFacturaElectronicaIntegration > 0)
                {
                    if (!string.IsNullOrWhiteSpace(CurrentOrder.CustomerEmail) && CurrentOrder.OrderStatus == (int)POSOrder.OrderStatusCode.Closed)
                    {
                        ucReceipt.txtCustomerEmail.Visibility = System.Windows.Visibility.Visible;
                    }

                    if (!string.IsNullOrWhiteSpace(CurrentOrder.SffClave) && !string.IsNullOrWhiteSpace(CurrentOrder.SffConsecutivo))
                    {
                        string title = "Factura Electrónica:";
                        // Reads the two characters at positions 29 and 30 of SffClave, so a key
                        // shorter than 31 characters throws here and the receipt is not produced.
                        var tipoClave = CurrentOrder.SffClave.Substring(29, 2);
                        // The title switches to the ticket form when the customer number is blank
                        // or shorter than 9 characters, or when the two-character code equals
                        // "04".
                        if (string.IsNullOrWhiteSpace(CurrentOrder.CustomerNumber) || CurrentOrder.CustomerNumber.Length < 9 || tipoClave == "04")
                        {
                            title = "Tiquete Electrónico:";
                        }
                        // Title, key and consecutive number are joined with "\n\r" separators into
                        // one text block that is then made visible.
                        string facturaElectronicaInfo = $"{title}\n\rClave: {CurrentOrder.SffClave}\n\rConsecutivo: {CurrentOrder.SffConsecutivo}";
                        ucReceipt.txtblockFEInfo.Text = facturaElectronicaInfo;
                        ucReceipt.txtblockFEInfo.Visibility = System.Windows.Visibility.Visible;
                    }
                }

                if (!string.IsNullOrEmpty(CurrentOrder.CustomerId) && !string.IsNullOrEmpty(CurrentOrder.CustomerNumber))
                {
                    formaPago = "B01";
                }

                // HideOrderNumber collapses only the order-number row and does not affect the
                // ticket-number logic below.
                if (POSUtils.CurrentPrinters.HideOrderNumber)
                {
                    ucReceipt.spOrderNumber.Visibility = System.Windows.Visibility.Collapsed;
                }

                // When ticket numbers are hidden, the whole chain stops here, so the order-type
                // label at the end of the chain is never applied either.
                if (POSUtils.CurrentPrinters.HideTicketNumber)
                {
                    ucReceipt.spTicketNumber.Visibility = System.Windows.Visibility.Collapsed;
                }
                else if (!POSUtils.CurrentPrinters.HideTicketNumber && CurrentOrder.OrderType < (int)OrderTypeEnum.F1_Lost_Sale && CurrentOrder.OrderType != (int)OrderTypeEnum.BarLayaway)
                {
                    // The padded ticket number gets one of three forms: with an invoice-type
                    // header, with the station code prefix, or on its own.
                    if (POSUtils.CurrentSettings.Store.SystemWideSettings.UseTicketNumberFormat || POSUtils.CurrentSettings.Store.SystemWideSettings.UseRepDominicanaNCF)
                    {
                        if (POSUtils.CurrentSettings.Store.SystemWideSettings.UseRepDominicanaNCF)
                        {
                            var invoiceTypeHeader = formaPago.Equals("B02") ? "FACTURA DE CONSUMO" + Environment.NewLine
                                : "FACTURA DE CREDITO FISCAL" + Environment.NewLine;
                            // With TicketNumber 42, padding 8 and formaPago B02 the text is the
                            // consumer-invoice header, a newline, the current label text, a space,
                            // then "B0200000042".
                            ucReceipt.txtTicketNumber.Text = $"{invoiceTypeHeader}{ucReceipt.txtblockTicketNum.Text} {formaPago}{CurrentOrder.TicketNumber.ToString().PadLeft(POSUtils.CurrentSettings.Store.SystemWideSettings.TicketNumberPadding, '0')}";

                            ucReceipt.txtblockTicketNum.FontSize = 14;
                            // The label's text has already been copied into txtTicketNumber, so
                            // the separate label is collapsed to avoid printing it twice.
                            ucReceipt.txtblockTicketNum.Visibility = System.Windows.Visibility.Collapsed;
                            ucReceipt.txtTicketNumber.FontSize = 14;
                        }
                        else
                        {
                            // With station code "S1", ticket 42 and padding 5 this yields
                            // "S100042"; a padding smaller than the digit count leaves the number
                            // unpadded.
                            ucReceipt.txtTicketNumber.Text = $"{POSUtils.CurrentSettings.Station.StationCode}{CurrentOrder.TicketNumber.ToString().PadLeft(POSUtils.CurrentSettings.Store.SystemWideSettings.TicketNumberPadding, '0')}";
                        }
                    }
                    else
                    {
                        // Only the zero-padded ticket number is shown, for example 42 with padding
                        // 4 gives "0042".
                        ucReceipt.txtTicketNumber.Text = CurrentOrder.TicketNumber.ToString().PadLeft(POSUtils.CurrentSettings.Store.SystemWideSettings.TicketNumberPadding, '0') ?? "";
                    }
                }
                else if (CurrentOrder.OrderType >= (int)OrderTypeEnum.F1_Lost_Sale || CurrentOrder.OrderType == (int)OrderTypeEnum.BarLayaway)
                {
                    // Starts from the DirectOrder entry's CustomName, falling back to its
                    // Description when the custom name is empty; if the list has no DirectOrder
                    // entry, FirstOrDefault yields null and the property access throws into the
                    // catch.
                    string orderTypeName = !string.IsNullOrEmpty((POSUtils.OrderTypeList.Where(o => o.OrderTypeNumber == (int)OrderTypeEnum.DirectOrder).FirstOrDefault()).CustomName) ?
                        (POSUtils.OrderTypeList.Where(o => o.OrderTypeNumber == (int)OrderTypeEnum.DirectOrder).FirstOrDefault()).CustomName : (POSUtils.OrderTypeList.Where(o => o.OrderTypeNumber == (int)OrderTypeEnum.DirectOrder).FirstOrDefault()).Description;
                    // Lost sales use their own entry's name; the layaway types use the localized
                    // "Layaway" resource in upper case and also print the issue date in short date
                    // and time form.
                    if (CurrentOrder.OrderType == (int)OrderTypeEnum.F1_Lost_Sale)
                    {
                        orderTypeName = !string.IsNullOrEmpty((POSUtils.OrderTypeList.Where(o => o.OrderTypeNumber == (int)OrderTypeEnum.F1_Lost_Sale).FirstOrDefault()).CustomName) ?
                        (POSUtils.OrderTypeList.Where(o => o.OrderTypeNumber == (int)OrderTypeEnum.F1_Lost_Sale).FirstOrDefault()).CustomName : (POSUtils.OrderTypeList.Where(o => o.OrderTypeNumber == (int)OrderTypeEnum.F1_Lost_Sale).FirstOrDefault()).Description;
                    }
                    else if ((CurrentOrder.OrderType == (int)OrderTypeEnum.BarLayaway) || (CurrentOrder.OrderType == (int)OrderTypeEnum.F1_Layaway))
                    {
                        orderTypeName = POSUtils.GetLanguageResource("Layaway").ToUpper();
                        ucReceipt.txtOrderDate.Text = CurrentOrder.IssuedDate.ToString("g");
                    }
                    // The label becomes the type name followed by " #:" and the value shows the
                    // order number, so the separate order-number row is collapsed.
                    ucReceipt.txtblockTicketNum.Text = orderTypeName + " #:";
                    ucReceipt.txtTicketNumber.Text = $"{CurrentOrder.OrderNumber}";
                    ucReceipt.spOrderNumber.Visibility = System.Windows.Visibility.Collapsed;
                }

                // The table row is shown only when the order has a table name.
                if (!string.IsNullOrEmpty(CurrentOrder.TableName))
                {
                    ucReceipt.spTableName.Visibility = System.Windows.Visibility.Visible;
                }

                // For a voided order the reason is appended on a new line to both void messages,
                // and both void banners are made visible.
                if (CurrentOrder.OrderStatus == (int)POSOrder.OrderStatusCode.Void)
                {
                    string voidReason = CurrentOrder.GetVoidReason(CurrentOrder.OrderNumber);

                    ucReceipt.textblockVoidMsg.Text += Environment.NewLine + voidReason;
                    ucReceipt.textblockVoidMsg2.Text += Environment.NewLine + voidReason;
                    ucReceipt.voidedMgs.Visibility = System.Windows.Visibility.Visible;
                    ucReceipt.voidedMgs2.Visibility = System.Windows.Visibility.Visible;
                }

                // Only the surcharge label text is set here; it is left untouched when the order
                // surcharge is zero or negative.
                if (CurrentOrder.SurchargeAmount > 0)
                {
                    ucReceipt.txtblockSurcharge.Text = CurrentOrder.SurchargeDescription + ":";
                }

                // Both values stay zero when the order has no payments, so the total and
                // foreign-currency logic below then uses AmountDue unchanged.
                decimal rounding = decimal.Zero;
                decimal totalPaySurcharge = decimal.Zero;
                if (CurrentOrder.PaymentList.Any())
                {
                    string paySurchargeDesc = "";
                    // With one payment, its own surcharge and description are used if the
                    // surcharge is positive; with several, all surcharges are summed under a
                    // generic localized label.
                    if (CurrentOrder.PaymentList.Count == 1)
                    {
                        var item = CurrentOrder.PaymentList.Where(p => p.PaymentSurchargeAmount > 0).FirstOrDefault();
                        if (item != null)
                        {
                            totalPaySurcharge = item.PaymentSurchargeAmount;
                            paySurchargeDesc = item.SurchargeDescription + ":";
                        }
                    }
                    else if (CurrentOrder.PaymentList.Count > 1)
                    {
                        totalPaySurcharge = CurrentOrder.PaymentList.Sum(p => p.PaymentSurchargeAmount);
                        paySurchargeDesc = POSUtils.GetLanguageResource("PaymentTypeSurcharges") + ":";
                    }

                    // The payment-surcharge lines appear only when the combined surcharge is
                    // positive, formatted as currency with NumberOfDecimals places.
                    if (totalPaySurcharge > decimal.Zero)
                    {
                        ucReceipt.txtblockPaymentSurchargeDesc.Visibility = System.Windows.Visibility.Visible;
                        ucReceipt.txtblockPaymentSurchargeDesc.Text = paySurchargeDesc;
                        ucReceipt.txtPaymentSurchargeAmount.Visibility = System.Windows.Visibility.Visible;
                        ucReceipt.txtPaymentSurchargeAmount.Text = totalPaySurcharge.ToString($"c{POSUtils.CurrentSettings.Store.SystemWideSettings.NumberOfDecimals}");
                    }

                    // Rounding is the sum of every payment's RoundAmount; with AmountDue 10.02 and
                    // rounding −0.02, the rounding line shows −0.02 and the amount due shows
                    // 10.00.
                    rounding = CurrentOrder.PaymentList.Sum(p => p.RoundAmount);
                    if (rounding != 0)
                    {
                        ucReceipt.txtblockRounding.Visibility = System.Windows.Visibility.Visible;
                        ucReceipt.txtRoundedAmount.Text = rounding.ToString($"c{POSUtils.CurrentSettings.Store.SystemWideSettings.NumberOfDecimals}");
                        ucReceipt.txtRoundedAmount.Visibility = System.Windows.Visibility.Visible;
                    }

                    // txtAmountDue is set only when payments exist; otherwise the control keeps
                    // whatever it already displays for that field.
                    ucReceipt.txtAmountDue.Text = (CurrentOrder.AmountDue + rounding).ToString($"c{POSUtils.CurrentSettings.Store.SystemWideSettings.NumberOfDecimals}");
                }

                // The foreign-currency line needs a positive total and both a currency name and a
                // rate configured; Item2 of the returned tuple is the display text, and a blank
                // result keeps the line hidden.
                decimal totalAmountDue = CurrentOrder.AmountDue + rounding;
                if ((totalAmountDue > decimal.Zero) && !string.IsNullOrWhiteSpace(POSUtils.CurrentSettings.Store.SystemWideSettings.ForeignCurrencyName)
                    && !string.IsNullOrWhiteSpace(POSUtils.CurrentSettings.Store.SystemWideSettings.ForeignCurrencyRate))
                {
                    string txtForeignCurrencyAmount = POSUtils.CalculateForeignCurrencyAmount(totalAmountDue).Item2;
                    if (!string.IsNullOrWhiteSpace(txtForeignCurrencyAmount))
                    {
                        ucReceipt.txtAmountInForeignCurrency.Text = txtForeignCurrencyAmount;
                        ucReceipt.txtAmountInForeignCurrency.Visibility = System.Windows.Visibility.Visible;
                    }
                }

                // The settled block appears only when there is at least one payment and the
                // balance is exactly zero; the change row is also shown when change is positive.
                if (CurrentOrder.PaymentList.Any() && CurrentOrder.Balance == 0)
                {
                    if (CurrentOrder.Change > 0)
                    {
                        ucReceipt.txtblockChange.Visibility = System.Windows.Visibility.Visible;
                    }

                    ucReceipt.txtblockSettled.Visibility = System.Windows.Visibility.Visible;
                    // The settled stamp uses the date of the last payment in list order.
                    ucReceipt.txtblockSettled.Text = $"** {POSUtils.GetLanguageResource("SETTLED")}:{CurrentOrder.PaymentList.Last().PaymentDate.ToString()} **";

                    // The first payment with a non-blank ControlNum supplies a reference printed
                    // after a blank line under the settled stamp.
                    var referenceNum = CurrentOrder.PaymentList.FirstOrDefault(p => !string.IsNullOrWhiteSpace(p.ControlNum))?.ControlNum;
                    if (!string.IsNullOrWhiteSpace(referenceNum))
                    {
                        ucReceipt.txtblockSettled.Text += Environment.NewLine + Environment.NewLine + referenceNum;
                    }
                }

                // Neither the gratuity line nor the suggested-gratuity text prints on voided
                // orders.
                if (POSUtils.CurrentSettings.Store.SystemWideSettings.PrintGratuityLine && CurrentOrder.OrderStatus != (int)POSOrder.OrderStatusCode.Void)
                {
                    ucReceipt.gratuityLine.Visibility = System.Windows.Visibility.Visible;
                }

                if (!string.IsNullOrWhiteSpace(POSUtils.CurrentSettings.Store.SystemWideSettings.SuggestedGratuities) && CurrentOrder.OrderStatus != (int)POSOrder.OrderStatusCode.Void)
                {
                    ucReceipt.tbSuggestedGratuity.Visibility = System.Windows.Visibility.Visible;
                    // PrintHelper builds the suggestion text from the configured string and the
                    // order amount, amount due and gratuity.
                    ucReceipt.tbSuggestedGratuity.Text = PrintHelper.GenerateSuggestedGratuity(true, POSUtils.CurrentSettings.Store.SystemWideSettings.SuggestedGratuities,
                        CurrentOrder.Amount, CurrentOrder.AmountDue, CurrentOrder.GratuityAmount);
                }

                // With ExpectedCash 100 and AmountDue 87.50, the cash line shows 100.00 and the
                // change value 12.50 is left-padded to the 6-character width of "100.00", giving "
                // 12.50".
                if (CurrentOrder.ExpectedCash > 0)
                {
                    string ch = POSUtils.GetLanguageResource("ExpectedCash") + ": ";
                    string chChange = POSUtils.GetLanguageResource("Change") + ": ";
                    string amt = (CurrentOrder.ExpectedCash - CurrentOrder.AmountDue).ToString("n2");
                    ucReceipt.txtblockExpectedCash.Text = ch + CurrentOrder.ExpectedCash.ToString("n2");
                    ucReceipt.txtblockExpectedCashChange.Text = chChange + amt.PadLeft(CurrentOrder.ExpectedCash.ToString("n2").Length);
                    // Without notes both borders frame the panel; with notes only the bottom
                    // border is shown.
                    if (string.IsNullOrEmpty(CurrentOrder.Notes))
                    {
                        ucReceipt.borderTop.Visibility = System.Windows.Visibility.Visible;
                        ucReceipt.borderBottom.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        ucReceipt.borderBottom.Visibility = System.Windows.Visibility.Visible;
                    }
                    ucReceipt.panelExpectedCash.Visibility = System.Windows.Visibility.Visible;
                }

                if (POSUtils.CurrentSettings.Store.SystemWideSettings.PrintNumberOfItemsSold)
                {
                    ucReceipt.txtblockNumberItemsSold.Visibility = System.Windows.Visibility.Visible;
                    // The items-sold text begins with RawPrinterHelper.AlignCenter, followed by
                    // the localized label and the order's ItemCount.
                    ucReceipt.txtblockNumberItemsSold.Text = $"{RawPrinterHelper.AlignCenter}# {POSUtils.GetLanguageResource(Resources.ItemsSold)}: {CurrentOrder.ItemCount}";
                }

                if (isReprint)
                {
                    ucReceipt.txtblockReprint.Visibility = System.Windows.Visibility.Visible;
                    // The reprint banner carries the local date and time at the moment of
                    // printing, not the order date.
                    ucReceipt.txtblockReprint.Text = $"*** {POSUtils.GetLanguageResource("Reprint")} {DateTime.Now.ToString()} ***";
                }

                // The configured line feed is doubled into both the top margin and the height of
                // the spacer, so a value of 3 adds 6 units of margin plus 6 of height below the
                // receipt.
                int LineFeed = isJournalPrint ? POSUtils.CurrentPrinters.JournalPrinterLineFeed : POSUtils.CurrentPrinters.ReceiptPrinterLineFeed;
                ucReceipt.LineFeed.Margin = new Thickness(0, LineFeed * 2, 0, 0);
                ucReceipt.LineFeed.Height = LineFeed * 2;

                // For each normal line that has any voided option, its option list is replaced by
                // a new list holding only the normal-status options, and the line is marked clean;
                // this changes the order object passed in.
                foreach (var od in CurrentOrder.OrderDetailsList.Where(i => i.Status == OrderDetailStatus.Normal))
                {
                    if (od.OptionList.Any(o => o.Status == OrderDetailStatus.Void))
                    {
                        var options = od.OptionList.Where(o => o.Status == OrderDetailStatus.Normal);
                        var newOptionList = new POSOrderDetailList();
                        foreach (var newOption in options)
                        {
                            newOptionList.Add(newOption);
                        }

                        od.OptionList = newOptionList;
                        od.MarkAsClean();
                    }
                }
                // The whole order is marked clean after the option lists have been rewritten.
                CurrentOrder.MarkAsClean();

                // Grouped printing binds the list PrintHelper builds; otherwise the normal-status
                // order lines are bound directly.
                if (POSUtils.CurrentSettings.Store.SystemWideSettings.PrintIdenticalItemsGrouped)
                {
                    List<GroupedItem> itemsList = PrintHelper.GroupOrderDetails(CurrentOrder);
                    if (POSUtils.CurrentSettings.Store.SystemWideSettings.PrintTaxPerItemOnReceipts)
                    {
                        foreach (var item in itemsList)
                        {
                            string taxDetails = string.Empty;
                            string taxStr = string.Empty;
                            string separator = string.Empty;
                            // A tax line is written only when the item's own tax amount is
                            // positive; with rate 13 and item tax 1.30 plus option tax 0.26, the
                            // line is the tax name, "13% .... " and 1.56 as currency.
                            if (item.Tax1Amount > 0)
                            {
                                taxStr = POSUtils.GetTaxName(1) + " " + item.Tax1Rate.ToString("G29") + "% .... ";
                                decimal tax1Total = item.Tax1Amount + item.OptionList.Sum(t => t.Tax1Amount);
                                taxDetails = taxStr + tax1Total.ToString("C2");
                                item.ItemTaxDetails = taxDetails;
                            }
                            if (item.Tax2Amount > 0)
                            {
                                taxStr = POSUtils.GetTaxName(2) + " " + item.Tax2Rate.ToString("G29") + "% .... ";
                                decimal tax2Total = item.Tax2Amount + item.OptionList.Sum(t => t.Tax2Amount);
                                // Each later tax line is separated by a newline only when an
                                // earlier line exists, so an item with only the third tax gets a
                                // single line without a leading break.
                                separator = String.IsNullOrEmpty(taxDetails) ? "" : Environment.NewLine;
                                taxDetails = taxDetails + separator + taxStr + tax2Total.ToString("C2");
                                item.ItemTaxDetails = taxDetails;
                            }
                            if (item.Tax3Amount > 0)
                            {
                                taxStr = POSUtils.GetTaxName(3) + " " + item.Tax3Rate.ToString("G29") + "% .... ";
                                decimal tax3Total = item.Tax3Amount + item.OptionList.Sum(t => t.Tax3Amount);
                                separator = String.IsNullOrEmpty(taxDetails) ? "" : Environment.NewLine;
                                taxDetails = taxDetails + separator + taxStr + tax3Total.ToString("C2");
                                item.ItemTaxDetails = taxDetails;
                            }
                            if (item.Tax4Amount > 0)
                            {
                                taxStr = POSUtils.GetTaxName(4) + " " + item.Tax4Rate.ToString("G29") + "% .... ";
                                decimal tax4Total = item.Tax4Amount + item.OptionList.Sum(t => t.Tax4Amount);
                                separator = String.IsNullOrEmpty(taxDetails) ? "" : Environment.NewLine;
                                taxDetails = taxDetails + separator + taxStr + tax4Total.ToString("C2");
                                item.ItemTaxDetails = taxDetails;
                            }
                        }
                    }
                    // ItemTaxDetails is written onto the grouped items before the list is bound,
                    // so the item template sees the finished text.
                    ucReceipt.ListBoxItems.ItemsSource = itemsList;
                }
                else
                {
                    if (POSUtils.CurrentSettings.Store.SystemWideSettings.PrintTaxPerItemOnReceipts)
                    {
                        // In the ungrouped case the tax text is stored on the order detail objects
                        // themselves, again only for normal-status lines.
                        foreach (var item in CurrentOrder.OrderDetailsList.Where(i => i.Status == OrderDetailStatus.Normal))
                        {
                            string taxDetails = string.Empty;
                            string taxStr = string.Empty;
                            string separator = string.Empty;
                            if (item.Tax1Amount > 0)
                            {
                                taxStr = POSUtils.GetTaxName(1) + " " + item.Tax1Rate.ToString("G29") + "% .... ";
                                decimal tax1Total = item.Tax1Amount + item.OptionList.Sum(t => t.Tax1Amount);
                                taxDetails = taxStr + tax1Total.ToString("C2");
                                item.ItemTaxDetails = taxDetails;
                            }
                            if (item.Tax2Amount > 0)
                            {
                                taxStr = POSUtils.GetTaxName(2) + " " + item.Tax2Rate.ToString("G29") + "% .... ";
                                decimal tax2Total = item.Tax2Amount + item.OptionList.Sum(t => t.Tax2Amount);
                                separator = String.IsNullOrEmpty(taxDetails) ? "" : Environment.NewLine;
                                taxDetails = taxDetails + separator + taxStr + tax2Total.ToString("C2");
                                item.ItemTaxDetails = taxDetails;
                            }
                            if (item.Tax3Amount > 0)
                            {
                                taxStr = POSUtils.GetTaxName(3) + " " + item.Tax3Rate.ToString("G29") + "% .... ";
                                decimal tax3Total = item.Tax3Amount + item.OptionList.Sum(t => t.Tax3Amount);
                                separator = String.IsNullOrEmpty(taxDetails) ? "" : Environment.NewLine;
                                taxDetails = taxDetails + separator + taxStr + tax3Total.ToString("C2");
                                item.ItemTaxDetails = taxDetails;
                            }
                            if (item.Tax4Amount > 0)
                            {
                                taxStr = POSUtils.GetTaxName(4) + " " + item.Tax4Rate.ToString("G29") + "% .... ";
                                decimal tax4Total = item.Tax4Amount + item.OptionList.Sum(t => t.Tax4Amount);
                                separator = String.IsNullOrEmpty(taxDetails) ? "" : Environment.NewLine;
                                taxDetails = taxDetails + separator + taxStr + tax4Total.ToString("C2");
                                item.ItemTaxDetails = taxDetails;
                            }
                        }
                    }
                    // The bound sequence is a lazy filter over OrderDetailsList, so the list box
                    // re-evaluates it against the order's current details.
                    ucReceipt.ListBoxItems.ItemsSource = CurrentOrder.OrderDetailsList.Where(i => i.Status == OrderDetailStatus.Normal);
                }

                // Local and connected queues are searched for an exact FullName match; when none
                // matches, PrintQueue stays null.
                PrintDialog printDialog = new PrintDialog();
                PrintServer printServer = new PrintServer();
                PrintQueueCollection printQueues = printServer.GetPrintQueues(new EnumeratedPrintQueueTypes[] { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections });
                printDialog.PrintQueue = printQueues.Where(q => q.FullName == PrinterName).FirstOrDefault();
                // The page geometry comes from the chosen queue's capabilities, so the same
                // receipt can be paged differently on different printers.
                FixedDocument fixedDocument = GetFixedDocument(ucReceipt, printDialog);

                if (print)
                {
                    // Sends the receipt to the chosen queue under the job name "Receipt" without
                    // showing a dialog.
                    printDialog.PrintDocument(fixedDocument.DocumentPaginator, "Receipt");
                }

                if (generatePdf)
                {
                    // The PDF lands in the working directory, with dots and commas removed from
                    // the order number, so order 111887 gives receipt-111887.pdf; this also
                    // overwrites the static filename used by Print.
                    filename = Directory.GetCurrentDirectory() + "\\receipt-" + CurrentOrder.OrderNumber.ToString().Replace(".", "").Replace(",", "") + ".pdf";
                    // GeneratePDF retries internally and rethrows after its last attempt, which
                    // lands in the catch below and makes this method return "".
                    GeneratePDF(fixedDocument, filename);
                    return filename;
                }

                return "";
            }
            catch (Exception ex)
            {
                string message = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                POSUtils.ErrorLog("PDFPrintHelper.GenerateReceipt\n\r" + message);
                return "";
            }
        }

        /// <summary>
        /// Renders a ReceiptNotaCredito control, bound to a view model built from the XML file at
        /// xmlPath, into a PDF at filename. It returns filename on success and "" on any failure,
        /// which is logged. Nothing is sent to a printer; the queue only supplies page geometry.
        /// Like the other receipt methods it contains no await and runs synchronously on the
        /// caller's thread.
        /// </summary>
        public static async Task<string> GenerateNotaCredito(string filename, string xmlPath)
        {
            try
            {
                // One of two fixed PDF printer queue names is chosen by PDFPrinterType, with 0
                // selecting the first; that queue must exist for GetFixedDocument to read its
                // capabilities.
                string PrinterName = (POSUtils.CurrentStore.SystemWideSettings.PDFPrinterType == 0) ? "CutePDF Writer" : "Microsoft Print to PDF";

                ReceiptNotaCredito ucNotaCredito = new ReceiptNotaCredito();
                // The view model reads its data from xmlPath when it is constructed, so a missing
                // or malformed file fails here and is logged by the catch.
                ucNotaCredito.DataContext = new ViewModels.NotaCreditoViewModel(xmlPath);

                PrintDialog printDialog = new PrintDialog();
                PrintServer printServer = new PrintServer();
                PrintQueueCollection printQueues = printServer.GetPrintQueues(new EnumeratedPrintQueueTypes[] { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections });
                printDialog.PrintQueue = printQueues.Where(q => q.FullName == PrinterName).FirstOrDefault();
                FixedDocument fixedDocument = GetFixedDocument(ucNotaCredito, printDialog);
                // The file is written even though the document is never printed, and the requested
                // filename is returned unchanged.
                GeneratePDF(fixedDocument, filename);
                return filename;
            }
            catch (Exception ex)
            {
                string message = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                POSUtils.ErrorLog("PDFPrintHelper.GenerateNotaCredito\n\r" + message);
                return "";
            }
        }

        /// <summary>
        /// Letter-size counterpart of GenerateReceipt that fills a ReceiptLetterSize control. When
        /// file_name is given, that path is used for the PDF and a PDF printer queue supplies the
        /// page geometry. Apart from a few field names and the layout of the electronic-invoice
        /// block, the field-filling logic follows GenerateReceipt. One difference is that voided
        /// options are not stripped from the order lines here. It returns the PDF path when
        /// generatePdf is set and "" otherwise or on failure.
        /// </summary>
        public static async Task<string> GenerateReceiptLetterSize(POSOrder CurrentOrder, bool print, bool isReprint, bool generatePdf = false, bool isJournalPrint = false, string file_name = "")
        {
            try
            {
                string PrinterName = isJournalPrint ? POSUtils.CurrentPrinters.JournalPrinterName : POSUtils.CurrentPrinters.ReceiptPrinterName;
                // A non-empty file_name replaces the receipt or journal queue with one of the two
                // PDF printer names, chosen the same way as in GenerateNotaCredito.
                if (!string.IsNullOrEmpty(file_name))
                {
                    PrinterName = (POSUtils.CurrentStore.SystemWideSettings.PDFPrinterType == 0) ? "CutePDF Writer" : "Microsoft Print to PDF";
                }

                // The true argument selects the letter-size properties for the bindings of this
                // control.
                ReceiptProperties receiptProps = new ReceiptProperties(true);
                ReceiptExtraInfo extraInfo = new ReceiptExtraInfo();
                ReceiptLetterSize ucReceipt = new ReceiptLetterSize();
                ucReceipt.DataContext = receiptProps;
                ucReceipt.panelStoreName.DataContext = extraInfo;
                ucReceipt.gridFooter.DataContext = extraInfo;
                ucReceipt.mainGrid.DataContext = CurrentOrder;

                string tax1Basedamount = string.Empty;
                string tax2Basedamount = string.Empty;
                string tax3Basedamount = string.Empty;
                string tax4Basedamount = string.Empty;
                // Tax base amounts are appended in parentheses only when PrintTaxBaseAmount is on
                // and that tax's base is positive.
                if (POSUtils.CurrentSettings.Store.SystemWideSettings.PrintTaxBaseAmount)
                {
                    if (CurrentOrder.BaseAmountTax1 > 0)
                    {
                        tax1Basedamount = " (" + CurrentOrder.BaseAmountTax1.ToString(RawPrinterHelper.DEC_FORMAT) + ")";
                    }
                    if (CurrentOrder.BaseAmountTax2 > 0)
                    {
                        tax2Basedamount = " (" + CurrentOrder.BaseAmountTax2.ToString(RawPrinterHelper.DEC_FORMAT) + ")";
                    }
                    if (CurrentOrder.BaseAmountTax3 > 0)
                    {
                        tax3Basedamount = " (" + CurrentOrder.BaseAmountTax3.ToString(RawPrinterHelper.DEC_FORMAT) + ")";
                    }
                    if (CurrentOrder.BaseAmountTax4 > 0)
                    {
                        tax4Basedamount = " (" + CurrentOrder.BaseAmountTax4.ToString(RawPrinterHelper.DEC_FORMAT) + ")";
                    }
                }

                ucReceipt.txtblockTax1.Text = POSUtils.GetTaxName(1) + tax1Basedamount + ":";
                ucReceipt.txtblockTax2.Text = POSUtils.GetTaxName(2) + tax2Basedamount + ":";
                ucReceipt.txtblockTax3.Text = POSUtils.GetTaxName(3) + tax3Basedamount + ":";
                ucReceipt.txtblockTax4.Text = POSUtils.GetTaxName(4) + tax4Basedamount + ":";

                // Header and footer logos are loaded only from configured paths whose files exist.
                if (!string.IsNullOrEmpty(POSUtils.CurrentPrinters.ReceiptLogoPath) && File.Exists(POSUtils.CurrentPrinters.ReceiptLogoPath))
                {
                    ucReceipt.logoImg.Source = new ImageSourceConverter().ConvertFromString(POSUtils.CurrentPrinters.ReceiptLogoPath) as ImageSource;
                }

                if (!string.IsNullOrEmpty(POSUtils.CurrentPrinters.ReceiptFooterLogoPath) && File.Exists(POSUtils.CurrentPrinters.ReceiptFooterLogoPath))
                {
                    ucReceipt.footerlogoImg.Source = new ImageSourceConverter().ConvertFromString(POSUtils.CurrentPrinters.ReceiptFooterLogoPath) as ImageSource;
                }


                // As in GenerateReceipt, B02 becomes B01 only when both CustomerId and
                // CustomerNumber are present.
                string formaPago = "B02";
                if (string.IsNullOrEmpty(CurrentOrder.CustomerId) && string.IsNullOrEmpty(CurrentOrder.CustomerName))
                {
                    ucReceipt.gridCustomerInfo.Visibility = System.Windows.Visibility.Collapsed;
                }
                else if ((string.IsNullOrEmpty(CurrentOrder.CustomerId) && !string.IsNullOrEmpty(CurrentOrder.CustomerName)))
                {
                    ucReceipt.gridCustomerInfo.Visibility = System.Windows.Visibility.Visible;
                }

                if (string.IsNullOrEmpty(CurrentOrder.CustomerNumber))
                {
                    ucReceipt.txtblockCustomerNumber.Visibility = System.Windows.Visibility.Collapsed;
                }

                if (POSUtils.CurrentSettings.Store.SystemWideSettings.EnableFacturaElectronicaIntegration > 0)
                {
                    // This layout has a separate email label, so both the label and the value are
                    // shown for closed orders with an email.
                    if (!string.IsNullOrWhiteSpace(CurrentOrder.CustomerEmail) && CurrentOrder.OrderStatus == (int)POSOrder.OrderStatusCode.Closed)
                    {
                        ucReceipt.txtblockCustomerEmail.Visibility = System.Windows.Visibility.Visible;
                        ucReceipt.txtCustomerEmail.Visibility = System.Windows.Visibility.Visible;
                    }

                    if (!string.IsNullOrWhiteSpace(CurrentOrder.SffClave) && !string.IsNullOrWhiteSpace(CurrentOrder.SffConsecutivo))
                    {
                        string title = "Factura Electrónica:";
                        // Reads characters 29 and 30 of SffClave, so SffClave needs at least 31
                        // characters or this throws into the catch.
                        var tipoClave = CurrentOrder.SffClave.Substring(29, 2);
                        if (string.IsNullOrWhiteSpace(CurrentOrder.CustomerNumber) || CurrentOrder.CustomerNumber.Length < 9 || tipoClave == "04")
                        {
                            title = "Tiquete Electrónico:";
                        }
                        // Title, key and consecutive number go into three separate text blocks
                        // inside gridFEInfo instead of one joined string.
                        ucReceipt.tipoDoc.Text = title;
                        ucReceipt.txtClave.Text = "Clave: " + CurrentOrder.SffClave;
                        ucReceipt.txtConsecutivo.Text = "Consecutivo: " + CurrentOrder.SffConsecutivo;
                        ucReceipt.gridFEInfo.Visibility = System.Windows.Visibility.Visible;
                    }
                }

                if (!string.IsNullOrEmpty(CurrentOrder.CustomerId) && !string.IsNullOrEmpty(CurrentOrder.CustomerNumber))
                {
                    formaPago = "B01";
                }

                if (POSUtils.CurrentPrinters.HideOrderNumber)
                {
                    ucReceipt.spOrderNumber.Visibility = System.Windows.Visibility.Collapsed;
                }

                // When ticket numbers are hidden, the order-type label branch below is skipped as
                // well.
                if (POSUtils.CurrentPrinters.HideTicketNumber)
                {
                    ucReceipt.spTicketNumber.Visibility = System.Windows.Visibility.Collapsed;
                }
                else if (!POSUtils.CurrentPrinters.HideTicketNumber && CurrentOrder.OrderType < (int)OrderTypeEnum.F1_Lost_Sale && CurrentOrder.OrderType != (int)OrderTypeEnum.BarLayaway)
                {
                    if (POSUtils.CurrentSettings.Store.SystemWideSettings.UseTicketNumberFormat || POSUtils.CurrentSettings.Store.SystemWideSettings.UseRepDominicanaNCF)
                    {
                        if (POSUtils.CurrentSettings.Store.SystemWideSettings.UseRepDominicanaNCF)
                        {
                            var invoiceTypeHeader = formaPago.Equals("B02") ? "FACTURA DE CONSUMO" + Environment.NewLine
                                : "FACTURA DE CREDITO FISCAL" + Environment.NewLine;
                            // Ticket 42 with padding 8 and B02 gives the consumer header, a
                            // newline, the label text, a space and "B0200000042".
                            ucReceipt.txtTicketNumber.Text = $"{invoiceTypeHeader}{ucReceipt.txtblockTicketNum.Text} {formaPago}{CurrentOrder.TicketNumber.ToString().PadLeft(POSUtils.CurrentSettings.Store.SystemWideSettings.TicketNumberPadding, '0')}";

                            ucReceipt.txtblockTicketNum.FontSize = 14;
                            ucReceipt.txtblockTicketNum.Visibility = System.Windows.Visibility.Collapsed;
                            ucReceipt.txtTicketNumber.FontSize = 14;
                        }
                        else
                        {
                            ucReceipt.txtTicketNumber.Text = $"{POSUtils.CurrentSettings.Station.StationCode}{CurrentOrder.TicketNumber.ToString().PadLeft(POSUtils.CurrentSettings.Store.SystemWideSettings.TicketNumberPadding, '0')}";
                        }
                    }
                    else
                    {
                        ucReceipt.txtTicketNumber.Text = CurrentOrder.TicketNumber.ToString().PadLeft(POSUtils.CurrentSettings.Store.SystemWideSettings.TicketNumberPadding, '0') ?? "";
                    }
                }
                else if (CurrentOrder.OrderType >= (int)OrderTypeEnum.F1_Lost_Sale || CurrentOrder.OrderType == (int)OrderTypeEnum.BarLayaway)
                {
                    // The DirectOrder entry's custom name or description is the default label; a
                    // missing entry throws into the catch.
                    string orderTypeName = !string.IsNullOrEmpty((POSUtils.OrderTypeList.Where(o => o.OrderTypeNumber == (int)OrderTypeEnum.DirectOrder).FirstOrDefault()).CustomName) ?
                        (POSUtils.OrderTypeList.Where(o => o.OrderTypeNumber == (int)OrderTypeEnum.DirectOrder).FirstOrDefault()).CustomName : (POSUtils.OrderTypeList.Where(o => o.OrderTypeNumber == (int)OrderTypeEnum.DirectOrder).FirstOrDefault()).Description;
                    if (CurrentOrder.OrderType == (int)OrderTypeEnum.F1_Lost_Sale)
                    {
                        orderTypeName = !string.IsNullOrEmpty((POSUtils.OrderTypeList.Where(o => o.OrderTypeNumber == (int)OrderTypeEnum.F1_Lost_Sale).FirstOrDefault()).CustomName) ?
                        (POSUtils.OrderTypeList.Where(o => o.OrderTypeNumber == (int)OrderTypeEnum.F1_Lost_Sale).FirstOrDefault()).CustomName : (POSUtils.OrderTypeList.Where(o => o.OrderTypeNumber == (int)OrderTypeEnum.F1_Lost_Sale).FirstOrDefault()).Description;
                    }
                    else if ((CurrentOrder.OrderType == (int)OrderTypeEnum.BarLayaway) || (CurrentOrder.OrderType == (int)OrderTypeEnum.F1_Layaway))
                    {
                        orderTypeName = POSUtils.GetLanguageResource("Layaway").ToUpper();
                        ucReceipt.txtOrderDate.Text = CurrentOrder.IssuedDate.ToString("g");
                    }
                    ucReceipt.txtblockTicketNum.Text = orderTypeName + " #:";
                    ucReceipt.txtTicketNumber.Text = $"{CurrentOrder.OrderNumber}";
                    ucReceipt.spOrderNumber.Visibility = System.Windows.Visibility.Collapsed;
                }

                if (!string.IsNullOrEmpty(CurrentOrder.TableName))
                {
                    ucReceipt.spTableName.Visibility = System.Windows.Visibility.Visible;
                }

                // A voided order gets its reason appended to both void messages and both banners
                // shown.
                if (CurrentOrder.OrderStatus == (int)POSOrder.OrderStatusCode.Void)
                {
                    string voidReason = CurrentOrder.GetVoidReason(CurrentOrder.OrderNumber);

                    ucReceipt.textblockVoidMsg.Text += Environment.NewLine + voidReason;
                    ucReceipt.textblockVoidMsg2.Text += Environment.NewLine + voidReason;
                    ucReceipt.voidedMgs.Visibility = System.Windows.Visibility.Visible;
                    ucReceipt.voidedMgs2.Visibility = System.Windows.Visibility.Visible;
                }

                if (CurrentOrder.SurchargeAmount > 0)
                {
                    ucReceipt.txtblockSurcharge.Text = CurrentOrder.SurchargeDescription + ":";
                }

                decimal rounding = decimal.Zero;
                decimal totalPaySurcharge = decimal.Zero;
                // Payment surcharge and rounding lines are filled only when the order has
                // payments.
                if (CurrentOrder.PaymentList.Any())
                {
                    string paySurchargeDesc = "";
                    if (CurrentOrder.PaymentList.Count == 1)
                    {
                        var item = CurrentOrder.PaymentList.Where(p => p.PaymentSurchargeAmount > 0).FirstOrDefault();
                        if (item != null)
                        {
                            totalPaySurcharge = item.PaymentSurchargeAmount;
                            paySurchargeDesc = item.SurchargeDescription + ":";
                        }
                    }
                    else if (CurrentOrder.PaymentList.Count > 1)
                    {
                        totalPaySurcharge = CurrentOrder.PaymentList.Sum(p => p.PaymentSurchargeAmount);
                        paySurchargeDesc = POSUtils.GetLanguageResource("PaymentTypeSurcharges") + ":";
                    }

                    if (totalPaySurcharge > decimal.Zero)
                    {
                        ucReceipt.txtblockPaymentSurchargeDesc.Visibility = System.Windows.Visibility.Visible;
                        ucReceipt.txtblockPaymentSurchargeDesc.Text = paySurchargeDesc;
                        ucReceipt.txtPaymentSurchargeAmount.Visibility = System.Windows.Visibility.Visible;
                        ucReceipt.txtPaymentSurchargeAmount.Text = totalPaySurcharge.ToString($"c{POSUtils.CurrentSettings.Store.SystemWideSettings.NumberOfDecimals}");
                    }

                    // Rounding sums every payment's RoundAmount and is added to AmountDue for both
                    // the displayed amount and the foreign-currency total.
                    rounding = CurrentOrder.PaymentList.Sum(p => p.RoundAmount);
                    if (rounding != 0)
                    {
                        ucReceipt.txtblockRounding.Visibility = System.Windows.Visibility.Visible;
                        ucReceipt.txtRoundedAmount.Text = rounding.ToString($"c{POSUtils.CurrentSettings.Store.SystemWideSettings.NumberOfDecimals}");
                        ucReceipt.txtRoundedAmount.Visibility = System.Windows.Visibility.Visible;
                    }

                    ucReceipt.txtAmountDue.Text = (CurrentOrder.AmountDue + rounding).ToString($"c{POSUtils.CurrentSettings.Store.SystemWideSettings.NumberOfDecimals}");
                }

                decimal totalAmountDue = CurrentOrder.AmountDue + rounding;
                if ((totalAmountDue > decimal.Zero) && !string.IsNullOrWhiteSpace(POSUtils.CurrentSettings.Store.SystemWideSettings.ForeignCurrencyName)
                    && !string.IsNullOrWhiteSpace(POSUtils.CurrentSettings.Store.SystemWideSettings.ForeignCurrencyRate))
                {
                    string txtForeignCurrencyAmount = POSUtils.CalculateForeignCurrencyAmount(totalAmountDue).Item2;
                    if (!string.IsNullOrWhiteSpace(txtForeignCurrencyAmount))
                    {
                        ucReceipt.txtAmountInForeignCurrency.Text = txtForeignCurrencyAmount;
                        ucReceipt.txtAmountInForeignCurrency.Visibility = System.Windows.Visibility.Visible;
                    }
                }

                // The settled stamp needs payments and a balance of exactly zero, and uses the
                // last payment's date.
                if (CurrentOrder.PaymentList.Any() && CurrentOrder.Balance == 0)
                {
                    if (CurrentOrder.Change > 0)
                    {
                        ucReceipt.txtblockChange.Visibility = System.Windows.Visibility.Visible;
                    }

                    ucReceipt.txtblockSettled.Visibility = System.Windows.Visibility.Visible;
                    ucReceipt.txtblockSettled.Text = $"** {POSUtils.GetLanguageResource("SETTLED")}:{CurrentOrder.PaymentList.Last().PaymentDate.ToString()} **";

                    var referenceNum = CurrentOrder.PaymentList.FirstOrDefault(p => !string.IsNullOrWhiteSpace(p.ControlNum))?.ControlNum;
                    if (!string.IsNullOrWhiteSpace(referenceNum))
                    {
                        ucReceipt.txtblockSettled.Text += Environment.NewLine + Environment.NewLine + referenceNum;
                    }
                }

                if (POSUtils.CurrentSettings.Store.SystemWideSettings.PrintGratuityLine && CurrentOrder.OrderStatus != (int)POSOrder.OrderStatusCode.Void)
                {
                    ucReceipt.gratuityLine.Visibility = System.Windows.Visibility.Visible;
                }

                if (!string.IsNullOrWhiteSpace(POSUtils.CurrentSettings.Store.SystemWideSettings.SuggestedGratuities) && CurrentOrder.OrderStatus != (int)POSOrder.OrderStatusCode.Void)
                {
                    ucReceipt.tbSuggestedGratuity.Visibility = System.Windows.Visibility.Visible;
                    ucReceipt.tbSuggestedGratuity.Text = PrintHelper.GenerateSuggestedGratuity(true, POSUtils.CurrentSettings.Store.SystemWideSettings.SuggestedGratuities,
                        CurrentOrder.Amount, CurrentOrder.AmountDue, CurrentOrder.GratuityAmount);
                }

                // The change value is left-padded to the width of the expected cash so the two
                // figures share a width.
                if (CurrentOrder.ExpectedCash > 0)
                {
                    string ch = POSUtils.GetLanguageResource("ExpectedCash") + ": ";
                    string chChange = POSUtils.GetLanguageResource("Change") + ": ";
                    string amt = (CurrentOrder.ExpectedCash - CurrentOrder.AmountDue).ToString("n2");
                    ucReceipt.txtblockExpectedCash.Text = ch + CurrentOrder.ExpectedCash.ToString("n2");
                    ucReceipt.txtblockExpectedCashChange.Text = chChange + amt.PadLeft(CurrentOrder.ExpectedCash.ToString("n2").Length);
                    if (string.IsNullOrEmpty(CurrentOrder.Notes))
                    {
                        ucReceipt.borderTop.Visibility = System.Windows.Visibility.Visible;
                        ucReceipt.borderBottom.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        ucReceipt.borderBottom.Visibility = System.Windows.Visibility.Visible;
                    }
                    ucReceipt.panelExpectedCash.Visibility = System.Windows.Visibility.Visible;
                }

                if (POSUtils.CurrentSettings.Store.SystemWideSettings.PrintNumberOfItemsSold)
                {
                    ucReceipt.txtblockNumberItemsSold.Visibility = System.Windows.Visibility.Visible;
                    ucReceipt.txtblockNumberItemsSold.Text = $"{RawPrinterHelper.AlignCenter}# {POSUtils.GetLanguageResource(Resources.ItemsSold)}: {CurrentOrder.ItemCount}";
                }

                if (isReprint)
                {
                    ucReceipt.txtblockReprint.Visibility = System.Windows.Visibility.Visible;
                    ucReceipt.txtblockReprint.Text = $"*** {POSUtils.GetLanguageResource("Reprint")} {DateTime.Now.ToString()} ***";
                }

                // The spacer below the receipt is twice the configured line feed in both margin
                // and height.
                int LineFeed = isJournalPrint ? POSUtils.CurrentPrinters.JournalPrinterLineFeed : POSUtils.CurrentPrinters.ReceiptPrinterLineFeed;
                ucReceipt.LineFeed.Margin = new Thickness(0, LineFeed * 2, 0, 0);
                ucReceipt.LineFeed.Height = LineFeed * 2;

                // Unlike GenerateReceipt, this method does not rewrite option lists or mark the
                // order clean before binding the items.
                if (POSUtils.CurrentSettings.Store.SystemWideSettings.PrintIdenticalItemsGrouped)
                {
                    List<GroupedItem> itemsList = PrintHelper.GroupOrderDetails(CurrentOrder);
                    if (POSUtils.CurrentSettings.Store.SystemWideSettings.PrintTaxPerItemOnReceipts)
                    {
                        foreach (var item in itemsList)
                        {
                            string taxDetails = string.Empty;
                            string taxStr = string.Empty;
                            string separator = string.Empty;
                            // A tax line is produced only when the item's own tax amount is
                            // positive; option taxes are added to it but never create a line on
                            // their own.
                            if (item.Tax1Amount > 0)
                            {
                                taxStr = POSUtils.GetTaxName(1) + " " + item.Tax1Rate.ToString("G29") + "% .... ";
                                decimal tax1Total = item.Tax1Amount + item.OptionList.Sum(t => t.Tax1Amount);
                                taxDetails = taxStr + tax1Total.ToString("C2");
                                item.ItemTaxDetails = taxDetails;
                            }
                            if (item.Tax2Amount > 0)
                            {
                                taxStr = POSUtils.GetTaxName(2) + " " + item.Tax2Rate.ToString("G29") + "% .... ";
                                decimal tax2Total = item.Tax2Amount + item.OptionList.Sum(t => t.Tax2Amount);
                                separator = String.IsNullOrEmpty(taxDetails) ? "" : Environment.NewLine;
                                taxDetails = taxDetails + separator + taxStr + tax2Total.ToString("C2");
                                item.ItemTaxDetails = taxDetails;
                            }
                            if (item.Tax3Amount > 0)
                            {
                                taxStr = POSUtils.GetTaxName(3) + " " + item.Tax3Rate.ToString("G29") + "% .... ";
                                decimal tax3Total = item.Tax3Amount + item.OptionList.Sum(t => t.Tax3Amount);
                                separator = String.IsNullOrEmpty(taxDetails) ? "" : Environment.NewLine;
                                taxDetails = taxDetails + separator + taxStr + tax3Total.ToString("C2");
                                item.ItemTaxDetails = taxDetails;
                            }
                            if (item.Tax4Amount > 0)
                            {
                                taxStr = POSUtils.GetTaxName(4) + " " + item.Tax4Rate.ToString("G29") + "% .... ";
                                decimal tax4Total = item.Tax4Amount + item.OptionList.Sum(t => t.Tax4Amount);
                                separator = String.IsNullOrEmpty(taxDetails) ? "" : Environment.NewLine;
                                taxDetails = taxDetails + separator + taxStr + tax4Total.ToString("C2");
                                item.ItemTaxDetails = taxDetails;
                            }
                        }
                    }
                    ucReceipt.ListBoxItems.ItemsSource = itemsList;
                }
                else
                {
                    if (POSUtils.CurrentSettings.Store.SystemWideSettings.PrintTaxPerItemOnReceipts)
                    {
                        // Ungrouped tax text is written onto the normal-status order details,
                        // which are then bound below.
                        foreach (var item in CurrentOrder.OrderDetailsList.Where(i => i.Status == OrderDetailStatus.Normal))
                        {
                            string taxDetails = string.Empty;
                            string taxStr = string.Empty;
                            string separator = string.Empty;
                            if (item.Tax1Amount > 0)
                            {
                                taxStr = POSUtils.GetTaxName(1) + " " + item.Tax1Rate.ToString("G29") + "% .... ";
                                decimal tax1Total = item.Tax1Amount + item.OptionList.Sum(t => t.Tax1Amount);
                                taxDetails = taxStr + tax1Total.ToString("C2");
                                item.ItemTaxDetails = taxDetails;
                            }
                            if (item.Tax2Amount > 0)
                            {
                                taxStr = POSUtils.GetTaxName(2) + " " + item.Tax2Rate.ToString("G29") + "% .... ";
                                decimal tax2Total = item.Tax2Amount + item.OptionList.Sum(t => t.Tax2Amount);
                                separator = String.IsNullOrEmpty(taxDetails) ? "" : Environment.NewLine;
                                taxDetails = taxDetails + separator + taxStr + tax2Total.ToString("C2");
                                item.ItemTaxDetails = taxDetails;
                            }
                            if (item.Tax3Amount > 0)
                            {
                                taxStr = POSUtils.GetTaxName(3) + " " + item.Tax3Rate.ToString("G29") + "% .... ";
                                decimal tax3Total = item.Tax3Amount + item.OptionList.Sum(t => t.Tax3Amount);
                                separator = String.IsNullOrEmpty(taxDetails) ? "" : Environment.NewLine;
                                taxDetails = taxDetails + separator + taxStr + tax3Total.ToString("C2");
                                item.ItemTaxDetails = taxDetails;
                            }
                            if (item.Tax4Amount > 0)
                            {
                                taxStr = POSUtils.GetTaxName(4) + " " + item.Tax4Rate.ToString("G29") + "% .... ";
                                decimal tax4Total = item.Tax4Amount + item.OptionList.Sum(t => t.Tax4Amount);
                                separator = String.IsNullOrEmpty(taxDetails) ? "" : Environment.NewLine;
                                taxDetails = taxDetails + separator + taxStr + tax4Total.ToString("C2");
                                item.ItemTaxDetails = taxDetails;
                            }
                        }
                    }
                    ucReceipt.ListBoxItems.ItemsSource = CurrentOrder.OrderDetailsList.Where(i => i.Status == OrderDetailStatus.Normal);
                }

                PrintDialog printDialog = new PrintDialog();
                PrintServer printServer = new PrintServer();
                PrintQueueCollection printQueues = printServer.GetPrintQueues(new EnumeratedPrintQueueTypes[] { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections });
                // An exact FullName match is required; with no match PrintQueue is null and
                // GetFixedDocument throws into the catch.
                printDialog.PrintQueue = printQueues.Where(q => q.FullName == PrinterName).FirstOrDefault();
                FixedDocument fixedDocument = GetFixedDocument(ucReceipt, printDialog);

                if (print)
                {
                    printDialog.PrintDocument(fixedDocument.DocumentPaginator, "Receipt");
                }

                if (generatePdf)
                {
                    // An explicit file_name is used as given; otherwise the path is built from the
                    // working directory and the order number, and the static filename is
                    // overwritten either way.
                    filename = string.IsNullOrEmpty(file_name) ? Directory.GetCurrentDirectory() + "\\receipt-" + CurrentOrder.OrderNumber.ToString().Replace(".", "").Replace(",", "") + ".pdf" : file_name;
                    GeneratePDF(fixedDocument, filename);
                    return filename;
                }

                return "";
            }
            catch (Exception ex)
            {
                string message = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                POSUtils.ErrorLog("PDFPrintHelper.GenerateReceipLetterSize\n\r" + message);
                return "";
            }
        }

        /// <summary>
        /// Prints a kitchen ticket for a KitchenOrder on the given printer using the KitchenStyle2
        /// control. Style properties come from XML that is either stored on the store or generated
        /// from default properties. Top and bottom spacing come from the printer's margins. Unlike
        /// the receipt methods it has no surrounding try block, so print or layout errors propagate
        /// to the caller; only a missing queue is logged and returns quietly.
        /// </summary>
        public static void GenerateKitchenReceipt(KitchenOrder CurrentOrder, ZenrilinPrinter printer, bool isReprint = false)
        {
            KitchenOrderProperties printProperties = new KitchenOrderProperties();
            string xmlStyle = null;

            // A non-blank store style string overrides the XML generated from a default
            // KitchenOrderProperties instance.
            if (!string.IsNullOrWhiteSpace(POSUtils.CurrentStore.AuxPrinterStyle2))
            {
                xmlStyle = POSUtils.CurrentStore.AuxPrinterStyle2;
            }
            else
            {
                xmlStyle = PrintHelper.GetXMLKitchenOrderProperties(printProperties);
            }

            try
            {
                StringReader sr = new StringReader(xmlStyle);
                // The XML root element must be named PrintProperties for deserialization to
                // succeed.
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(KitchenOrderProperties), new XmlRootAttribute("PrintProperties"));
                printProperties = (KitchenOrderProperties)xmlSerializer.Deserialize(sr);

                // Zero values from the XML are replaced with 18 for the notes font size and 280
                // for the paper width.
                if (printProperties.NotesFontSize == 0) { printProperties.NotesFontSize = 18; }
                if (printProperties.PaperWidth == 0) { printProperties.PaperWidth = 280; }
            }
            catch { }

            // The same properties object is later used as the control's DataContext, so the
            // PrintCustomerInfo change made below is visible through both references.
            CurrentOrder.PrintProperties = printProperties;

            KitchenStyle2 ucRecipt = new();
            // The top spacer is resized only for a positive top margin, doubling the value into
            // both margin and height.
            if (printer.TopMargin > 0)
            {
                ucRecipt.TopLineFeed.Margin = new Thickness(0, printer.TopMargin * 2, 0, 0);
                ucRecipt.TopLineFeed.Height = printer.TopMargin * 2;
            }

            if (!string.IsNullOrEmpty(CurrentOrder.KitchenCoordinationMsg))
            {
                ucRecipt.txtKitchenCoordinationMsg.Text = CurrentOrder.KitchenCoordinationMsg;
                ucRecipt.txtKitchenCoordinationMsg.Visibility = Visibility.Visible;
                ucRecipt.txtKitchenCoordinationMsg.TextAlignment = TextAlignment.Center;
                // The message is centered on its own; when an item list accompanies it, the
                // message switches to left alignment and the list is shown beneath it.
                if (!string.IsNullOrEmpty(CurrentOrder.KitchenCoordinationItemList))
                {
                    ucRecipt.txtKitchenCoordinationMsg.TextAlignment = TextAlignment.Left;
                    ucRecipt.txtKitchenCoordinaItemList.Text = CurrentOrder.KitchenCoordinationItemList;
                    ucRecipt.txtKitchenCoordinaItemList.Visibility = Visibility.Visible;
                }
            }

            if (isReprint)
            {
                ucRecipt.txtblockReprint.Visibility = System.Windows.Visibility.Visible;
                ucRecipt.txtblockReprint.Text = $"*** {POSUtils.GetLanguageResource("Reprint")} {DateTime.Now.ToString()} ***";

            }

            // An order without customer info turns off the customer-info section regardless of the
            // style setting.
            if (string.IsNullOrEmpty(CurrentOrder.CustomerInfo))
            {
                printProperties.PrintCustomerInfo = false;
            }

            // The bottom spacer is always resized, so a bottom margin of 0 collapses it to zero
            // height.
            ucRecipt.LineFeed.Margin = new Thickness(0, printer.BottomMargin * 2, 0, 0);
            ucRecipt.LineFeed.Height = printer.BottomMargin * 2;
            ucRecipt.DataContext = printProperties;
            ucRecipt.mainGrid.DataContext = CurrentOrder;
            // The item list box is bound to the order's ItemList directly, without filtering.
            ucRecipt.OrderDetailListBox.ItemsSource = CurrentOrder.ItemList;

            PrintDialog printDialog = new PrintDialog();
            PrintServer printServer = new PrintServer();
            PrintQueueCollection printQueues = printServer.GetPrintQueues(new EnumeratedPrintQueueTypes[] { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections });
            printDialog.PrintQueue = printQueues.Where(q => q.FullName == printer.Name).FirstOrDefault();
            // A name that matches no local or connected queue is logged and the ticket is dropped
            // without printing.
            if (printDialog.PrintQueue == null)
            {
                POSUtils.ErrorLog("PDFPrintHelper.GenerateKitchenReceipt\n\rPrinter not found: " + printer.Name);
                return;
            }
            FixedDocument fixedDocument = GetFixedDocument(ucRecipt, printDialog);

            // The job is submitted under the name "AuxPrinter".
            printDialog.PrintDocument(fixedDocument.DocumentPaginator, "AuxPrinter");
        }

        /// <summary>
        /// Converts a FixedDocument to a PDF file by writing it into an in-memory XPS package and
        /// converting those bytes with Syncfusion's XPS-to-PDF converter. Any failure in an attempt
        /// restarts the whole sequence after an exponential delay. The fourth failure is rethrown
        /// to the caller.
        /// </summary>
        private static void GeneratePDF(FixedDocument document, string fileName)
        {
            int retryCount = 0;
            // Four attempts in total; after failures 1, 2 and 3 the waits are 2^1 × 200 = 400 ms,
            // 800 ms and 1600 ms, and the fourth failure rethrows.
            const int maxRetries = 4;

            while (true)
            {
                try
                {
                    // A new converter and memory stream are created on every attempt, so a failed
                    // attempt leaves no partial state for the next one.
                    XPSToPdfConverter converter = new XPSToPdfConverter();
                    MemoryStream stream = new MemoryStream();

                    using Package package = Package.Open(stream, FileMode.Create);
                    using XpsDocument fix_doc = new XpsDocument(package);

                    XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(fix_doc);
                    // Writing through the paginator renders each FixedPage into the XPS document
                    // held in the package.
                    writer.Write(document.DocumentPaginator);
                    // The XPS document and package are closed explicitly before the bytes are
                    // read, so the stream holds a complete package rather than a partly flushed
                    // one.
                    fix_doc.Close();

                    package.Close();
                    byte[] bytes = stream.ToArray();

                    // The converter works on the byte array rather than the stream.
                    PdfDocument pdfDocument = converter.Convert(bytes);
                    Thread.Sleep(150);
                    // Saving to the target path overwrites any existing file at that path.
                    pdfDocument.Save(fileName);
                    pdfDocument.Close(true);
                    stream.Dispose();
                    break; // Exit the loop if operation succeeded
                }
                catch (Exception e)
                {
                    retryCount++;
                    // Once retryCount reaches maxRetries the original exception is rethrown with
                    // its stack trace intact; otherwise the thread sleeps 2^retryCount × 200 ms
                    // before looping.
                    if (retryCount >= maxRetries)
                    {
                        throw; // Re-throw the exception if maximum retries are reached
                    }

                    // Exponential backoff with delay
                    Thread.Sleep((int)Math.Pow(2, retryCount) * 200);
                }
            }
        }

        private static void PdfDocument_SaveProgress(object sender, ProgressEventArgs arguments)
        {
            var page = arguments.Progress;
        }

        /// <summary>
        /// Lays out the given element at its natural size and cuts it into vertical slices, one
        /// FixedPage per slice, sized from the print queue's imageable area. The dialog's
        /// PrintQueue must already be set, since its capabilities are read first and a null queue
        /// throws. Each page shows its slice through a VisualBrush over the same element rather
        /// than a copy of it.
        /// </summary>
        private static FixedDocument GetFixedDocument(FrameworkElement toPrint, PrintDialog printDialog)
        {
          
            // Capabilities are read for the dialog's current print ticket, so the imageable area
            // reflects that ticket's paper and orientation.
            PrintCapabilities printCapabilities = printDialog.PrintQueue.GetPrintCapabilities(printDialog.PrintTicket);

            // The fixed page takes the dialog's printable area, while each slice of content takes
            // the imageable extent reported by the capabilities.
            System.Windows.Size visibleSize = new System.Windows.Size(printDialog.PrintableAreaWidth, printDialog.PrintableAreaHeight);
            System.Windows.Size pageSize = new System.Windows.Size(printCapabilities.PageImageableArea.ExtentWidth, printCapabilities.PageImageableArea.ExtentHeight);


            FixedDocument fixedDoc = new FixedDocument();

            // Measuring with infinite space lets the element take its full natural height, and
            // Arrange at that size makes DesiredSize usable for slicing.
            toPrint.Measure(new System.Windows.Size(Double.PositiveInfinity, Double.PositiveInfinity));
            toPrint.Arrange(new Rect(new System.Windows.Point(0, 0), toPrint.DesiredSize));
            System.Windows.Size size = toPrint.DesiredSize;

            // With a content height of 2500 and a page height of 1000, y takes 0, 1000 and 2000,
            // producing three pages, the last only half filled; content of zero height produces no
            // pages.
            for (double y = 0; y < size.Height; y += pageSize.Height)
            {
                VisualBrush vb = new VisualBrush(toPrint);
                vb.Stretch = Stretch.None;
                vb.AlignmentX = AlignmentX.Left;
                vb.AlignmentY = AlignmentY.Top;
                vb.ViewboxUnits = BrushMappingMode.Absolute;
                vb.TileMode = TileMode.None;
                // The absolute viewbox selects the band from y to y plus the page height, and only
                // the leftmost page-width of the content; anything wider is not shown.
                vb.Viewbox = new Rect(0, y, pageSize.Width, pageSize.Height);

                PageContent pageContent = new PageContent();
                FixedPage fixedPage = new FixedPage();

                ((System.Windows.Markup.IAddChild)pageContent).AddChild(fixedPage);
                // The page content is added to the document before the fixed page is sized and
                // filled.
                fixedDoc.Pages.Add(pageContent);

                fixedPage.Width = visibleSize.Width;
                fixedPage.Height = visibleSize.Height;

                Canvas page = new Canvas();
                // The canvas carrying the slice is offset to the imageable origin, so nothing is
                // placed in the printer's unprintable margin.
                FixedPage.SetLeft(page, printCapabilities.PageImageableArea.OriginWidth);
                FixedPage.SetTop(page, printCapabilities.PageImageableArea.OriginHeight);
                page.Width = pageSize.Width;
                page.Height = pageSize.Height;
                page.Background = vb;
                fixedPage.Children.Add(page);
            }

            return fixedDoc;
        }

        /// <summary>
        /// Prints a prepared label document in one of two ways depending on the configured printer
        /// type. Thermal label printers receive it through an XPS-to-PDF conversion and the
        /// Syncfusion PDF viewer. Office devices receive it directly through a WPF print dialog.
        /// Errors are shown to the user in a message box rather than logged or rethrown.
        /// </summary>
        public static void PrintLabels(FixedDocument fixedDocument, POSLabelPrinter labelPrinterSettings)
        {
            try
            {
                // Only the LabelPrinter type takes the PDF route; every other printer type is
                // treated as an office device.
                if (labelPrinterSettings.PrinterType == (int)LabelPrinterType.LabelPrinter) // THERMAL PRINTER
                {
                    // Same XPS round trip as GeneratePDF, but without retries and kept entirely in
                    // memory.
                    XPSToPdfConverter converter = new XPSToPdfConverter();
                    MemoryStream stream = new MemoryStream();
                    Package package = Package.Open(stream, FileMode.Create);

                    XpsDocument fix_doc = new XpsDocument(package);
                    XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(fix_doc);

                    writer.Write(fixedDocument.DocumentPaginator);
                    // The XPS document and package are closed before the bytes are read so the
                    // package is complete.
                    fix_doc.Close();
                    package.Close();
                    byte[] bytes = stream.ToArray();
                    stream.Dispose();

                    // The stream has already been disposed, so the conversion works only from the
                    // copied byte array.
                    PdfDocument pdfDocument = converter.Convert(bytes);

                    PdfPageSettings pageSettings = pdfDocument.PageSettings;
                    // The PDF page settings are set to the label document's paginator page size in
                    // points.
                    pageSettings.Size = new SizeF((float)fixedDocument.DocumentPaginator.PageSize.Width, (float)fixedDocument.DocumentPaginator.PageSize.Height);

                    using MemoryStream memoryStream = new MemoryStream();
                    // The PDF is saved into a memory stream, which is later handed to the viewer,
                    // rather than to a file.
                    pdfDocument.Save(memoryStream);
                    pdfDocument.Close();

                    // The viewer takes its print orientation and page size from the label printer
                    // settings by direct cast, so the stored integers must match the viewer's enum
                    // values.
                    PdfViewerControl pdfViewer = new PdfViewerControl();
                    pdfViewer.Load(memoryStream);
                    pdfViewer.PrinterSettings.PageOrientation = (PdfViewerPrintOrientation)labelPrinterSettings.PrintOrientation;
                    pdfViewer.PrinterSettings.PageSize = (PdfViewerPrintSize)labelPrinterSettings.PrintPageSize;

                    try
                    {
                        // A configured name other than "NONE" prints straight to that printer and
                        // returns; otherwise the viewer's Print(true) overload is used.
                        if (!string.IsNullOrEmpty(labelPrinterSettings.PrinterName) && !labelPrinterSettings.PrinterName.Equals("NONE"))
                        {
                            pdfViewer.Print(labelPrinterSettings.PrinterName);
                            return;
                        }
                        pdfViewer.Print(true);
                    }
                    catch (Exception e)
                    {
                        // Print errors from the viewer are shown here and do not reach the outer
                        // handler.
                        MessageBox.Show(e.Message);
                    }
                }
                else //OFFICE DEVICE
                {
                    // Office devices need a real printer name; an empty name or "NONE" prints
                    // nothing.
                    if (string.IsNullOrEmpty(labelPrinterSettings.PrinterName) || labelPrinterSettings.PrinterName.Equals("NONE"))
                    {
                        return;
                    }

                    PrintDialog printDialog = new PrintDialog();
                    PrintServer printServer = new PrintServer();
                    PrintQueueCollection printQueues = printServer.GetPrintQueues(new EnumeratedPrintQueueTypes[] { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections });
                    // The queue is found by exact FullName among local and connected queues; with
                    // no match PrintQueue stays null.
                    printDialog.PrintQueue = printQueues.Where(q => q.FullName == labelPrinterSettings.PrinterName).FirstOrDefault();

                    // The label document is submitted under the job name "label" without showing a
                    // dialog.
                    printDialog.PrintDocument(fixedDocument.DocumentPaginator, "label");
                }
            }
            catch (Exception e)
            {
                // Any other failure, including conversion or queue errors, is reported to the user
                // in a message box and not rethrown.
                MessageBox.Show(e.Message);
            }
        }

    }
}
