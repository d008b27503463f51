/*
 * Turns order data into kitchen and table-change print output and provides small formatting
 * helpers for printing. PrintKitchenTMStyle fills a KitchenOrder with localized, labelled header
 * strings. PrintKitchenTableChangeNotification builds an ESC/POS-style text ticket and sends it to
 * the configured receipt printer through RawPrinterHelper. GenerateSuggestedGratuity builds tip
 * suggestion lines, GetXMLKitchenOrderProperties serializes kitchen layout settings to XML, and
 * CleanESCPOSCommands strips printer control sequences from a built report. The methods share
 * store and printer configuration read from POSUtils.CurrentSettings and POSUtils.CurrentPrinters.
 */
using POSBusiness.Operation;
using POSBusiness.SystemSetup;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Grid;
using Syncfusion.Pdf.Graphics;
using System;
using System.Collections.Generic;
using POSBusiness.Helpers;
using System.Net.Http;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Drawing.Printing;
using System.Printing;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;

namespace POS.Shared.Helpers
{
    public partial class PrintHelper
    {
        /// <summary>
        /// Returns null when the printer has no name or is named "NONE", so callers must handle a
        /// null result; otherwise returns header data only, with no item lines.
        /// </summary>
        public static KitchenOrder PrintKitchenTMStyle(POSOrder currentOrder, ZenrilinPrinter printer, int copies = 1,
            bool isReprint = false)
        {
            if (string.IsNullOrEmpty(printer.Name) || printer.Name == "NONE")
                return null;
            KitchenOrder kitchenOrder = new KitchenOrder();
            // A printer alias, when set, is preferred over the device name as the heading shown on
            // the ticket.
            kitchenOrder.PrinterName = string.IsNullOrEmpty(printer.Alias) ? printer.Name : printer.Alias;

            // Each header field is a localized label, ": " and the raw value, so ticket 42 becomes
            // the TicketNumberHashtag label followed by ": 42".
            kitchenOrder.TicketNumber = POSUtils.GetLanguageResource("TicketNumberHashtag") + ": " +
                                        currentOrder.TicketNumber;
            kitchenOrder.Date = POSUtils.GetLanguageResource("Date") + ": " + currentOrder.OrderDate;
            kitchenOrder.StationNumber = POSUtils.GetLanguageResource("Station") + ": " + currentOrder.StationId;
            kitchenOrder.EmployeeName = POSUtils.GetLanguageResource("Employee") + ": " + currentOrder.EmployeeName;
            kitchenOrder.OrderNumber = POSUtils.GetLanguageResource("OrderNumberHashtag") + ": " +
                                       currentOrder.OrderNumber;

            // Table stays unset for orders without a table name, such as orders not seated at a
            // table.
            if (!string.IsNullOrEmpty(currentOrder.TableName))
            {
                // The guest count is added only when guest counts are used for dine-in, the order
                // has more than zero guests, and printing it on kitchen tickets is enabled.
                string guestString = POSUtils.CurrentSettings.Store.SystemWideSettings.UseGuestCountForDineInOrders &&
                                    currentOrder.TotalGuests > 0 &&
                                    POSUtils.CurrentSettings.Store.SystemWideSettings.PrintTotalGuestCountOnKitchen
                    ? currentOrder.TotalGuests + " " + POSUtils.GetLanguageResource("Guests")
                    : string.Empty;


                string table = POSUtils.GetLanguageResource("Table") + ": " +
                        currentOrder.TableName;
                // With table "5" and 4 guests this gives the Table label, ": 5, 4 " and the Guests
                // label; without a guest string no comma is added.
                kitchenOrder.Table = table + (string.IsNullOrEmpty(guestString) ? string.Empty : ", ") + guestString;
            }

            string customerInfo = string.Empty;

            //customer
            if (!string.IsNullOrEmpty(currentOrder.CustomerId))
            {
                // Builds "Name - Phone" on the first line, then an optional customer number line
                // prefixed by CustomerIdLabel when one is configured, then the address line if
                // there is one. Every line ends with a newline.
                string customerNumber = string.Empty;
                if (!string.IsNullOrEmpty(currentOrder.CustomerNumber))
                    customerNumber = (string.IsNullOrEmpty(POSUtils.CurrentSettings.Store.SystemWideSettings.CustomerIdLabel) ? "" : POSUtils.CurrentSettings.Store.SystemWideSettings.CustomerIdLabel + ": ") + currentOrder.CustomerNumber + Environment.NewLine;

                if (POSUtils.CurrentSettings.Store.SystemWideSettings.ReceiptCustomerInfoSize == (int)DocumentPrintSizeEnum.Large)
                {
                    customerInfo = currentOrder.CustomerName + " - " + currentOrder.CustomerPhoneNumber + Environment.NewLine + customerNumber + (string.IsNullOrEmpty(currentOrder.CustomerAddress) ? string.Empty : currentOrder.CustomerAddress + Environment.NewLine);
                }
                else
                {
                    customerInfo = currentOrder.CustomerName + " - " + currentOrder.CustomerPhoneNumber + Environment.NewLine + customerNumber + (string.IsNullOrEmpty(currentOrder.CustomerAddress) ? string.Empty : currentOrder.CustomerAddress + Environment.NewLine);
                }
            }
            else if (string.IsNullOrEmpty(currentOrder.CustomerId) && !string.IsNullOrEmpty(currentOrder.CustomerName))
            {
                // Covers a name typed on the order without a linked customer record.
                string customerName = POSUtils.GetLanguageResource("Customer") + ": ";
                if (currentOrder.OrderType == OrderType.Delivery)
                    customerName = string.Empty; //No need to print the "Customer:" label for Delivery orders because there is "Deliver to:"
                customerInfo = customerName + currentOrder.CustomerName + Environment.NewLine;
            }

            // When there is no customer data, CustomerInfo keeps its default value instead of
            // being set to an empty string.
            if (!string.IsNullOrEmpty(customerInfo))
            {
                kitchenOrder.CustomerInfo = customerInfo;
            }

            return kitchenOrder;
        }


