/*
 * Builds the kitchen ticket for one printer from an order and, when set up, forwards the same
 * items to a kitchen display station. PrintTicketAsync first writes a header (printer name, ticket
 * number, date, station, table, notes, employee, order number, customer) into a raw printer
 * string. It writes the same values, without printer codes, into a KitchenOrder used by the
 * Javapos PDF path. It then picks the order details routed to this printer that are new, reprinted
 * or voided, and sets their printed flags on the passed order unless this is a reprint. Once
 * footer notes, a kitchen coordination block and a reprint stamp are added, it prints the
 * requested copies and maps the picked items into a Kds.KitchenOrder for SendOrderAsync.
 */
using POSBusiness.Helpers;
using POSBusiness.Operation;
using POS.Shared.Kds;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace POS.Shared.Helpers
{
    public partial class PrintHelper
    {
        /// <summary>
        /// isReprint re-includes items already flagged as printed, leaves their flags untouched and
        /// adds a reprint stamp. copies repeats only the physical print, not the display-station
        /// send, so copies = 0 still allows the send.
        /// </summary>
        public async Task PrintTicketAsync(ZenrilinPrinter printer, POSOrder currentOrder, bool isReprint = false, int copies = 1)
        {
            // Stops only when there is neither a usable printer name nor a display station. A
            // printer with an empty name but a KdsStation such as "GRILL" still runs, builds the
            // ticket and skips just the physical print further down.
            if ((string.IsNullOrEmpty(printer.Name) || printer.Name == "NONE") && printer.KdsStation == "NONE")
                return;

            // kitchenOrder mirrors the ticket text without escape codes for the PDF receipt, and
            // its ItemList later feeds the display-station order. kdsItems gathers one entry per
            // item picked in the loop below.
            var kitchenOrder = new KitchenOrder();
            var kdsItems = new List<KitchenItemDTO>();

            // Both RawPrinterHelper calls run before any of its formatting values are read below,
            // so the codes used here follow this printer's name and type.
            RawPrinterHelper.SetPrinterType(printer.Name);
            RawPrinterHelper.SetDefaults(printer.Type);

            var sb = new StringBuilder();
            // The alias, when set, replaces the device name only as the printed title; the device
            // name is still what receives the raw data.
            var name = string.IsNullOrEmpty(printer.Alias) ? printer.Name : printer.Alias;
            kitchenOrder.PrinterName = name;
            sb.AppendLine(string.Concat(new string[]
            {
                RawPrinterHelper.BigFontOn, RawPrinterHelper.AlignCenter,
                (printer.TopMargin > 0) ? RawPrinterHelper.LineFeed(printer.TopMargin): string.Empty,
                name,
                RawPrinterHelper.BigFontOff
            }));
            sb.AppendLine(string.Concat(RawPrinterHelper.AlignLeft, RawPrinterHelper.line));
            // The printed ticket number is zero-padded to the store setting, so 42 with a padding
            // of 4 prints "0042". kitchenOrder keeps the unpadded "42".
            sb.AppendLine($"{RawPrinterHelper.BigFontOn}{RawPrinterHelper.ItemsFontSize}{POSUtils.GetLanguageResource("TicketNumberHashtag")}: {currentOrder.TicketNumber.ToString().PadLeft(POSUtils.CurrentSettings.Store.SystemWideSettings.TicketNumberPadding, '0')}{RawPrinterHelper.BigFontOff}");
            kitchenOrder.TicketNumber = $"{POSUtils.GetLanguageResource("TicketNumberHashtag")}: {currentOrder.TicketNumber}";
            var dateString = string.Concat(POSUtils.GetLanguageResource("Date"), ": ", currentOrder.OrderDate.ToString());
            sb.AppendLine(dateString);
            kitchenOrder.Date = dateString;
            var stationReceiptString = $"{POSUtils.GetLanguageResource("Station")}: {currentOrder.StationId}";
            sb.AppendLine(stationReceiptString);
            kitchenOrder.StationNumber = stationReceiptString;
            // A table line appears only for orders with a table name. The guest count needs guest
            // counting on, more than zero guests and the kitchen guest-count setting all true.
            if (!string.IsNullOrEmpty(currentOrder.TableName))
            {
                string guests = string.Empty;
                if (POSUtils.CurrentSettings.Store.SystemWideSettings.UseGuestCountForDineInOrders && currentOrder.TotalGuests > 0 && POSUtils.CurrentSettings.Store.SystemWideSettings.PrintTotalGuestCountOnKitchen)
                    guests = $"{currentOrder.TotalGuests} {POSUtils.GetLanguageResource("Guests")}";

                string tableNumber = string.Concat(RawPrinterHelper.ItemsFontSize, POSUtils.GetLanguageResource("Table"), ": ", currentOrder.TableName);
                // With table "T5" and 3 guests the line reads "<Table>: T5, 3 <Guests>" using the
                // resource texts. Without guests, the comma is left out as well.
                sb.AppendLine($"{ tableNumber }{ (!string.IsNullOrEmpty(guests) ? ", " : string.Empty) }{ guests }{ RawPrinterHelper.BigFontOff }");
                // The same text goes to kitchenOrder with the items font code removed, since the
                // PDF receipt does not use raw printer codes.
                kitchenOrder.Table = $"{ tableNumber.Replace(RawPrinterHelper.ItemsFontSize, "") }{ (!string.IsNullOrEmpty(guests) ? ", " : string.Empty) }{ guests }";
            }
            // Header notes depend on the station setting. The footer block further down prints the
            // notes whenever they are not empty and overwrites kitchenOrder.Notes without the
            // trailing newline.
            if (POSUtils.CurrentSettings.Station.ShowSpecialInstructions && !string.IsNullOrEmpty(currentOrder.Notes))
            {
                sb.AppendLine($"{RawPrinterHelper.ItemsFontSize}{currentOrder.Notes}{RawPrinterHelper.BigFontOff}");
                kitchenOrder.Notes = currentOrder.Notes + Environment.NewLine;
            }
            var employee = string.Concat(POSUtils.GetLanguageResource("Employee"), ": ", currentOrder.EmployeeName);
            sb.AppendLine(employee);
            kitchenOrder.EmployeeName = employee;
            // The order number shows only when the printers setting does not hide it and the order
            // type sorts below DirectOrder.
            if (!POSUtils.CurrentPrinters.HideOrderNumber && currentOrder.OrderType < OrderType.DirectOrder)
            {
                var orderNumber = $"{POSUtils.GetLanguageResource("OrderNumberHashtag")}: {currentOrder.OrderNumber}";
                sb.AppendLine(orderNumber);
                kitchenOrder.OrderNumber = orderNumber;
            }
            sb.AppendLine(RawPrinterHelper.line);

            var customerInfo = string.Empty;
            string customerLabel = string.Empty;
            // With a customer id, the block shows name and phone, then customer number and address
            // only when each is present, ending with a separator line. The size setting decides
            // whether it starts in big font.
            if (!string.IsNullOrEmpty(currentOrder.CustomerId))
            {
                if (POSUtils.CurrentSettings.Store.SystemWideSettings.ReceiptCustomerInfoSize == (int)DocumentPrintSizeEnum.Large)
                    customerInfo = RawPrinterHelper.BigFontOn + currentOrder.CustomerName + " - " + currentOrder.CustomerPhoneNumber
                                          + RawPrinterHelper.LINE_FEED + (string.IsNullOrEmpty(currentOrder.CustomerNumber) ? string.Empty : currentOrder.CustomerNumber + RawPrinterHelper.LINE_FEED)
                                          + (string.IsNullOrEmpty(currentOrder.CustomerAddress) ? string.Empty : currentOrder.CustomerAddress + RawPrinterHelper.LINE_FEED)
                                          + RawPrinterHelper.BigFontOff + RawPrinterHelper.line;
                else
                    customerInfo = RawPrinterHelper.BigFontOff + currentOrder.CustomerName + " - " + currentOrder.CustomerPhoneNumber
                                          + RawPrinterHelper.LINE_FEED + (string.IsNullOrEmpty(currentOrder.CustomerNumber) ? string.Empty : currentOrder.CustomerNumber + RawPrinterHelper.LINE_FEED)
                                          + (string.IsNullOrEmpty(currentOrder.CustomerAddress) ? string.Empty : currentOrder.CustomerAddress + RawPrinterHelper.LINE_FEED)
                                          + RawPrinterHelper.line;

                // customerLabel is the code-free copy for kitchenOrder. Unlike the printed block,
                // it adds the line break before CustomerNumber even when that number is empty.
                customerLabel = currentOrder.CustomerName + " - " + currentOrder.CustomerPhoneNumber
                                          + RawPrinterHelper.LINE_FEED + currentOrder.CustomerNumber
                                          + (string.IsNullOrEmpty(currentOrder.CustomerAddress) ? string.Empty : RawPrinterHelper.LINE_FEED + currentOrder.CustomerAddress);
            }
            else if (string.IsNullOrEmpty(currentOrder.CustomerId) && !string.IsNullOrEmpty(currentOrder.CustomerName))
            {
                string customerString = POSUtils.GetLanguageResource("Customer") + ": ";
                // Bar tab orders drop the prefix, so only the bare name is printed.
                if (currentOrder.OrderType == (int)OrderTypeEnum.BarTab)
                    customerString = string.Empty;

                if (POSUtils.CurrentSettings.Store.SystemWideSettings.ReceiptCustomerInfoSize == (int)DocumentPrintSizeEnum.Large)
                    customerInfo = RawPrinterHelper.BigFontOn + customerString + currentOrder.CustomerName + RawPrinterHelper.BigFontOff + RawPrinterHelper.LINE_FEED + RawPrinterHelper.line;
                else
                    customerInfo = RawPrinterHelper.BigFontOff + customerString + currentOrder.CustomerName + RawPrinterHelper.BigFontOff + RawPrinterHelper.LINE_FEED + RawPrinterHelper.line;

                customerLabel = customerString + currentOrder.CustomerName;
            }
            // Nothing is printed or stored for the customer when neither branch produced text,
            // that is, no id and no name.
            if (!string.IsNullOrEmpty(customerInfo))
            {
                sb.AppendLine(customerInfo);
                kitchenOrder.CustomerInfo = customerLabel;
            }

            // item counts the details picked for this printer and decides below whether anything
            // is printed at all.
            int item = 0, kitchenLimit = 1;
            var printOptionRed = ""; var printOptionBlack = "";
            // When red options are off both codes stay empty, so option lines print unchanged.
            if (POSUtils.CurrentPrinters.PrintOptionsInRed)
            {
                printOptionRed = RawPrinterHelper.SelectRedColor;
                printOptionBlack = RawPrinterHelper.SelectBlackColor;
            }
            foreach (POSOrderDetail orderDetail in currentOrder.OrderDetailsList)
            {
                KitchenItemDTO kdsItem = new KitchenItemDTO();
                // A detail is picked when its status is Normal and it is routed here as first or
                // second target, and that route is unprinted or this is a reprint. Example:
                // PrintTo = 3 with IsPrinted = true on a normal run is skipped unless PrintTo2 = 3
                // and IsPrinted2 is false.
                bool isNewOrDeletedPrintableItem = orderDetail.Status == OrderDetailStatus.Normal
                                       && ((orderDetail.PrintTo == printer.PrinterNumber && (!orderDetail.IsPrinted || isReprint))
                                           || (orderDetail.PrintTo2 == printer.PrinterNumber && (!orderDetail.IsPrinted2 || isReprint)));
                // Voided details routed here through PrintTo are forced in whatever their status
                // or flags. This is how voided items reach the ticket and the display station; a
                // void routed only through PrintTo2 is not forced.
                if (currentOrder.VoidedItems.Contains(orderDetail.OrderDetailId) &&
                    orderDetail.PrintTo == printer.PrinterNumber)
                {
                    isNewOrDeletedPrintableItem = true;
                }

                if (isNewOrDeletedPrintableItem)
                {
                    //Print separator line between items when enabled for the auxiliary printer
                    if (item > 0 && POSUtils.CurrentSettings.Store.SystemWideSettings.PrintSeparatorLineInAuxiliaryPrinter)
                        sb.AppendLine($"{RawPrinterHelper.AlignLeft}{RawPrinterHelper.BigFontOff}{RawPrinterHelper.line}");

                    //Printing quantity for the item
                    string quantityString = (orderDetail.Quantity - Math.Truncate(orderDetail.Quantity)) == 0
                                            ? Math.Truncate(orderDetail.Quantity).ToString() : orderDetail.Quantity.ToString();

                    // The first column is the quantity plus two spaces, so "12" gives a width of
                    // 4. The name column wraps at 34 characters.
                    int firstColumnLength = quantityString.Length + 2, secondColumnLength = 34;

                    //Setting flag item as printed if it hasn't been void and was printed to this printer
                    if (!isReprint)
                    {
                        // Each route has its own flag, so a detail sent to two printers is marked
                        // per printer. Because the flags are set on the passed order, a later
                        // normal call for this printer skips the item.
                        if (orderDetail.PrintTo > 0 && orderDetail.PrintTo == printer.PrinterNumber) orderDetail.IsPrinted = true;
                        if (orderDetail.PrintTo2 > 0 && orderDetail.PrintTo2 == printer.PrinterNumber) orderDetail.IsPrinted2 = true;
                    }
                    string itemName = orderDetail.ItemName;
                    // The secondary-language name replaces the item name on both the ticket and
                    // the display station when that setting is on and a translation exists.
                    if (POSUtils.CurrentPrinters.UseAuxLanguageForKitchen && !string.IsNullOrEmpty(orderDetail.SecLanguageName))
                    {
                        itemName = orderDetail.SecLanguageName;
                    }
                    kdsItem.KdsItemName = itemName;

                    //Check if item name fits in two lines                    
                    IEnumerable<string> result = POSUtils.SplitToLines(itemName, secondColumnLength);

                    string itemToPrint = quantityString.PadRight(firstColumnLength, ' ') + result.ElementAt(0);
                    string secondLineItemName = "";

                    if (result.Count() > 1)
                    {
                        string space = "";
                        for (int i = 1; i < result.Count(); i++)
                        {
                            secondLineItemName += space + result.ElementAt(i);
                            space = " ";
                        }
                    }

                    string alreadyVoidedString = string.Empty;
                    // Only voided details forced in above can reach this branch; they get a
                    // centered, highlighted "voided" watermark above the item line.
                    if (orderDetail.Status == OrderDetailStatus.Void)
                    {
                        alreadyVoidedString = $"{RawPrinterHelper.AlignCenter}{RawPrinterHelper.BigFontOn}{RawPrinterHelper.ItemsFontSize}{RawPrinterHelper.HighlightOn}{POSUtils.GetLanguageResource("WaterMarkVoided")}{RawPrinterHelper.HighlightOff}{RawPrinterHelper.BigFontOff}";
                        sb.AppendLine(alreadyVoidedString);
                        kdsItem.Status = OrderDetailStatus.Void;
                    }
                    sb.AppendLine($"{RawPrinterHelper.AlignLeft}{RawPrinterHelper.ItemsFontSize}{itemToPrint}");
                    kdsItem.ItemId = orderDetail.OrderDetailId;
                    kdsItem.Quantity = orderDetail.Quantity;
                    // Item keeps the quantity, padding and name text without printer codes, with
                    // the second line appended after a newline when present.
                    kdsItem.Item = itemToPrint;
                    if (!String.IsNullOrEmpty(secondLineItemName))
                    {
                        // The second name line is indented by the quantity column width so it
                        // lines up under the first line of the name.
                        sb.AppendLine($"{"".PadRight(firstColumnLength, ' ')}{RawPrinterHelper.AlignLeft}{RawPrinterHelper.ItemsFontSize}{secondLineItemName}");
                        kdsItem.Item += Environment.NewLine + "".PadRight(firstColumnLength, ' ') + secondLineItemName;
                    }

                    if (orderDetail.OptionList.Any())//Si tiene opciones
                    {
                        List<string> options = new List<string>();
                        foreach (POSOrderDetail option in orderDetail.OptionList)//Recorrer las opciones
                        {
                            // Only options with Normal status and a Level of zero or more are
                            // printed and listed; voided options are left out.
                            if (option.Status == OrderDetailStatus.Normal && option.Level >= 0)
                            {
                                //Printing option                            
                                string optionIndent = "".PadLeft(firstColumnLength + 2, ' ');
                                itemName = option.ItemName;
                                int itemLength = secondColumnLength;
                                if (POSUtils.CurrentPrinters.UseAuxLanguageForKitchen && !string.IsNullOrEmpty(option.SecLanguageName))
                                {
                                    itemName = option.SecLanguageName;
                                }
                                // itemName is reused for the option here. The item's own name is
                                // already stored in kdsItem.KdsItemName.
                                result = POSUtils.SplitToLines(itemName, itemLength);

                                string optionItemToPrint = result.ElementAt(0);
                                string secondOptionNameLine = "";

                                if (result.Count() > 1)
                                {
                                    for (int j = 1; j < result.Count(); j++)
                                    {
                                        // Unlike item names, extra option chunks are joined with
                                        // no space between them.
                                        secondOptionNameLine = secondOptionNameLine + result.ElementAt(j);
                                    }
                                }
                                sb.AppendLine($"{optionIndent}{RawPrinterHelper.ItemsFontSize}{printOptionRed}{optionItemToPrint}{printOptionBlack}");

                                // The display-station modifier list gets the full option name, not
                                // the wrapped pieces.
                                options.Add(itemName);
                                if (!String.IsNullOrEmpty(secondOptionNameLine))
                                    sb.AppendLine($"{optionIndent}{RawPrinterHelper.ItemsFontSize}{printOptionRed}{secondOptionNameLine}{printOptionBlack}");
                            }
                        }
                        // Options is assigned only for items that have options.
                        kdsItem.Options = options;
                    }

                    item++;
                    kdsItems.Add(kdsItem);
                }
            }

            // When nothing was picked, the method returns before printing or sending to the
            // display station. Flags are unchanged, because they are only set for picked items.
            if (item == 0)//If no item to print, it continues to the next printer
                return;
            else
                kitchenOrder.ItemList = kdsItems;

            //Checking printIndicator for comment
            if (!string.IsNullOrEmpty(currentOrder.Notes))
            {
                // Footer notes are printed centered in big font between separator lines whenever
                // the order has notes.
                sb.AppendLine();
                sb.AppendLine($"{RawPrinterHelper.AlignLeft}{RawPrinterHelper.BigFontOff}{RawPrinterHelper.line}");
                sb.AppendLine($"{RawPrinterHelper.AlignCenter}{RawPrinterHelper.BigFontOn}{currentOrder.Notes}{RawPrinterHelper.BigFontOff}");
                sb.AppendLine($"{RawPrinterHelper.AlignLeft}{RawPrinterHelper.line}");
                kitchenOrder.Notes = currentOrder.Notes;
            }
            // The coordination block appears when the store enables it and any detail routed here
            // on either route is marked for coordination. The detail does not need to be picked
            // this time.
            if (POSUtils.CurrentSettings.Store.SystemWideSettings.EnableKitchenCoordination && currentOrder.OrderDetailsList.Count(
                od => od.ItemKitchenCoordination && (od.PrintTo == printer.PrinterNumber || od.PrintTo2 == printer.PrinterNumber)) > 0)
            {
                string kitchenCoordinateMsgComposed = string.Empty;

                // With the item list on, the message is followed by one ">> name" line per
                // coordinated detail routed here, using the primary item name. kitchenOrder keeps
                // the message and the list apart.
                if (POSUtils.CurrentSettings.Store.SystemWideSettings.PrintItemList)
                {
                    //Printing the message with the items list
                    kitchenCoordinateMsgComposed = RawPrinterHelper.kitchenCoordinationLine + RawPrinterHelper.BigFontOn + RawPrinterHelper.AlignLeft
                                        + RawPrinterHelper.LINE_FEED + POSUtils.GetLanguageResource("KitchenCoordinationIncludeItemsMsg")
                                        + RawPrinterHelper.BigFontOff + RawPrinterHelper.LINE_FEED + RawPrinterHelper.LINE_FEED;

                    kitchenOrder.KitchenCoordinationMsg = RawPrinterHelper.kitchenCoordinationLine + Environment.NewLine +
                               POSUtils.GetLanguageResource("KitchenCoordinationIncludeItemsMsg") + Environment.NewLine;

                    List<string> orderDetailsItemList = new List<string>();
                    foreach (POSOrderDetail orderDetail in currentOrder.OrderDetailsList.Where(od => od.ItemKitchenCoordination && (od.PrintTo == printer.PrinterNumber || od.PrintTo2 == printer.PrinterNumber)))
                    {
                        orderDetailsItemList.Add(orderDetail.ItemName);
                    }

                    if(orderDetailsItemList.Count > 0)//Check if at least one item is marked as kitchen coordination to print on this printer
                    {
                        foreach (string itemName in orderDetailsItemList)
                        {
                            kitchenCoordinateMsgComposed += ">> " + itemName + RawPrinterHelper.LINE_FEED;
                            kitchenOrder.KitchenCoordinationItemList += ">> " + itemName + "\n";
                        }
                        kitchenOrder.KitchenCoordinationItemList += RawPrinterHelper.kitchenCoordinationLine; 
                    }
                }
                else
                {
                    // Without the list, only the general coordination message is printed, framed
                    // by coordination lines.
                    kitchenOrder.KitchenCoordinationMsg = RawPrinterHelper.kitchenCoordinationLine + "\n" + POSUtils.GetLanguageResource("KitchenCoordinationMsg") + "\n" + RawPrinterHelper.kitchenCoordinationLine;

                    kitchenCoordinateMsgComposed = RawPrinterHelper.AlignCenter + RawPrinterHelper.kitchenCoordinationLine + RawPrinterHelper.BigFontOn
                                            + RawPrinterHelper.LINE_FEED + POSUtils.GetLanguageResource("KitchenCoordinationMsg")
                                            + RawPrinterHelper.BigFontOff + RawPrinterHelper.LINE_FEED;
                }

                if (!string.IsNullOrEmpty(kitchenCoordinateMsgComposed))
                {
                    // A closing coordination line is added before the block is written to the
                    // ticket.
                    kitchenCoordinateMsgComposed += RawPrinterHelper.kitchenCoordinationLine + RawPrinterHelper.LINE_FEED;
                    sb.AppendLine(kitchenCoordinateMsgComposed);
                }
            }
            if (isReprint)
            {
                sb.AppendLine();
                // A reprint is stamped with the current local time, so every copy of one call
                // shows the same time.
                sb.AppendLine($"{RawPrinterHelper.BigFontOff}{RawPrinterHelper.AlignCenter}*** {POSUtils.GetLanguageResource("Reprint")} {DateTime.Now} ***");
            }

            // The cut command is worked out once and appended to every raw copy.
            var cutString = RawPrinterHelper.PartialCut(printer.Type, printer.PartialCutCommand);
            if (!string.IsNullOrEmpty(printer.Name) && !printer.Name.Equals("NONE"))
            {
                // Each copy runs the full output again. Javapos printers get the PDF receipt built
                // from kitchenOrder; all others get the raw text with bottom-margin line feeds and
                // the cut, after Latin character conversion.
                for (int copiesCounter = 0; copiesCounter < copies; copiesCounter++)
                {
                    if (printer.Type != (int)PrinterTypeCode.Javapos)
                        RawPrinterHelper.SendStringToPrinter(printer.Name, RawPrinterHelper.ConvertLatinChars(sb?.ToString() + RawPrinterHelper.LineFeed(printer.BottomMargin) + cutString));
                    else
                        PDFPrintHelper.GenerateKitchenReceipt(kitchenOrder, printer, isReprint);
                }
            }

            // The display-station send needs the printer flagged as a display printer and a
            // station other than "NONE".
            if (!printer.IsKdsPrinter || printer.KdsStation.Equals("NONE"))
                return;

            // Send the printed items to the kitchen display station.
            var kdsOrder = new POS.Shared.Kds.KitchenOrder
            {
                KdsStationAlias = printer.KdsStation,
                TicketNumber = currentOrder.TicketNumber,
                OrderNumber = currentOrder.OrderNumber,
                Table = currentOrder.TableName,
                CustomerName = currentOrder.CustomerName,
                TakenBy = currentOrder.EmployeeName,
                TimePlaced = currentOrder?.ModifyDate == null || currentOrder.ModifyDate == DateTime.MinValue ? currentOrder.OrderDate : currentOrder.ModifyDate,
                OrderType = (currentOrder?.OrderType ?? 0) > 0 ? POSUtils.GetOrderTypeName(currentOrder.OrderType) : "",
                Items = new List<POS.Shared.Kds.KitchenOrderItem>()
            };

            if (kitchenOrder?.ItemList != null)
            {
                // Notes go to the station unless they just repeat the order type name, compared
                // ignoring case.
                if (!string.IsNullOrEmpty(currentOrder.Notes) && !currentOrder.Notes.Equals(kdsOrder.OrderType, StringComparison.OrdinalIgnoreCase))
                {
                    kdsOrder.Note = currentOrder.Notes;
                }
                foreach (var kdsItem in kitchenOrder.ItemList)
                {
                    // Each picked item becomes a station item assigned to this printer's station
                    // and starts as not done.
                    var orderItem = new POS.Shared.Kds.KitchenOrderItem
                    {
                        ItemId = kdsItem.ItemId,
                        ItemName = kdsItem.KdsItemName,
                        Quantity = kdsItem.Quantity,
                        Modifiers = kdsItem.Options,
                        Station = printer.KdsStation,
                        IsDone = false
                    };
                    // Voided items keep their place on the station order but are marked Voided.
                    if (kdsItem.Status == OrderDetailStatus.Void)
                    {
                        orderItem.Status = POS.Shared.Kds.KitchenItemStatus.Voided;
                    }
                    
                    kdsOrder.Items.Add(orderItem);
                }

                // The send is awaited, and runs only when at least one item was mapped.
                if (kdsOrder != null && kdsOrder.Items.Any())
                {
                    await PrintHelper.SendOrderAsync(kdsOrder);
                }
            }
        }
    }
}
