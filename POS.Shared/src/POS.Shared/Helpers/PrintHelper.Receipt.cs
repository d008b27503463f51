/*
 * Builds a customer receipt for one order and sends it either to a PDF generator or, as raw text
 * with printer control codes, to the receipt or journal printer. PrintReceipt first picks the
 * target printer and printer type. PDF types are handed to PDFPrintHelper and return at once. Raw
 * printers get a StringBuilder filled top to bottom with store header, ticket heading, order
 * lines, customer block, items, totals, payments and footer notes, sent in one job. All sizing,
 * labels and switches come from the shared POSUtils.CurrentPrinters and POSUtils.CurrentSettings
 * state, so those must be loaded before any call.
 */
using POSBusiness.Helpers;
using POSBusiness.Operation;
using POSBusiness.SystemSetup;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace POS.Shared.Helpers
{
    public partial class PrintHelper
    {
        /// <summary>
        /// Prints the receipt for currentOrder. isJournal selects the journal printer's name, type
        /// and line-feed count instead of the receipt printer's, and isReprint adds a reprint stamp
        /// (or is passed to the PDF generators). Logo paths, the left margin and the cut command
        /// are still read from the receipt-printer settings in both cases. Nothing is printed, not
        /// even a PDF, when the order is null or the chosen printer name is empty or "NONE". The
        /// method is async only because of the PDF calls; the raw-printer path runs synchronously.
        /// </summary>
        public static async Task PrintReceipt(POSOrder currentOrder, bool isReprint = false, bool isJournal = false)
        {
            // The same receipt-or-journal choice is made again further down for setup, the printer
            // name, the line-feed count and the printer type, so all of them follow isJournal
            // consistently.
            string targetPrinterName = !isJournal ? POSUtils.CurrentPrinters.ReceiptPrinterName : POSUtils.CurrentPrinters.JournalPrinterName;
            // "NONE" is compared case-sensitively, so only that exact spelling disables printing.
            if (!string.IsNullOrEmpty(targetPrinterName) && 
                targetPrinterName != "NONE" && currentOrder!=null)
            {
                // PDF printer types are checked before any raw-printer setup, so a PDF receipt
                // never touches RawPrinterHelper state.
                if (!isJournal)
                {
                    // The standard PDF receipt type is handled here; the letter-size variant is
                    // checked right after. Each branch returns, so at most one PDF is produced per
                    // call.
                    if (POSUtils.CurrentPrinters.ReceiptPrinterType == (int)PrinterType.PdfReceipt)
                    {
                        // The second argument is passed as true in every PDF call here; isReprint
                        // is forwarded unchanged.
                        await PDFPrintHelper.GenerateReceipt(currentOrder, true, isReprint);
                        return;
                    }
                    if (POSUtils.CurrentPrinters.ReceiptPrinterType == 6) // PDF_PRINTING_PORT_LETTERSIZE
                    {
                        // The letter-size generator gets false and an empty string for its extra
                        // parameters on the receipt path; only the journal path below passes
                        // isJournal through.
                        await PDFPrintHelper.GenerateReceiptLetterSize(currentOrder, true, isReprint, false, false, "");
                        return;
                    }
                }
                else
                {
                    // Mirrors the receipt-side PDF checks but reads the journal printer's type,
                    // and passes isJournal on so the PDF generator knows it is a journal copy.
                    if (POSUtils.CurrentPrinters.JournalPrinterType == (int)PrinterType.PdfReceipt)
                    {
                        await PDFPrintHelper.GenerateReceipt(currentOrder, true, isReprint, isJournalPrint: isJournal);
                        return;
                    }
                    if (POSUtils.CurrentPrinters.JournalPrinterType == 6) // PDF_PRINTING_PORT_LETTERSIZE
                    {
                        await PDFPrintHelper.GenerateReceiptLetterSize(currentOrder, true, isReprint, false, isJournal, "");
                        return;
                    }
                }

                // Raw printing starts here. The printer is configured by name and then by type
                // before width is read, and every padded amount below pads against that width.
                RawPrinterHelper.SetPrinterType(!isJournal ? POSUtils.CurrentPrinters.ReceiptPrinterName : POSUtils.CurrentPrinters.JournalPrinterName);
                RawPrinterHelper.SetDefaults(!isJournal ? POSUtils.CurrentPrinters.ReceiptPrinterType : POSUtils.CurrentPrinters.JournalPrinterType);

                // width is the character count of the separator line. Each "label:amount" row pads
                // so label, colon and amount fill exactly this many characters. Example: width 40
                // and label "Total" (5) pad the amount to 34.
                int width = RawPrinterHelper.line.Length;
                // Everything after the logo is gathered into this one buffer and sent as a single
                // job near the end, so section order on paper is the order of AppendLine calls.
                StringBuilder receipt = new StringBuilder();

                // Print Header & Logo
                if (!string.IsNullOrEmpty(POSUtils.CurrentPrinters.ReceiptLogoPath))
                    RawPrinterHelper.PrintLogo(targetPrinterName, POSUtils.CurrentPrinters.ReceiptLogoPath);

                // The store name is printed in big font only when not hidden. The address lines
                // that follow are always printed and inherit the centre alignment set on the first
                // header line.
                if (!POSUtils.CurrentPrinters.HideStoreName)
                    receipt.AppendLine(RawPrinterHelper.BigFontOn + RawPrinterHelper.AlignCenter + POSUtils.CurrentSettings.Store.StoreName + RawPrinterHelper.BigFontOff);

                // The address line carries its own centre command, because when HideStoreName is
                // set the name line with its centre command is skipped.
                receipt.AppendLine(RawPrinterHelper.AlignCenter + POSUtils.CurrentSettings.Store.StoreAddress);
                receipt.AppendLine($"{POSUtils.CurrentSettings.Store.City}, {POSUtils.CurrentSettings.Store.State} {POSUtils.CurrentSettings.Store.PostalCode}");
                receipt.AppendLine(POSUtils.CurrentSettings.Store.PhoneNumber);

                if (!string.IsNullOrEmpty(POSUtils.CurrentSettings.Store.SystemWideSettings.ReceiptHeaderNote))
                    receipt.AppendLine(POSUtils.CurrentSettings.Store.SystemWideSettings.ReceiptHeaderNote);

                // Alignment goes back to left before the separator. Every later section assumes
                // left alignment unless it sets centre itself.
                receipt.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);

                // customerSection is built now but appended only after the station, employee and
                // order-number lines, so it stays empty when the order has neither a customer id
                // nor a customer name.
                string customerSection = string.Empty;
                // The prefix starts as "B02" and switches to "B01" only when a customer number is
                // present. It is read only in the UseRepDominicanaNCF ticket heading, where it
                // picks the invoice-type text and prefixes the padded ticket number.
                string printerTicketPrefix = "B02";

                // Print customer info
                if (!string.IsNullOrEmpty(currentOrder.CustomerId))
                {
                    // extraData holds the optional customer-number line. When CustomerIdLabel is
                    // empty the number prints alone; otherwise the line reads "label: number".
                    string extraData = string.Empty;
                    if (!string.IsNullOrEmpty(currentOrder.CustomerNumber))
                    {
                        extraData = (string.IsNullOrEmpty(POSUtils.CurrentSettings.Store.SystemWideSettings.CustomerIdLabel) ? "" : POSUtils.CurrentSettings.Store.SystemWideSettings.CustomerIdLabel + ": ") + currentOrder.CustomerNumber + RawPrinterHelper.LINE_FEED;
                        printerTicketPrefix = "B01";
                    }
                    // Both size variants build the same lines: "name - phone", the optional number
                    // line and the optional address. Only the large variant wraps them in big
                    // font. Each ends with the separator line, which the email step below may
                    // strip.
                    if (POSUtils.CurrentSettings.Store.SystemWideSettings.ReceiptCustomerInfoSize == (int)DocumentPrintSizeEnum.Large)
                    {
                        customerSection = RawPrinterHelper.BigFontOn
                        + currentOrder.CustomerName + " - " + currentOrder.CustomerPhoneNumber + RawPrinterHelper.LINE_FEED + extraData +
                        (string.IsNullOrEmpty(currentOrder.CustomerAddress) ? string.Empty : currentOrder.CustomerAddress + RawPrinterHelper.LINE_FEED)
                        + RawPrinterHelper.BigFontOff + RawPrinterHelper.line;
                    }
                    else
                    {
                        customerSection = RawPrinterHelper.BigFontOff
                        + currentOrder.CustomerName + " - " + currentOrder.CustomerPhoneNumber + RawPrinterHelper.LINE_FEED
                        + extraData +
                        (string.IsNullOrEmpty(currentOrder.CustomerAddress) ? string.Empty : currentOrder.CustomerAddress + RawPrinterHelper.LINE_FEED)
                        + RawPrinterHelper.line;
                    }
                    // The email is added only for a closed order with a non-blank email when
                    // EnableFacturaElectronicaIntegration is above zero.
                    if (!string.IsNullOrWhiteSpace(currentOrder.CustomerEmail) && currentOrder.OrderStatus == (int)POSOrder.OrderStatusCode.Closed && POSUtils.CurrentSettings.Store.SystemWideSettings.EnableFacturaElectronicaIntegration > 0)
                    {
                        // Removing the separator lets the email sit directly under the customer
                        // lines, and a new separator plus line feed is appended after it. Replace
                        // removes every occurrence of the separator text in the section.
                        customerSection = customerSection.Replace(RawPrinterHelper.line, "");
                        customerSection += RawPrinterHelper.BigFontOff + currentOrder.CustomerEmail + RawPrinterHelper.LINE_FEED + RawPrinterHelper.line + RawPrinterHelper.LINE_FEED;
                    }
                }
                else if (string.IsNullOrEmpty(currentOrder.CustomerId) && !string.IsNullOrEmpty(currentOrder.CustomerName))
                {
                    // A walk-in order with only a typed name prints "Customer: name" using the
                    // localized label. Bar tabs print the bare name, since the label is blanked
                    // for that order type.
                    string customerLabel = POSUtils.GetLanguageResource("Customer") + ": ";

                    if (currentOrder.OrderType == (int)OrderTypeEnum.BarTab)
                    {
                        customerLabel = string.Empty;
                    }

                    // The large and small variants differ only in whether big font is switched on
                    // before the name. Both end with big font off, a line feed and a separator.
                    if (POSUtils.CurrentSettings.Store.SystemWideSettings.ReceiptCustomerInfoSize == (int)DocumentPrintSizeEnum.Large)
                    {
                        customerSection = RawPrinterHelper.BigFontOn +
                            $"{customerLabel}{currentOrder.CustomerName}" +
                            RawPrinterHelper.BigFontOff + RawPrinterHelper.LINE_FEED + RawPrinterHelper.line;
                    }
                    else
                    {
                        customerSection = RawPrinterHelper.BigFontOff +
                            $"{customerLabel}{currentOrder.CustomerName}" +
                            RawPrinterHelper.BigFontOff + RawPrinterHelper.LINE_FEED + RawPrinterHelper.line;
                    }
                }

                // Print order number and date
                string date = currentOrder.OrderDate.ToString("g");
                // Ordinary order types (below F1_Lost_Sale, excluding BarLayaway) print a
                // ticket-number heading unless HideTicketNumber is set. In that case neither this
                // branch nor the else-if below runs, and no number heading appears.
                if (!POSUtils.CurrentPrinters.HideTicketNumber && currentOrder.OrderType < (int)OrderTypeEnum.F1_Lost_Sale && currentOrder.OrderType != (int)OrderTypeEnum.BarLayaway)
                {
                    // There are three ticket formats: the UseRepDominicanaNCF form with an
                    // invoice-type line and a prefix, the UseTicketNumberFormat form prefixed by
                    // the station code, and the plain padded number. When both settings are on,
                    // UseRepDominicanaNCF wins.
                    if (POSUtils.CurrentSettings.Store.SystemWideSettings.UseTicketNumberFormat || POSUtils.CurrentSettings.Store.SystemWideSettings.UseRepDominicanaNCF)
                    {
                        if (POSUtils.CurrentSettings.Store.SystemWideSettings.UseRepDominicanaNCF)
                        {
                            // The invoice-type text depends only on whether the prefix is still
                            // "B02", which means no customer number was found above.
                            var invoiceType = printerTicketPrefix.Equals("B02") ? "FACTURA DE CONSUMO" : "FACTURA DE CREDITO FISCAL";
                            receipt.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.BigFontOn + invoiceType + RawPrinterHelper.BigFontOff);
                            // The ticket number is left-padded with zeros to TicketNumberPadding
                            // digits. Example: ticket 42, padding 6 and prefix "B02" give
                            // "B02000042". A padding smaller than the number's length leaves it
                            // unpadded.
                            receipt.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.BigFontOn + (POSUtils.GetLanguageResource("TicketNumberHashtag") + ": " + (printerTicketPrefix + currentOrder.TicketNumber.ToString().PadLeft(POSUtils.CurrentSettings.Store.SystemWideSettings.TicketNumberPadding, '0'))) + RawPrinterHelper.BigFontOff);
                        }
                        else
                        {
                            // Here the current station's code comes before the padded number.
                            // Example: station code "S1", ticket 7 and padding 4 give "S10007".
                            receipt.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.BigFontOn + (POSUtils.GetLanguageResource("TicketNumberHashtag") + ": " + POSUtils.CurrentSettings.Station.StationCode + (currentOrder.TicketNumber.ToString().PadLeft(POSUtils.CurrentSettings.Store.SystemWideSettings.TicketNumberPadding, '0'))) + RawPrinterHelper.BigFontOff);
                        }
                    }
                    else
                    {
                        receipt.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.BigFontOn + (POSUtils.GetLanguageResource("TicketNumberHashtag") + ": " + (currentOrder.TicketNumber.ToString().PadLeft(POSUtils.CurrentSettings.Store.SystemWideSettings.TicketNumberPadding, '0'))) + RawPrinterHelper.BigFontOff);
                    }
                }
                else if (currentOrder.OrderType >= (int)OrderTypeEnum.F1_Lost_Sale || currentOrder.OrderType == (int)OrderTypeEnum.BarLayaway)
                {
                    // Lost-sale, layaway and later order types show an order-type description and
                    // the order number instead of a ticket number. The DirectOrder entry of
                    // OrderTypeList is the default description, and its CustomName is preferred
                    // over its Description when set.
                    string description = !string.IsNullOrEmpty(POSUtils.OrderTypeList.Where(o => o.OrderTypeNumber == (int)OrderTypeEnum.DirectOrder).FirstOrDefault().CustomName) ? POSUtils.OrderTypeList.Where(o => o.OrderTypeNumber == (int)OrderTypeEnum.DirectOrder).FirstOrDefault().CustomName : POSUtils.OrderTypeList.Where(o => o.OrderTypeNumber == (int)OrderTypeEnum.DirectOrder).FirstOrDefault().Description;
                    // A lost sale uses its own OrderTypeList entry, again preferring CustomName.
                    // Other types at or above F1_Lost_Sale keep the DirectOrder text unless they
                    // are layaways.
                    if (currentOrder.OrderType == (int)OrderTypeEnum.F1_Lost_Sale)
                    {
                        description = !string.IsNullOrEmpty(POSUtils.OrderTypeList.Where(o => o.OrderTypeNumber == (int)OrderTypeEnum.F1_Lost_Sale).FirstOrDefault().CustomName) ? POSUtils.OrderTypeList.Where(o => o.OrderTypeNumber == (int)OrderTypeEnum.F1_Lost_Sale).FirstOrDefault().CustomName : POSUtils.OrderTypeList.Where(o => o.OrderTypeNumber == (int)OrderTypeEnum.F1_Lost_Sale).FirstOrDefault().Description;
                    }
                    else if (currentOrder.OrderType == (int)OrderTypeEnum.F1_Layaway
                        || currentOrder.OrderType == (int)OrderTypeEnum.BarLayaway)
                    {
                        // Layaways use the localized "Layaway" word in upper case, and the printed
                        // date becomes IssuedDate instead of OrderDate.
                        description = POSUtils.GetLanguageResource("Layaway").ToUpper();
                        date = currentOrder.IssuedDate.ToString("g");
                    }
                    // These types are identified by OrderNumber, which is why the separate
                    // order-number line below is suppressed for them.
                    receipt.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.BigFontOn + (description + " #: " + currentOrder.OrderNumber.ToString()) + RawPrinterHelper.BigFontOff);
                }

                // date was formatted with the "g" pattern (short date and short time of the
                // current culture) and may have been replaced by the issued date for layaways.
                receipt.AppendLine(POSUtils.GetLanguageResource("Date") + ": " + date);

                // A table name is appended to the station line after five spaces rather than
                // printed on its own line. With no table name the station line ends at the station
                // id.
                string tableNameLabel = string.Empty;
                if (!string.IsNullOrEmpty(currentOrder.TableName))
                    tableNameLabel = "     " + POSUtils.GetLanguageResource("Table") + ": " + currentOrder.TableName;

                receipt.AppendLine(POSUtils.GetLanguageResource("Station") + ": " + currentOrder.StationId + tableNameLabel);
                receipt.AppendLine(POSUtils.GetLanguageResource("Employee") + ": " + currentOrder.EmployeeName);

                // The order-number line uses the same order-type test as the ticket heading, so
                // lost-sale and layaway receipts, which already show OrderNumber in their heading,
                // do not repeat it.
                if (!POSUtils.CurrentPrinters.HideOrderNumber && currentOrder.OrderType < (int)OrderTypeEnum.F1_Lost_Sale && currentOrder.OrderType != (int)OrderTypeEnum.BarLayaway)
                {
                    receipt.AppendLine(POSUtils.GetLanguageResource("OrderNumberHashtag") + ": " + currentOrder.OrderNumber.ToString());
                }

                receipt.AppendLine(RawPrinterHelper.line);

                // Print customer info
                if (!string.IsNullOrEmpty(customerSection))
                {
                    // The customer block already ends with its own separator line (or email plus
                    // separator), so no extra separator is added here.
                    receipt.AppendLine(customerSection);
                }

                // A non-empty waterMark marks a voided order. It replaces the item list, is
                // printed again after the payments, and suppresses the gratuity and
                // suggested-gratuity sections.
                string waterMark = string.Empty;
                if (currentOrder.OrderStatus == (int)POSOrder.OrderStatusCode.Void)
                {
                    // The void reason is looked up by the order's own number. The watermark stacks
                    // a centred big-font heading, the reason and ModifyDate, and ends with left
                    // alignment so later lines are not centred.
                    var voidReason = currentOrder.GetVoidReason(currentOrder.OrderNumber);
                    waterMark = RawPrinterHelper.BigFontOn
                        + RawPrinterHelper.AlignCenter
                        + POSUtils.GetLanguageResource("WaterMarkVoided")
                        + RawPrinterHelper.BigFontOff + RawPrinterHelper.LINE_FEED
                        + voidReason + RawPrinterHelper.LINE_FEED
                        + currentOrder.ModifyDate.ToString() + RawPrinterHelper.LINE_FEED
                        + RawPrinterHelper.AlignLeft;
                }

                // left (5) is the width of the quantity column. Item names start at this offset,
                // continuation lines and discounts indent by it, and weight and tax lines indent
                // by left + 3.
                int left = 5;
                // The heading pads the localized "Qty" to five characters. A label longer than
                // five is not cut, so the "Item" heading would shift right.
                receipt.AppendLine(POSUtils.GetLanguageResource("Qty").PadRight(left, ' ') + POSUtils.GetLanguageResource("Item"));

                if (!string.IsNullOrEmpty(waterMark))
                {
                    receipt.AppendLine(waterMark);
                }
                else
                {
                    // Print each order item
                    if (POSUtils.CurrentSettings.Store.SystemWideSettings.PrintIdenticalItemsGrouped)
                    {
                        // In grouped mode identical items arrive merged from GroupOrderDetails.
                        // This loop and the ungrouped loop below format lines the same way, except
                        // for how per-item tax labels are built.
                        foreach (var orderDetailGroup in GroupOrderDetails(currentOrder))
                        {
                            // ParentItemID is trimmed so a value of only spaces counts as empty.
                            // Linked child items are skipped unless PrintLinkItems is on;
                            // top-level items always print.
                            string parentItemId = !string.IsNullOrEmpty(orderDetailGroup.ParentItemID) ? orderDetailGroup.ParentItemID.Trim() : orderDetailGroup.ParentItemID;
                            if (POSUtils.CurrentSettings.Store.SystemWideSettings.PrintLinkItems || string.IsNullOrEmpty(parentItemId))
                            {
                                var itemPrice = orderDetailGroup.ItemPrice;
                                var calculatePriceFromOptions = true;
                                // When the item itself is priced zero but has options, its line
                                // shows the sum of its open options' prices. Clearing
                                // calculatePriceFromOptions then makes every option print without
                                // a price so the amount is not shown twice. Example: options 1.50
                                // and 2.00 give an item line of 3.50.
                                if (itemPrice == 0 && orderDetailGroup.HasOptions)
                                {
                                    itemPrice = orderDetailGroup.OptionList.Where(o => o.Status == (int)POSOrder.OrderStatusCode.Open).Sum(o => o.ItemPrice);
                                    calculatePriceFromOptions = false;
                                }

                                // Weighed items show two decimals. Other items use "G29" to drop
                                // trailing zeros, so 2.000 prints as "2". Any WeightDetails text
                                // blanks the quantity, and the details line printed below takes
                                // its place.
                                var quantity = orderDetailGroup.IsByWeight ? orderDetailGroup.Quantity.ToString("n2") : orderDetailGroup.Quantity.ToString("G29");
                                if (!string.IsNullOrEmpty(orderDetailGroup.WeightDetails))
                                {
                                    quantity = "";
                                }

                                // Names wrap at 24 characters, or 22 when the formatted price is
                                // 10 or more characters long, leaving room for a wider price.
                                // Example: "1,234.56" is 8 characters, so 24 applies.
                                var maxLen = itemPrice.ToString(RawPrinterHelper.DEC_FORMAT).Length < 10 ? 24 : 22;
                                var lines = POSUtils.SplitToLines(orderDetailGroup.ItemName, maxLen);

                                // The first row is quantity padded to five, then the first name
                                // fragment, then the price right-aligned to width. Example: width
                                // 40 and firstLine "2    Burger" (11 characters) pad "12.50" to
                                // 29.
                                var firstLine = quantity.PadRight(left, ' ') + lines.ElementAt(0);
                                // Continuation fragments after the first are joined with single
                                // spaces into one string and printed as one indented line.
                                var theRest = "";
                                if (lines.Count() > 1)
                                {
                                    string separator = "";
                                    for (int i = 1; i < lines.Count(); i++)
                                    {
                                        theRest += separator + lines.ElementAt(i);
                                        separator = " ";
                                    }
                                }

                                receipt.AppendLine($"{RawPrinterHelper.AlignLeft}{firstLine}{itemPrice.ToString(RawPrinterHelper.DEC_FORMAT).PadLeft(width - firstLine.Length)}");

                                if (!string.IsNullOrEmpty(theRest))
                                    receipt.AppendLine($"{"".PadRight(left, ' ')}{RawPrinterHelper.AlignLeft}{theRest}");

                                // Weighed items add a details line indented by eight spaces. A
                                // null WeightDetails prints an indented blank line.
                                if (orderDetailGroup.IsByWeight)
                                {
                                    receipt.AppendLine($"{"".PadRight(left + 3, ' ')}{RawPrinterHelper.AlignLeft}{orderDetailGroup.WeightDetails ?? ""}");
                                }

                                if (orderDetailGroup.HasOptions)
                                {
                                    foreach (POSOrderDetail option in orderDetailGroup.OptionList)
                                    {
                                        // Only open options at level zero or above print. Each is
                                        // indented by seven spaces with its name wrapped by the
                                        // same 24/22 rule as items, using the option's own price.
                                        if (option.Status == (int)POSOrder.OrderStatusCode.Open && option.Level >= 0)
                                        {
                                            var optionlineLeft = "".PadLeft(left + 2, ' ');

                                            var maxLenOp = option.ItemPrice.ToString(RawPrinterHelper.DEC_FORMAT).Length < 10 ? 24 : 22;
                                            var linesOp = POSUtils.SplitToLines(option.ItemName, maxLenOp);
                                            var firstLineOp = linesOp.ElementAt(0);
                                            var theRestOp = "";
                                            if (linesOp.Count() > 1)
                                            {
                                                for (int i = 1; i < linesOp.Count(); i++)
                                                {
                                                    theRestOp += linesOp.ElementAt(i);
                                                }
                                            }

                                            // Option lines come in two forms. A name-only line is
                                            // used for a zero-price option when
                                            // PrintOptionsWithZeroPrice is on, or when the
                                            // parent's price was computed from its options. A
                                            // name-and-price line is used for a positive price. A
                                            // zero-price option with the setting off prints
                                            // nothing.
                                            if ((option.ItemPrice == 0 && POSUtils.CurrentSettings.Store.SystemWideSettings.PrintOptionsWithZeroPrice) || (orderDetailGroup.ItemPrice == 0 && !calculatePriceFromOptions))
                                            {
                                                receipt.AppendLine($"{optionlineLeft}{firstLineOp}");
                                            }
                                            else if (option.ItemPrice > 0)
                                            {
                                                // The price column shrinks by the indent plus the
                                                // name length. It is clamped at zero because PadLeft
                                                // throws on a negative width, and when clamped the
                                                // price simply follows the name.
                                                var datalen = optionlineLeft.Length + firstLineOp.Length;

                                                var optionLength = width - datalen;
                                                if (optionLength < 0)
                                                {
                                                    optionLength = 0;
                                                }
                                                receipt.AppendLine($"{optionlineLeft}{firstLineOp}{(option.ItemPrice.ToString(RawPrinterHelper.DEC_FORMAT).PadLeft(optionLength))}");
                                            }

                                            if (!string.IsNullOrEmpty(theRestOp))
                                                receipt.AppendLine($"{optionlineLeft}{theRestOp}");
                                        }
                                    }
                                }

                                // A line-level discount name prints highlighted under the item,
                                // indented five spaces. The highlight codes wrap the indent as
                                // well as the name.
                                if (!string.IsNullOrEmpty(orderDetailGroup.DiscountName))
                                {
                                    receipt.AppendLine($"{RawPrinterHelper.HighlightOn}{"".PadRight(left, ' ')}{orderDetailGroup.DiscountName}{RawPrinterHelper.HighlightOff}");
                                }

                                // With per-item tax on, each of the four tax slots that has a
                                // positive amount on the line prints "name rate% .... amount". The
                                // amount includes the same tax on every option of the item,
                                // whatever each option's status.
                                if (POSUtils.CurrentSettings.Store.SystemWideSettings.PrintTaxPerItemOnReceipts)
                                {
                                    var taxTypePrinted = string.Empty;

                                    if (orderDetailGroup.Tax1Amount > 0)
                                    {
                                        // "G29" drops trailing zeros from the rate, so 13.00
                                        // prints as "13". Example: tax 1.30 on the item plus 0.20
                                        // on its options prints 1.50.
                                        taxTypePrinted = POSUtils.GetTaxName(1) + " " + orderDetailGroup.Tax1Rate.ToString("G29") + "% .... " + (orderDetailGroup.Tax1Amount + orderDetailGroup.OptionList.Sum(t => t.Tax1Amount)).ToString(RawPrinterHelper.DEC_FORMAT);
                                        receipt.AppendLine("".PadRight(left + 3, ' ') + RawPrinterHelper.AlignLeft + taxTypePrinted);
                                    }
                                    if (orderDetailGroup.Tax2Amount > 0)
                                    {
                                        taxTypePrinted = POSUtils.GetTaxName(2) + " " + orderDetailGroup.Tax2Rate.ToString("G29") + "% .... " + (orderDetailGroup.Tax2Amount + orderDetailGroup.OptionList.Sum(t => t.Tax2Amount)).ToString(RawPrinterHelper.DEC_FORMAT);
                                        receipt.AppendLine("".PadRight(left + 3, ' ') + RawPrinterHelper.AlignLeft + taxTypePrinted);
                                    }

                                    if (orderDetailGroup.Tax3Amount > 0)
                                    {
                                        taxTypePrinted = POSUtils.GetTaxName(3) + " " + orderDetailGroup.Tax3Rate.ToString("G29") + "% .... " + (orderDetailGroup.Tax3Amount + orderDetailGroup.OptionList.Sum(t => t.Tax3Amount)).ToString(RawPrinterHelper.DEC_FORMAT);
                                        receipt.AppendLine("".PadRight(left + 3, ' ') + RawPrinterHelper.AlignLeft + taxTypePrinted);
                                    }

                                    if (orderDetailGroup.Tax4Amount > 0)
                                    {
                                        taxTypePrinted = POSUtils.GetTaxName(4) + " " + orderDetailGroup.Tax4Rate.ToString("G29") + "% .... " + (orderDetailGroup.Tax4Amount + orderDetailGroup.OptionList.Sum(t => t.Tax4Amount)).ToString(RawPrinterHelper.DEC_FORMAT);
                                        receipt.AppendLine("".PadRight(left + 3, ' ') + RawPrinterHelper.AlignLeft + taxTypePrinted);
                                    }
                                }
                            }
                        }
                    }

                    else
                    {
                        // The ungrouped loop walks only open order details, one printed block per
                        // detail, in list order.
                        foreach (POSOrderDetail orderDetail in currentOrder.OrderDetailsList.Where(i => i.Status == (int)POSOrder.OrderStatusCode.Open))
                        {
                            string parentItemId = !string.IsNullOrEmpty(orderDetail.ParentItemID) ? orderDetail.ParentItemID.Trim() : orderDetail.ParentItemID;
                            if (POSUtils.CurrentSettings.Store.SystemWideSettings.PrintLinkItems || string.IsNullOrEmpty(parentItemId))
                            {
                                var itemPrice = orderDetail.ItemPrice;
                                var calculatePriceFromOptions = true;
                                // The same zero-price rule as in grouped mode: a zero-priced item
                                // with any options shows the sum of its open options' prices.
                                if (itemPrice == 0 && orderDetail.OptionList.Any())
                                {
                                    itemPrice = orderDetail.OptionList.Where(o => o.Status == (int)POSOrder.OrderStatusCode.Open).Sum(o => o.ItemPrice);
                                    calculatePriceFromOptions = false;
                                }

                                var quantity = orderDetail.IsByWeight ? orderDetail.Quantity.ToString("n2") : orderDetail.Quantity.ToString("G29");
                                if (!string.IsNullOrEmpty(orderDetail.WeightDetails))
                                {
                                    quantity = "";
                                }

                                // Wrap width follows the same 24/22 rule, driven by the length of
                                // the formatted item price.
                                var maxLen = itemPrice.ToString(RawPrinterHelper.DEC_FORMAT).Length < 10 ? 24 : 22;
                                var lines = POSUtils.SplitToLines(orderDetail.ItemName, maxLen);

                                var firstLine = quantity.PadRight(left, ' ') + lines.ElementAt(0);
                                var theRest = "";
                                if (lines.Count() > 1)
                                {
                                    string separator = "";
                                    for (int i = 1; i < lines.Count(); i++)
                                    {
                                        theRest += separator + lines.ElementAt(i);
                                        separator = " ";
                                    }
                                }

                                receipt.AppendLine($"{RawPrinterHelper.AlignLeft}{firstLine}{itemPrice.ToString(RawPrinterHelper.DEC_FORMAT).PadLeft(width - firstLine.Length)}");

                                if (!string.IsNullOrEmpty(theRest))
                                    receipt.AppendLine($"{"".PadRight(left, ' ')}{RawPrinterHelper.AlignLeft}{theRest}");

                                if (orderDetail.IsByWeight)
                                {
                                    receipt.AppendLine($"{"".PadRight(left + 3, ' ')}{RawPrinterHelper.AlignLeft}{orderDetail.WeightDetails ?? ""}");
                                }

                                if (orderDetail.OptionList.Any())
                                {
                                    foreach (POSOrderDetail option in orderDetail.OptionList)
                                    {
                                        if (option.Status == (int)POSOrder.OrderStatusCode.Open && option.Level >= 0)
                                        {
                                            var optionlineLeft = "".PadLeft(left + 2, ' ');

                                            var maxLenOp = option.ItemPrice.ToString(RawPrinterHelper.DEC_FORMAT).Length < 10 ? 24 : 22;
                                            var linesOp = POSUtils.SplitToLines(option.ItemName, maxLenOp);
                                            var firstLineOp = linesOp.ElementAt(0);
                                            var theRestOp = "";
                                            if (linesOp.Count() > 1)
                                            {
                                                for (int i = 1; i < linesOp.Count(); i++)
                                                {
                                                    theRestOp += linesOp.ElementAt(i);
                                                }
                                            }

                                            // The same option rule as in grouped mode. A
                                            // zero-price option prints name only when
                                            // PrintOptionsWithZeroPrice is on, or when the
                                            // parent's price came from its options. Otherwise a
                                            // positive option price is right-aligned.
                                            if ((option.ItemPrice == 0 && POSUtils.CurrentSettings.Store.SystemWideSettings.PrintOptionsWithZeroPrice) || (orderDetail.ItemPrice == 0 && !calculatePriceFromOptions))
                                            {
                                                receipt.AppendLine($"{optionlineLeft}{firstLineOp}");
                                            }
                                            else if (option.ItemPrice > 0)
                                            {
                                                var datalen = optionlineLeft.Length + firstLineOp.Length;

                                                var optionLength = width - datalen;
                                                if (optionLength < 0)
                                                {
                                                    optionLength = 0;
                                                }
                                                receipt.AppendLine($"{optionlineLeft}{firstLineOp}{(option.ItemPrice.ToString(RawPrinterHelper.DEC_FORMAT).PadLeft(optionLength))}");
                                            }

                                            if (!string.IsNullOrEmpty(theRestOp))
                                                receipt.AppendLine($"{optionlineLeft}{theRestOp}");
                                        }
                                    }
                                }

                                if (!string.IsNullOrEmpty(orderDetail.DiscountName))
                                {
                                    receipt.AppendLine($"{RawPrinterHelper.HighlightOn}{"".PadRight(left, ' ')}{orderDetail.DiscountName}{RawPrinterHelper.HighlightOff}");
                                }

                                if (POSUtils.CurrentSettings.Store.SystemWideSettings.PrintTaxPerItemOnReceipts)
                                {
                                    var taxTypePrinted = string.Empty;

                                    // Unlike grouped mode, the rate is left out when the tax name
                                    // already contains it. Example: a tax named "VAT 13%" with
                                    // rate 13 prints "VAT 13% .... 1.30", not "VAT 13% 13% ....
                                    // 1.30".
                                    if (orderDetail.Tax1Amount > 0)
                                    {
                                        string taxName = POSUtils.GetTaxName(1);
                                        taxTypePrinted = (taxName.Contains($"{orderDetail.Tax1Rate.ToString("G29")}%")) ? POSUtils.GetTaxName(1) + " .... " : POSUtils.GetTaxName(1) + " " + orderDetail.Tax1Rate.ToString("G29") + "% .... ";
                                        taxTypePrinted += (orderDetail.Tax1Amount + orderDetail.OptionList.Sum(t => t.Tax1Amount)).ToString(RawPrinterHelper.DEC_FORMAT);
                                        receipt.AppendLine("".PadRight(left + 3, ' ') + RawPrinterHelper.AlignLeft + taxTypePrinted);
                                    }

                                    if (orderDetail.Tax2Amount > 0)
                                    {
                                        string taxName = POSUtils.GetTaxName(2);
                                        taxTypePrinted = (taxName.Contains($"{orderDetail.Tax2Rate.ToString("G29")}%")) ? POSUtils.GetTaxName(2) + " .... " : POSUtils.GetTaxName(2) + " " + orderDetail.Tax2Rate.ToString("G29") + "% .... ";
                                        taxTypePrinted += (orderDetail.Tax2Amount + orderDetail.OptionList.Sum(t => t.Tax2Amount)).ToString(RawPrinterHelper.DEC_FORMAT);
                                        receipt.AppendLine("".PadRight(left + 3, ' ') + RawPrinterHelper.AlignLeft + taxTypePrinted);
                                    }

                                    if (orderDetail.Tax3Amount > 0)
                                    {
                                        string taxName = POSUtils.GetTaxName(3);
                                        taxTypePrinted = (taxName.Contains($"{orderDetail.Tax3Rate.ToString("G29")}%")) ? POSUtils.GetTaxName(3) + " .... " : POSUtils.GetTaxName(3) + " " + orderDetail.Tax3Rate.ToString("G29") + "% .... ";
                                        taxTypePrinted += (orderDetail.Tax3Amount + orderDetail.OptionList.Sum(t => t.Tax3Amount)).ToString(RawPrinterHelper.DEC_FORMAT);
                                        receipt.AppendLine("".PadRight(left + 3, ' ') + RawPrinterHelper.AlignLeft + taxTypePrinted);
                                    }

                                    if (orderDetail.Tax4Amount > 0)
                                    {
                                        string taxName = POSUtils.GetTaxName(4);
                                        taxTypePrinted = (taxName.Contains($"{orderDetail.Tax4Rate.ToString("G29")}%")) ? POSUtils.GetTaxName(4) + " .... " : POSUtils.GetTaxName(4) + " " + orderDetail.Tax4Rate.ToString("G29") + "% .... ";
                                        taxTypePrinted += (orderDetail.Tax4Amount + orderDetail.OptionList.Sum(t => t.Tax4Amount)).ToString(RawPrinterHelper.DEC_FORMAT);
                                        receipt.AppendLine("".PadRight(left + 3, ' ') + RawPrinterHelper.AlignLeft + taxTypePrinted);
                                    }
                                }
                            }
                        }
                    }
                }
                // The separator closes the item section, or the watermark for voided orders.
                // Totals follow, each as a "label:amount" row padded to width.
                receipt.AppendLine(RawPrinterHelper.line);

                if (!string.IsNullOrEmpty(currentOrder.DiscountDescription))
                {
                    // The pad width is clamped at zero so a description longer than the line does
                    // not make PadLeft throw. The amount then directly follows the colon.
                    int widDescription = width - currentOrder.DiscountDescription.Length - 1;
                    if (widDescription < 0) widDescription = 0;
                    // The order discount is shown negated. Example: DiscountAmount 5 prints as -5
                    // in DEC_FORMAT.
                    receipt.AppendLine($"{currentOrder.DiscountDescription}:{((currentOrder.DiscountAmount) * -1).ToString(RawPrinterHelper.DEC_FORMAT).PadLeft(widDescription)}");
                }

                // Gratuity is taken out of the printed subtotal and shown on its own line further
                // down, so the two together still add up to SubTotal.
                var subTotal = currentOrder.SubTotal - currentOrder.GratuityAmount;
                // The subtotal row pads against the localized "SubTotal" label length without a
                // zero clamp, unlike the discount, delivery, surcharge and gratuity rows.
                receipt.AppendLine($"{POSUtils.GetLanguageResource("SubTotal")}:{subTotal.ToString(RawPrinterHelper.DEC_FORMAT).PadLeft(width - POSUtils.GetLanguageResource("SubTotal").Length - 1)}");

                if (currentOrder.DeliveryCharge > 0)
                {
                    int widDescription = width - POSUtils.GetLanguageResource("DeliveryCharge").Length - 1;
                    if (widDescription < 0) widDescription = 0;
                    receipt.AppendLine($"{POSUtils.GetLanguageResource("DeliveryCharge")}:{currentOrder.DeliveryCharge.ToString(RawPrinterHelper.DEC_FORMAT).PadLeft(widDescription)}");
                }

                if (currentOrder.SurchargeAmount > 0)
                {
                    // The surcharge row uses the order's own SurchargeDescription as its label,
                    // clamped like the other description-based rows.
                    int widDescription = width - currentOrder.SurchargeDescription.Length - 1;
                    if (widDescription < 0) widDescription = 0;
                    receipt.AppendLine($"{currentOrder.SurchargeDescription}:{(currentOrder.SurchargeAmount).ToString(RawPrinterHelper.DEC_FORMAT).PadLeft(widDescription)}");
                }

                if (currentOrder.GratuityAmount > 0)
                {
                    int widDescription = width - currentOrder.GratuityDescription.Length - 1;
                    if (widDescription < 0) widDescription = 0;
                    receipt.AppendLine($"{currentOrder.GratuityDescription}:{(currentOrder.GratuityAmount).ToString(RawPrinterHelper.DEC_FORMAT).PadLeft(widDescription)}");
                }

                // Each base-amount suffix stays empty unless PrintTaxBaseAmount is on and that
                // tax's base is positive. Then it becomes " (base)" and is appended to the tax
                // name on the matching tax row.
                string baseAmountTax1Str = string.Empty;
                string baseAmountTax2Str = string.Empty;
                string baseAmountTax3Str = string.Empty;
                string baseAmountTax4Str = string.Empty;

                if (POSUtils.CurrentSettings.Store.SystemWideSettings.PrintTaxBaseAmount)
                {
                    if (currentOrder.BaseAmountTax1 > 0)
                    {
                        baseAmountTax1Str = " (" + currentOrder.BaseAmountTax1.ToString(RawPrinterHelper.DEC_FORMAT) + ")";
                    }

                    if (currentOrder.BaseAmountTax2 > 0)
                    {
                        baseAmountTax2Str = " (" + currentOrder.BaseAmountTax2.ToString(RawPrinterHelper.DEC_FORMAT) + ")";
                    }

                    if (currentOrder.BaseAmountTax3 > 0)
                    {
                        baseAmountTax3Str = " (" + currentOrder.BaseAmountTax3.ToString(RawPrinterHelper.DEC_FORMAT) + ")";
                    }

                    if (currentOrder.BaseAmountTax4 > 0)
                    {
                        baseAmountTax4Str = " (" + currentOrder.BaseAmountTax4.ToString(RawPrinterHelper.DEC_FORMAT) + ")";
                    }
                }

                // Each tax row prints only when its amount is positive. The label, including any
                // base suffix, sets the pad width. Example: width 40 with "Tax (100.00)" (12
                // characters) pads the amount to 27.
                if (currentOrder.Tax1Amount > 0)
                {
                    var taxDesc = POSUtils.GetTaxName(1) + baseAmountTax1Str;
                    receipt.AppendLine($"{taxDesc}:{(currentOrder.Tax1Amount).ToString(RawPrinterHelper.DEC_FORMAT).PadLeft(width - taxDesc.Length - 1)}");
                }
                if (currentOrder.Tax2Amount > 0)
                {
                    var taxDesc = POSUtils.GetTaxName(2) + baseAmountTax2Str;
                    receipt.AppendLine($"{taxDesc}:{(currentOrder.Tax2Amount).ToString(RawPrinterHelper.DEC_FORMAT).PadLeft(width - taxDesc.Length - 1)}");
                }
                if (currentOrder.Tax3Amount > 0)
                {
                    var taxDesc = POSUtils.GetTaxName(3) + baseAmountTax3Str;
                    receipt.AppendLine($"{taxDesc}:{(currentOrder.Tax3Amount).ToString(RawPrinterHelper.DEC_FORMAT).PadLeft(width - taxDesc.Length - 1)}");
                }
                if (currentOrder.Tax4Amount > 0)
                {
                    var taxDesc = POSUtils.GetTaxName(4) + baseAmountTax4Str;
                    receipt.AppendLine($"{taxDesc}:{(currentOrder.Tax4Amount).ToString(RawPrinterHelper.DEC_FORMAT).PadLeft(width - taxDesc.Length - 1)}");
                }

                // Rounding is the sum of RoundAmount over all payments and prints only when
                // non-zero. It is also added into the printed total.
                decimal roundAmount = currentOrder.PaymentList.Sum(p => p.RoundAmount);
                if (roundAmount != 0)
                {
                    receipt.AppendLine($"{POSUtils.GetLanguageResource("Rounding")}:{roundAmount.ToString(RawPrinterHelper.DEC_FORMAT).PadLeft(width - POSUtils.GetLanguageResource("Rounding").Length - 1)}");
                }

                // Example: AmountDue 10.02 with payment rounding -0.02 prints a total of 10.00.
                decimal totalAmount = currentOrder.AmountDue + roundAmount;
                receipt.AppendLine($"{POSUtils.GetLanguageResource("Total")}:{totalAmount.ToString(RawPrinterHelper.DEC_FORMAT).PadLeft(width - POSUtils.GetLanguageResource("Total").Length - 1)}");

                // The foreign-currency line needs a positive total plus a non-blank currency name
                // and rate. The converted text is the second item returned by
                // CalculateForeignCurrencyAmount and is right-aligned to the full width.
                if (totalAmount > 0
                    && !string.IsNullOrWhiteSpace(POSUtils.CurrentSettings.Store.SystemWideSettings.ForeignCurrencyName)
                    && !string.IsNullOrWhiteSpace(POSUtils.CurrentSettings.Store.SystemWideSettings.ForeignCurrencyRate)
                )
                {
                    string forCurrAmountStr = POSUtils.CalculateForeignCurrencyAmount(totalAmount).Item2;

                    if (!string.IsNullOrWhiteSpace(forCurrAmountStr))
                    {
                        receipt.AppendLine($"{forCurrAmountStr.PadLeft(width)}").AppendLine();
                    }
                }
                else
                {
                    // Without a foreign-currency line a blank line still separates the total from
                    // the payments.
                    receipt.AppendLine();
                }

                // change and balance are kept as strings because later sections test them. An
                // empty balance is what allows the settled stamp further down.
                string change = string.Empty;
                string balance = string.Empty;
                string sffLine = string.Empty;
                string controlNum = string.Empty;

                if (currentOrder.PaymentList.Any())
                {
                    // Payments print oldest first. controlNum ends up holding the last non-blank
                    // ControlNum in that order, and it is shown under the settled stamp.
                    foreach (POSPayment payment in currentOrder.PaymentList.OrderBy(p => p.PaymentDate))
                    {
                        if (!string.IsNullOrWhiteSpace(payment.ControlNum))
                        {
                            controlNum = payment.ControlNum;
                        }

                        var paymentDate = string.Empty;
                        // Each payment's date is printed under its row only when the order has
                        // more than one payment.
                        if (currentOrder.PaymentList.Count() > 1)
                        {
                            paymentDate = payment.PaymentDate.ToString("g");
                        }

                        // The payment's method is looked up in PaymentMethods by number. Its
                        // Description labels the row and its PreventOvertendering flag decides
                        // whether change may print.
                        var paymentMethod = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == payment.PaymentMethod).FirstOrDefault();
                        string typeOrder = paymentMethod.Description;
                        if (currentOrder.PaymentList.Count >= 1)
                        {
                            // Rows show AmountPaidNoSurcharge, so payment surcharges are listed
                            // separately below rather than inside each payment.
                            receipt.AppendLine($"{typeOrder}:{payment.AmountPaidNoSurcharge.ToString(RawPrinterHelper.DEC_FORMAT).PadLeft(width - typeOrder.Length - 1)}");
                            if (!string.IsNullOrEmpty(paymentDate))
                            {
                                receipt.AppendLine(paymentDate);
                            }

                            if (!string.IsNullOrEmpty(payment.PaymentReference))
                            {
                                receipt.AppendLine($"{POSUtils.GetLanguageResource("RefNumberHashtag")}: {payment.PaymentReference}");
                            }

                            // Change prints for a payment only when its method allows
                            // overtendering, its tendered amount is at least what it paid, and the
                            // paid amounts of all payments equal AmountDue plus this payment's
                            // rounding. Example: due 20, paid 20, tendered 50 prints change 30.
                            if (!paymentMethod.PreventOvertendering && (payment.AmountTendered - payment.AmountPaid) >= 0)
                            {
                                if ((currentOrder.PaymentList.Sum(onePayment => onePayment.AmountPaid) == (currentOrder.AmountDue + payment.RoundAmount)))
                                {
                                    change = $"{POSUtils.GetLanguageResource("Change")}:{(payment.AmountTendered - payment.AmountPaid).ToString(RawPrinterHelper.DEC_FORMAT).PadLeft(width - POSUtils.GetLanguageResource("Change").Length - 1)}";
                                    receipt.AppendLine(change);
                                }
                            }
                        }
                    }

                    decimal paymentSurchargeAmount = 0;

                    // A single payment with a surcharge shows that surcharge under its own
                    // description. With several payments their surcharges are summed under the
                    // localized "PaymentTypeSurcharges" label.
                    if (currentOrder.PaymentList.Count == 1)
                    {
                        var firstPayment = currentOrder.PaymentList.Where(p => p.PaymentSurchargeAmount > 0).FirstOrDefault();
                        if (firstPayment != null)
                        {
                            paymentSurchargeAmount = firstPayment.PaymentSurchargeAmount;
                            receipt.AppendLine($"{firstPayment.SurchargeDescription}:{(paymentSurchargeAmount).ToString(RawPrinterHelper.DEC_FORMAT).PadLeft(width - firstPayment.SurchargeDescription.Length - 1)}");
                        }
                    }
                    else if (currentOrder.PaymentList.Count > 1)
                    {
                        var totalSurchargeAmount = currentOrder.PaymentList.Sum(p => p.PaymentSurchargeAmount);
                        if (totalSurchargeAmount > 0)
                        {
                            string surchargeDesc = POSUtils.GetLanguageResource("PaymentTypeSurcharges");
                            receipt.AppendLine($"{surchargeDesc}:{(totalSurchargeAmount).ToString(RawPrinterHelper.DEC_FORMAT).PadLeft(width - surchargeDesc.Length - 1)}");
                        }
                    }

                    // Balance is AmountDue minus the surcharge-free amounts of closed payments
                    // only. A negative RoundedAmount on the order lowers it further. Example: due
                    // 50 with 30 closed gives a balance of 20.
                    decimal balanceAmount = currentOrder.AmountDue - currentOrder.PaymentList.Where(p => p.Status == (int)POSOrder.OrderStatusCode.Closed).Sum(onePayment => onePayment.AmountPaidNoSurcharge);

                    if (currentOrder.RoundedAmount < 0)
                    {
                        balanceAmount += currentOrder.RoundedAmount;
                    }

                    // Only a positive balance is printed and stored. A zero or negative result
                    // leaves balance empty, which lets the settled stamp print.
                    if (balanceAmount > 0)
                    {
                        balance = $"{POSUtils.GetLanguageResource("Balance")}:{(balanceAmount).ToString(RawPrinterHelper.DEC_FORMAT).PadLeft(width - POSUtils.GetLanguageResource("Balance").Length - 1)}";
                        receipt.AppendLine().AppendLine(balance);
                    }
                }

                // Print waterMark
                if (!string.IsNullOrEmpty(waterMark))
                {
                    // Voided orders repeat the watermark here, after the payments, as well as in
                    // place of the items.
                    receipt.AppendLine(waterMark);
                }
                // Print Sugested
                if (POSUtils.CurrentSettings.Store.SystemWideSettings.PrintGratuityLine && string.IsNullOrEmpty(waterMark))
                {
                    // The blank gratuity and total lines are only for non-voided receipts with
                    // PrintGratuityLine on.
                    var gratuity = POSUtils.GetLanguageResource("Gratuity") + ":";
                    receipt.AppendLine().AppendLine($"{gratuity} ______________").AppendLine();
                    receipt.AppendLine($"{POSUtils.GetLanguageResource("Total")}: ______________");
                }

                if (!string.IsNullOrWhiteSpace(POSUtils.CurrentSettings.Store.SystemWideSettings.SuggestedGratuities) && string.IsNullOrEmpty(waterMark))
                {
                    // Suggested gratuities come from GenerateSuggestedGratuity with the configured
                    // list, the order amount, the amount due and the gratuity already applied, and
                    // likewise print only when the order is not voided.
                    receipt.AppendLine().AppendLine(GenerateSuggestedGratuity(isThermalAutocutPrinter: false, POSUtils.CurrentSettings.Store.SystemWideSettings.SuggestedGratuities, currentOrder.Amount, currentOrder.AmountDue, currentOrder.GratuityAmount));
                }

                // Notes print centred in big font between separators unless
                // DoNotPrintNotesOnCustomerReceipt is set. The closing separator restores left
                // alignment first.
                if (!string.IsNullOrEmpty(currentOrder.Notes) && !POSUtils.CurrentSettings.Store.SystemWideSettings.DoNotPrintNotesOnCustomerReceipt)
                {
                    receipt.AppendLine(RawPrinterHelper.line);
                    receipt.AppendLine(RawPrinterHelper.AlignCenter + RawPrinterHelper.BigFontOn + currentOrder.Notes + RawPrinterHelper.BigFontOff);
                    receipt.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);
                }

                // Expected cash and its change print in big font. The block adds its own top
                // separator only when Notes is empty.
                if (currentOrder.ExpectedCash > 0)
                {
                    if (string.IsNullOrEmpty(currentOrder.Notes))
                    {
                        receipt.AppendLine(RawPrinterHelper.line);
                    }
                    receipt.AppendLine($"{RawPrinterHelper.AlignLeft}{RawPrinterHelper.BigFontOn}{POSUtils.GetLanguageResource("ExpectedCash")}: {currentOrder.ExpectedCash.ToString(RawPrinterHelper.DEC_FORMAT)}");
                    // The change here is ExpectedCash minus AmountDue, independent of the
                    // payments. Example: expecting 50 on 37.25 prints 12.75.
                    receipt.AppendLine($"{POSUtils.GetLanguageResource("Change")}: {(currentOrder.ExpectedCash - currentOrder.AmountDue).ToString(RawPrinterHelper.DEC_FORMAT)}{RawPrinterHelper.BigFontOff}");
                    receipt.AppendLine($"{RawPrinterHelper.AlignLeft}{RawPrinterHelper.line}");
                }

                // The settled stamp needs at least one payment and no printed balance. It shows
                // the latest payment date, and a control number from the payments goes under it in
                // big font.
                if (string.IsNullOrEmpty(balance) && currentOrder.PaymentList.Any())
                {
                    receipt.AppendLine().AppendLine($"{RawPrinterHelper.AlignCenter}** {POSUtils.GetLanguageResource("SETTLED")}: {(currentOrder.PaymentList.Max(p => p.PaymentDate))} **");
                    if (!string.IsNullOrWhiteSpace(controlNum))
                    {
                        receipt.AppendLine().AppendLine($"{RawPrinterHelper.BigFontOn}{controlNum}{RawPrinterHelper.BigFontOff}");
                    }
                }

                // ItemCount is printed as stored on the order and is not recounted from the lines
                // printed above.
                if (POSUtils.CurrentSettings.Store.SystemWideSettings.PrintNumberOfItemsSold)
                {
                    receipt.AppendLine().AppendLine($"{RawPrinterHelper.AlignCenter}# {POSUtils.GetLanguageResource("ItemsSold")}: {currentOrder.ItemCount}");
                }

                // Each footer note is centred and preceded by a blank line, and only printed when
                // non-empty.
                if (!string.IsNullOrEmpty(POSUtils.CurrentSettings.Store.SystemWideSettings.ReceiptFooterNote1))
                {
                    receipt.AppendLine().AppendLine($"{RawPrinterHelper.AlignCenter}{POSUtils.CurrentSettings.Store.SystemWideSettings.ReceiptFooterNote1}");
                }

                if (!string.IsNullOrEmpty(POSUtils.CurrentSettings.Store.SystemWideSettings.ReceiptFooterNote2))
                {
                    receipt.AppendLine().AppendLine($"{RawPrinterHelper.AlignCenter}{POSUtils.CurrentSettings.Store.SystemWideSettings.ReceiptFooterNote2}");
                }

                // The electronic-document block needs EnableFacturaElectronicaIntegration above
                // zero and a non-blank SffClave and SffConsecutivo.
                if (POSUtils.CurrentSettings.Store.SystemWideSettings.EnableFacturaElectronicaIntegration > 0
                    && !string.IsNullOrWhiteSpace(currentOrder.SffClave)
                    && !string.IsNullOrWhiteSpace(currentOrder.SffConsecutivo))
                {
                    string prefDoc = "Factura Electrónica:";
                    // Two characters starting at index 29 of SffClave are taken, so the clave must
                    // be at least 31 characters long or Substring throws.
                    string textoCustom = currentOrder.SffClave.Substring(29, 2);
                    // The label switches to "Tiquete Electrónico:" when the customer number is
                    // blank or shorter than nine characters, or when those two characters are
                    // "04". Otherwise "Factura Electrónica:" stays.
                    if (string.IsNullOrWhiteSpace(currentOrder.CustomerNumber) || currentOrder.CustomerNumber.Length < 9 || textoCustom == "04")
                    {
                        prefDoc = "Tiquete Electrónico:";
                    }

                    // The label, clave and consecutivo are split with "\n\r" inside the formatted
                    // text and wrapped in line feeds.
                    sffLine = RawPrinterHelper.AlignLeft +
                        RawPrinterHelper.LINE_FEED +
                        string.Format("{0}\n\rClave: {1}\n\rConsecutivo: {2}", prefDoc, currentOrder.SffClave, currentOrder.SffConsecutivo) +
                        RawPrinterHelper.LINE_FEED;

                    receipt.AppendLine(sffLine);
                }

                // A reprint is stamped with the current local time at print time, not the order's
                // own dates.
                if (isReprint)
                    receipt.AppendLine().AppendLine($"{RawPrinterHelper.AlignCenter}*** {POSUtils.GetLanguageResource("Reprint")} {DateTime.Now} ***");

                // Print Footer & Logo
                string partialCutCommand = string.IsNullOrEmpty(POSUtils.CurrentPrinters.ReceiptFooterLogoPath) ?
                    RawPrinterHelper.PartialCut(
                    POSUtils.CurrentPrinters.ReceiptPrinterType,
                    POSUtils.CurrentPrinters.ReceiptPartialCutCommand)
                    : string.Empty;
                // The left-margin command goes in front of the whole text, so it applies to every
                // line of this job.
                string lineMarginCommand = RawPrinterHelper.LeftMargin(POSUtils.CurrentPrinters.ReceiptLeftMargin);
                string printerName = !isJournal ? POSUtils.CurrentPrinters.ReceiptPrinterName : POSUtils.CurrentPrinters.JournalPrinterName;
                // The line-feed count and printer type follow isJournal, like the printer name.
                // They are used for the trailing feeds and, when there is a footer logo, the final
                // cut.
                int lineFeedCount = !isJournal ? POSUtils.CurrentPrinters.ReceiptPrinterLineFeed : POSUtils.CurrentPrinters.JournalPrinterLineFeed;
                int printerType = !isJournal ? POSUtils.CurrentPrinters.ReceiptPrinterType : POSUtils.CurrentPrinters.JournalPrinterType;
                // The whole buffer goes out as one job after ConvertLatinChars processes margin,
                // text, feeds and cut together. When a footer logo follows, this job gets no feeds
                // and no cut, so the logo prints on the same piece of paper.
                RawPrinterHelper.SendStringToPrinter(printerName
                    , RawPrinterHelper.ConvertLatinChars(
                        lineMarginCommand
                        + receipt
                        + RawPrinterHelper.LineFeed(!string.IsNullOrEmpty(partialCutCommand) ? lineFeedCount : 0)
                        + partialCutCommand
                        )
                    );

                // With a footer logo the logo is printed after the text. A second job then sends
                // the configured line feeds and the partial cut, always using the receipt
                // printer's cut command.
                if (!string.IsNullOrEmpty(POSUtils.CurrentPrinters.ReceiptFooterLogoPath))
                {
                    RawPrinterHelper.PrintLogo(printerName, POSUtils.CurrentPrinters.ReceiptFooterLogoPath);
                    RawPrinterHelper.SendStringToPrinter(printerName, RawPrinterHelper.LineFeed(lineFeedCount) + RawPrinterHelper.PartialCut(printerType, POSUtils.CurrentPrinters.ReceiptPartialCutCommand));
                }
            }
        }
    }
}