        /// <summary>
        /// The guard, printer setup and output all use the receipt printer from
        /// POSUtils.CurrentPrinters. The printer argument supplies only the heading text and the
        /// top margin.
        /// </summary>
        public static void PrintKitchenTableChangeNotification(POSReadOnlyOrder currentOrder, ZenrilinPrinter printer,
            string oldTable, string newTable)
        {
            if (string.IsNullOrEmpty(POSUtils.CurrentPrinters.ReceiptPrinterName) ||
                POSUtils.CurrentPrinters.ReceiptPrinterName == "NONE")
                return;

            // Configures RawPrinterHelper for the receipt printer before its command strings are
            // read below.
            RawPrinterHelper.SetPrinterType(POSUtils.CurrentPrinters.ReceiptPrinterName);
            RawPrinterHelper.SetDefaults(POSUtils.CurrentPrinters.ReceiptPrinterType);

            StringBuilder report = new StringBuilder();
            string printerInfo = string.IsNullOrEmpty(printer.Alias) ? printer.Name : printer.Alias;

            // The heading is centered in big font, preceded by line feeds only when the printer
            // has a positive top margin.
            report.AppendLine(RawPrinterHelper.BigFontOn + RawPrinterHelper.AlignCenter +
                              (printer.TopMargin > 0 ? RawPrinterHelper.LineFeed(printer.TopMargin) : string.Empty) +
                              printerInfo + RawPrinterHelper.BigFontOff);
            report.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);

            // The ticket number is zero-padded on the left to TicketNumberPadding characters. With
            // padding 4, ticket 7 prints as "0007". Longer numbers are not truncated.
            report.AppendLine(RawPrinterHelper.BigFontOn + RawPrinterHelper.ItemsFontSize
                                                         + POSUtils.GetLanguageResource("TicketNumberHashtag") + ": " +
                                                         currentOrder.TicketNumber.ToString().PadLeft(
                                                             POSUtils.CurrentSettings.Store.SystemWideSettings
                                                                 .TicketNumberPadding, '0') + RawPrinterHelper.BigFontOff);
            // Big font stays on until the BigFontOff two lines down, so the order number, when
            // printed, is also in big font.
            report.AppendLine(RawPrinterHelper.BigFontOn + POSUtils.GetLanguageResource("Date") + ": " +
                              currentOrder.OrderDate);
            // The order number is shown only when it is not hidden and the order type's enum value
            // is below DirectOrder.
            if (!POSUtils.CurrentPrinters.HideOrderNumber && currentOrder.OrderType < OrderType.DirectOrder)
                report.AppendLine(POSUtils.GetLanguageResource("OrderNumberHashtag") + ": " + currentOrder.OrderNumber);

            report.AppendLine(RawPrinterHelper.BigFontOff + RawPrinterHelper.line);

            report.AppendLine();
            // The body prints the old table, the "moved to" label and the new table, each centered
            // in big font with a blank line after it.
            report.AppendLine(RawPrinterHelper.BigFontOn + RawPrinterHelper.ItemsFontSize + RawPrinterHelper.AlignCenter
                                                         + $"*** {POSUtils.GetLanguageResource("Table")} {oldTable} ***")
                .AppendLine();
            report.AppendLine($"{POSUtils.GetLanguageResource("TableMovedTo")}").AppendLine();
            report.AppendLine($"*** {newTable} ***").AppendLine();
            report.AppendLine(RawPrinterHelper.BigFontOff + RawPrinterHelper.AlignLeft + RawPrinterHelper.line);

            var leftMargin = RawPrinterHelper.LeftMargin(POSUtils.CurrentPrinters.ReceiptLeftMargin);
            // The payload is the left margin, centering, the report, the configured trailing line
            // feeds and a partial cut for the printer type. Latin character conversion runs over
            // the whole string.
            RawPrinterHelper.SendStringToPrinter(POSUtils.CurrentPrinters.ReceiptPrinterName,
                RawPrinterHelper.ConvertLatinChars(leftMargin +
                                                   RawPrinterHelper.AlignCenter + report +
                                                   RawPrinterHelper.LineFeed(
                                                       POSUtils.CurrentPrinters.ReceiptPrinterLineFeed) +
                                                   RawPrinterHelper.PartialCut(
                                                       POSUtils.CurrentPrinters.ReceiptPrinterType,
                                                       POSUtils.CurrentPrinters.ReceiptPartialCutCommand)));
        }

        /// <summary>
        /// Builds one heading line, then one line per percentage in a semicolon-separated list. Any
        /// exception is swallowed and the text built so far is returned, for example an empty
        /// string when valuesStr is null.
        /// </summary>
        public static string GenerateSuggestedGratuity(bool isThermalAutocutPrinter, string valuesStr, decimal Amount,
            decimal AmountDue, decimal GratuityAmount)
        {
            string report = string.Empty;
            try
            {
                // Non-thermal printers get RawPrinterHelper's raw line feed; thermal autocut
                // printers get the platform newline.
                string LINE_FEED = "";
                if (!isThermalAutocutPrinter)
                {
                    LINE_FEED = RawPrinterHelper.LINE_FEED;
                }
                else
                {
                    LINE_FEED = Environment.NewLine;
                }

                var values = valuesStr.Split(';');
                decimal porcentaje = 0M;
                // Split on a non-null string always yields at least one element, so the heading is
                // written even when no entry parses.
                if (values.Length > 0)
                {
                    report = report + POSUtils.GetLanguageResource("SuggestedGratuity") + LINE_FEED + LINE_FEED;
                    foreach (var value in values)
                    {
                        // Entries that do not parse as decimals in the current culture are skipped
                        // silently.
                        if (decimal.TryParse(value, out porcentaje))
                        {
                            var amountCalculated = Amount * porcentaje / 100;
                            // The gratuity already in AmountDue is replaced by the computed one.
                            // With "15;20", Amount 100, AmountDue 120 and GratuityAmount 10, the
                            // lines show 15.00 with total 125.00 and 20.00 with total 130.00.
                            var total = AmountDue - GratuityAmount + amountCalculated;
                            report = report + String.Format("{0:P2}: {1:n2}\tTotal: {2:n2}",
                                                        porcentaje / 100, amountCalculated, total) +
                                         LINE_FEED;
                        }
                    }
                }
            }
            catch
            {
            }

            return report;
        }

        public static string GetXMLKitchenOrderProperties(KitchenOrderProperties properties)
        {
            // Booleans are stored as lowercase "true"/"false" strings. Font sizes are passed as
            // their own values, while NotesFontSize and PaperWidth are converted to strings.
            var dto = new Dictionary<string, object>
            {
                {"ItemFontFamily", properties.ItemFontFamily},
                {"OptionsFontFamily", properties.OptionsFontFamily},
                {"ItemFontSize", properties.ItemFontSize},
                {"OptionsFontSize", properties.OptionsFontSize},
                {"TicketNumberFontSize", properties.TicketNumberFontSize},
                {"DateFontSize", properties.DateFontSize},
                {"TableFontSize", properties.TableFontSize},
                {"EmployeeNameFontSize", properties.EmployeeNameFontSize},
                {"OrderNumberFontSize", properties.OrderNumberFontSize},
                {"ItemFontBold", properties.ItemFontBold.ToString().ToLower()},
                {"ItemFontItalic", properties.ItemFontItalic.ToString().ToLower()},
                {"OptionsFontBold", properties.OptionsFontBold.ToString().ToLower()},
                {"OptionsFontItalic", properties.OptionsFontItalic.ToString().ToLower()},
                {"PrintTicketNumber", properties.PrintTicketNumber.ToString().ToLower()},
                {"PrintDate", properties.PrintDate.ToString().ToLower()},
                {"PrintStationNumber", properties.PrintStationNumber.ToString().ToLower()},
                {"PrintEmployeeName", properties.PrintEmployeeName.ToString().ToLower()},
                {"PrintOrderNumber", properties.PrintOrderNumber.ToString().ToLower()},
                {"PrintCustomerInfo", properties.PrintCustomerInfo.ToString().ToLower()},
                {"NotesFontSize", properties.NotesFontSize.ToString().ToLower()},
                {"PaperWidth", properties.PaperWidth.ToString().ToLower()},
            };
            // The dictionary is wrapped under a "PrintProperties" root and returned as XML text.
            return XMLHelper.BuildXMLPrintProperties(dto, "PrintProperties").ToString();
        }

        /// <summary>
        /// StringBuilder.Replace edits the builder in place and returns the same instance, so the
        /// caller's report is changed too. leftMargin must be non-null and non-empty, because
        /// Replace rejects such a search string.
        /// </summary>
        public static StringBuilder CleanESCPOSCommands(StringBuilder report, string leftMargin)
        {
            report = report.Replace(RawPrinterHelper.AlignCenter, "").Replace(RawPrinterHelper.BigFontOn, "")
                .Replace(RawPrinterHelper.BigFontOff, "")
                .Replace(RawPrinterHelper.AlignLeft, "").Replace(leftMargin, "")
                .Replace(RawPrinterHelper.PartialCutEPSON, "")
                .Replace(RawPrinterHelper.PartialCutSTAR, "")
                .Replace(RawPrinterHelper.EmphasizedOn, "")
                .Replace(RawPrinterHelper.EmphasizedOff, "");
            return report;
        }
    }
}
