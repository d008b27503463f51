/*
 * Formats plain-text shift reports and kitchen tickets and sends them to the configured printers.
 * ESC/POS and Epson types go through RawPrinterHelper.PrintDocument; other types get a raw string
 * with margin, alignment and cut commands. The cashier reports turn a POSCashier record into rows
 * of a label and a right-aligned amount. PrintKitchen builds an optional cover page plus one block
 * per top-level item, after GroupOrderDetails merges plain duplicate lines. Every print path sets
 * RawPrinterHelper's shared static state through SetPrinterType and SetDefaults before reading its
 * line. SendOrderAsync posts an order to a kitchen display service when that is enabled.
 */
using POS.Shared.Kds;
using POSBusiness;
using POSBusiness.Helpers;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Net.Http.Json;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Documents;
using POSBusiness.Security;
using POSBusiness.SystemSetup;
using static POSBusiness.Helpers.POSUtils;

namespace POS.Shared.Helpers
{
    public partial class PrintHelper
    {
        /// <summary>
        /// Builds the closing report for a cashier or staff bank shift, prints it on the receipt
        /// printer and returns the text that was built. Without a receipt printer it returns an
        /// empty string and prints nothing. CashierLogInDate and CashierLogOutDate are read with
        /// .Value unconditionally, so both must be set before this is called.
        /// </summary>
        public static string PrintCashierOutReport(POSBusiness.SystemSetup.POSCashier log)
        {
            // A blank name or the literal NONE both mean no receipt printer is assigned, and the
            // method stops before touching RawPrinterHelper.
            if (string.IsNullOrEmpty(POSUtils.CurrentPrinters.ReceiptPrinterName) ||
                POSUtils.CurrentPrinters.ReceiptPrinterName == "NONE")
            {
                return string.Empty;
            }

            // The printer type and defaults are set first because the line and the alignment and
            // font strings used below are read from RawPrinterHelper afterwards; that static state
            // stays set for later callers.
            RawPrinterHelper.SetPrinterType(POSUtils.CurrentPrinters.ReceiptPrinterName);
            RawPrinterHelper.SetDefaults(POSUtils.CurrentPrinters.ReceiptPrinterType);

            // This is the column width for every amount row, which is the label followed by the
            // amount padded on the left to this width. A translated label longer than the line
            // gives PadLeft a negative width, which throws ArgumentOutOfRangeException, so labels
            // must stay shorter than the line.
            int lineLength = RawPrinterHelper.line.Length;
            StringBuilder strbuilder = new StringBuilder();
            string s;

            // Staff banks and regular cashier drawers share the whole layout and differ only in
            // the title resource chosen here.
            if (!log.IsStaffBank)
            {
                s = POSUtils.GetLanguageResource("CashierClosingReport");
            }
            else
            {
                s = POSUtils.GetLanguageResource("StaffBankClosingReport");
            }

            // The store address and the city, state and postal code line come first, followed by a
            // blank line and the title in big font.
            strbuilder.AppendLine(RawPrinterHelper.AlignCenter + POSUtils.CurrentSettings.Store.StoreAddress);
            strbuilder.AppendLine(POSUtils.CurrentSettings.Store.City + ", " + POSUtils.CurrentSettings.Store.State + " " + POSUtils.CurrentSettings.Store.PostalCode);
            strbuilder.AppendLine();
            strbuilder.AppendLine(RawPrinterHelper.AlignCenter + RawPrinterHelper.BigFontOn + s + RawPrinterHelper.BigFontOff);
            strbuilder.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);
            // The header block lists the report number, who started and who closed the shift, the
            // station, and both login dates in short general format, between separator lines.
            strbuilder.AppendLine($"{POSUtils.GetLanguageResource("ReportNumber")}: {log.ReportNumber}");
            strbuilder.AppendLine($"{POSUtils.GetLanguageResource("StartedBy")}: {log.EmployeeLogInFullName}");
            strbuilder.AppendLine($"{POSUtils.GetLanguageResource("Station")} #: {log.StationId}");
            strbuilder.AppendLine($"{POSUtils.GetLanguageResource("LogInDate")}: {log.CashierLogInDate.Value.ToString("g")}");
            strbuilder.AppendLine($"{POSUtils.GetLanguageResource("LogOutDate")}: {log.CashierLogOutDate.Value.ToString("g")}");
            strbuilder.AppendLine($"{POSUtils.GetLanguageResource("ClosedBy")}: {log.EmployeeLogOutFullName}");
            strbuilder.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);

            string opening = POSUtils.GetLanguageResource("RegisterStartAmount") + ":";
            // Example of the row layout: with a 42-character line the label "Register Start
            // Amount:" is 22 characters long. A starting amount of 100 formatted as "100.00" is
            // therefore padded to 20 characters, and the row ends exactly at column 42. The "n2"
            // format follows the current culture, including group separators.
            strbuilder.AppendLine($"{opening}{log.StartingAmount.ToString("n2").PadLeft(lineLength - opening.Length)}");

            string total = POSUtils.GetLanguageResource("TotalFromActivities") + ":";
            // GrandTotalFromPayments is printed as the record holds it; no value computed in this
            // method feeds into it.
            decimal grand = log.GrandTotalFromPayments;
            strbuilder.AppendLine($"{total}{grand.ToString("n2").PadLeft(lineLength - total.Length)}");

            // AR adds the cash, check and card payments on accounts receivable. A zero or negative
            // total hides both the summary row here and the breakdown section further down.
            decimal AR = log.TotalAR_Cash + log.TotalARChecks + log.TotalARCreditCards;
            if (AR > 0)
            {
                string arPayments = POSUtils.GetLanguageResource("AccountReceivablePayments") + ":";
                strbuilder.AppendLine($"{arPayments}{AR.ToString("n2").PadLeft(lineLength - arPayments.Length)}");
            }

            string payOuts = POSUtils.GetLanguageResource("PayOuts") + ":";
            // Payouts and refunds are printed negated to show them as deductions, so a
            // TotalPayOuts of 12.50 prints as -12.50. Both rows appear even when they are zero.
            strbuilder.AppendLine($"{payOuts}{(log.TotalPayOuts * -1).ToString("n2").PadLeft(lineLength - payOuts.Length)}");

            string refunds = POSUtils.GetLanguageResource("ReportRefunds") + ":";
            strbuilder.AppendLine($"{refunds}{(log.TotalRefunds * -1).ToString("n2").PadLeft(lineLength - refunds.Length)}");

            // Manual drawer movements print only when they are positive. Drawer outs are negated
            // the same way as payouts.
            if (log.TotalCashDrawerIn > 0)
            {
                string manCashIn = POSUtils.GetLanguageResource("ManualCashDrawerIns") + ":";
                strbuilder.AppendLine($"{manCashIn}{log.TotalCashDrawerIn.ToString("n2").PadLeft(lineLength - manCashIn.Length)}");
            }

            if (log.TotalCashDrawerOut > 0)
            {
                string manCashOut = POSUtils.GetLanguageResource("ManualCashDrawerOuts") + ":";
                strbuilder.AppendLine($"{manCashOut}{(log.TotalCashDrawerOut * -1).ToString("n2").PadLeft(lineLength - manCashOut.Length)}");
            }

            string netFromRegister = POSUtils.GetLanguageResource("NetFromRegister") + ":";
            // TotalMoneyExpected comes straight from the record and is set off by a blank line.
            // This method does not derive it from the rows above.
            strbuilder.AppendLine().AppendLine($"{netFromRegister}{log.TotalMoneyExpected.ToString("n2").PadLeft(lineLength - netFromRegister.Length)}");

            string cash = POSUtils.GetPaymentMethodName((int)PaymentMethod.Cash, true) + ":";
            decimal pCash = log.TotalCash;
            // The cash row is always printed, even at 0.00. Unlike the check and card rows below,
            // no AR amount is added to it.
            strbuilder.AppendLine().AppendLine($"{cash}{pCash.ToString("n2").PadLeft(lineLength - cash.Length)}");

            //22 - Consider AR - Checks when total of checks
            if (log.TotalChecks > 0 || log.TotalARChecks > 0)
            {
                // The check row adds AR check payments, so 40.00 in checks plus 25.00 in AR checks
                // prints 65.00. It appears when either part is positive.
                string checks = POSUtils.GetPaymentMethodName((int)PaymentMethod.Check, true) + ":";
                decimal pCheck = log.TotalChecks + log.TotalARChecks;
                strbuilder.AppendLine($"{checks}{pCheck.ToString("n2").PadLeft(lineLength - checks.Length)}");
            }

            //23 - Add all the amounts to the total cards.
            string card = POSUtils.GetLanguageResource("TotalCards") + ":";
            // The card total also includes AR card payments and is printed unconditionally.
            decimal pCard = log.TotalCreditCards + log.TotalARCreditCards;
            strbuilder.AppendLine($"{card}{pCard.ToString("n2").PadLeft(lineLength - card.Length)}");

            // strLabel is reused by each of the remaining optional tender rows. Each row prints
            // only when its total is positive, and each label comes from GetPaymentMethodName for
            // that PaymentMethod value.
            string strLabel = string.Empty;
            if (log.TotalChargeAccount > 0)
            {
                strLabel = POSUtils.GetPaymentMethodName((int)PaymentMethod.ChargeAccount, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalChargeAccount.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }

            if (log.TotalEBT > 0)
            {
                strLabel = POSUtils.GetPaymentMethodName((int)PaymentMethod.EBT, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalEBT.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }

            if (log.TotalCustom0 > 0)
            {
                strLabel = POSUtils.GetPaymentMethodName((int)PaymentMethod.Custom0, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalCustom0.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }

            if (log.TotalCustom1 > 0)
            {
                strLabel = POSUtils.GetPaymentMethodName((int)PaymentMethod.Custom1, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalCustom1.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }

            if (log.TotalCustom2 > 0)
            {
                strLabel = POSUtils.GetPaymentMethodName((int)PaymentMethod.Custom2, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalCustom2.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }

            if (log.TotalCustom3 > 0)
            {
                strLabel = POSUtils.GetPaymentMethodName((int)PaymentMethod.Custom3, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalCustom3.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }

            if (log.TotalCustom4 > 0)
            {
                strLabel = POSUtils.GetPaymentMethodName((int)PaymentMethod.Custom4, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalCustom4.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }

            if (log.TotalCustom5 > 0)
            {
                strLabel = POSUtils.GetPaymentMethodName((int)PaymentMethod.Custom5, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalCustom5.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }

            if (log.TotalCustom6 > 0)
            {
                strLabel = POSUtils.GetPaymentMethodName((int)PaymentMethod.Custom6, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalCustom6.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }

            if (log.TotalCustom7 > 0)
            {
                strLabel = POSUtils.GetPaymentMethodName((int)PaymentMethod.Custom7, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalCustom7.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }

            if (log.TotalCustom8 > 0)
            {
                strLabel = POSUtils.GetPaymentMethodName((int)PaymentMethod.Custom8, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalCustom8.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }

            if (log.TotalCustom9 > 0)
            {
                strLabel = POSUtils.GetPaymentMethodName((int)PaymentMethod.Custom9, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalCustom9.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }

            if (log.TotalCustom10 > 0)
            {
                strLabel = POSUtils.GetPaymentMethodName((int)PaymentMethod.Custom10, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalCustom10.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }


            // The AR breakdown repeats the three parts summed into AR, each shown only when
            // positive, between separator lines.
            if (AR > 0)
            {
                strbuilder.AppendLine().AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);
                strbuilder.AppendLine(RawPrinterHelper.AlignLeft + POSUtils.GetLanguageResource("AccountsReceivablePaymentsBreakDown"));
                strbuilder.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);

                if (log.TotalAR_Cash > 0)
                {
                    string arCash = POSUtils.GetLanguageResource("TotalCash") + ":";
                    strbuilder.AppendLine($"{arCash}{log.TotalAR_Cash.ToString("n2").PadLeft(lineLength - arCash.Length)}");
                }

                if (log.TotalARChecks > 0)
                {
                    string arChecks = POSUtils.GetLanguageResource("TotalChecks") + ":";
                    strbuilder.AppendLine($"{arChecks}{log.TotalARChecks.ToString("n2").PadLeft(lineLength - arChecks.Length)}");
                }

                if (log.TotalARCreditCards > 0)
                {
                    string arCards = POSUtils.GetLanguageResource("TotalCards") + ":";
                    strbuilder.AppendLine($"{arCards}{log.TotalARCreditCards.ToString("n2").PadLeft(lineLength - arCards.Length)}");
                }

                strbuilder.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);
            }

            // TotalMoneyOnHand is printed as the record holds it, after a blank line.
            string onHand = POSUtils.GetLanguageResource("TotalOnHand") + ":";
            strbuilder.AppendLine().AppendLine($"{onHand}{log.TotalMoneyOnHand.ToString("n2").PadLeft(lineLength - onHand.Length)}");

            string cashToWithdraw = POSUtils.GetLanguageResource("CashToWithdraw") + ":";
            // Cash to withdraw is the cash total minus the starting amount, so 350.00 - 100.00 =
            // 250.00. It prints negative when cash is below the starting amount.
            decimal withdrawAmount = log.TotalCash - log.StartingAmount;
            strbuilder.AppendLine().AppendLine($"{cashToWithdraw}{withdrawAmount.ToString("n2").PadLeft(lineLength - cashToWithdraw.Length)}");

            // Tax totals use a plain "name: amount" form without right alignment, one row for each
            // of tax slots 1 to 4 that is positive.
            if (log.TotalTax1 > 0)
            {
                strbuilder.AppendLine().AppendLine($"{POSUtils.GetTaxName(1)}: {log.TotalTax1.ToString("n2")}");
            }
            if (log.TotalTax2 > 0)
            {
                strbuilder.AppendLine().AppendLine($"{POSUtils.GetTaxName(2)}: {log.TotalTax2.ToString("n2")}");
            }
            if (log.TotalTax3 > 0)
            {
                strbuilder.AppendLine().AppendLine($"{POSUtils.GetTaxName(3)}: {log.TotalTax3.ToString("n2")}");
            }
            if (log.TotalTax4 > 0)
            {
                strbuilder.AppendLine().AppendLine($"{POSUtils.GetTaxName(4)}: {log.TotalTax4.ToString("n2")}");
            }

            // A positive discrepancy picks the over label and a negative one the short label. The
            // amount keeps its sign, so a shortage of 5 prints -5.00, emphasized, followed by the
            // recorded reason on its own line.
            if (log.DiscrepancyAmount != 0)
            {
                string descp = log.DiscrepancyAmount > 0 ? POSUtils.GetLanguageResource("RegisterOver") + ":" : POSUtils.GetLanguageResource("RegisterShort") + ":";
                strbuilder.AppendLine().AppendLine($"{RawPrinterHelper.EmphasizedOn}{descp}{log.DiscrepancyAmount.ToString("n2").PadLeft(lineLength - descp.Length)}{RawPrinterHelper.EmphasizedOff}");
                strbuilder.AppendLine().AppendLine(log.DiscrepancyReason);
            }

            if (log.TotalGratuities > 0)
            {
                // GratuitySummary returns its own block of text, and that block is appended as a
                // single AppendLine.
                strbuilder.AppendLine(GratuitySummary(log));
            }

            // The gift card section appears only for a positive redemption total and has a
            // centered heading between separator lines.
            if (log.TotalGiftCardRedemptions > 0)
            {
                strbuilder.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);
                strbuilder.AppendLine(RawPrinterHelper.AlignCenter + POSUtils.GetLanguageResource("GiftCardRedemptions"));
                strbuilder.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);

                string strTotal = POSUtils.GetLanguageResource("Total") + ":";
                strbuilder.AppendLine($"{strTotal}{log.TotalGiftCardRedemptions.ToString("n2").PadLeft(lineLength - strTotal.Length)}");
            }

            // The footer stamps the local time when the report is printed, in short general
            // format.
            strbuilder.AppendLine().AppendLine($"{RawPrinterHelper.AlignCenter}{POSUtils.GetLanguageResource("Printed")} {System.DateTime.Now.ToString("g")}");

            // The left-margin command is built from the receipt printer's setting. It is passed to
            // the ESC/POS cleanup or put in front of the raw string.
            string sMargin = RawPrinterHelper.LeftMargin(POSUtils.CurrentPrinters.ReceiptLeftMargin);

            if (POSUtils.CurrentPrinters.ReceiptPrinterType == (int)PrinterType.ESCPOS_Receipt)
            {
                // For ESC/POS receipt printers the builder is replaced by the result of
                // CleanESCPOSCommands. The string returned at the end is that processed text.
                strbuilder = CleanESCPOSCommands(strbuilder, sMargin);
            }

            if (POSUtils.CurrentPrinters.ReceiptPrinterType == (int)PrinterType.ESCPOS_Receipt)
            {
                // ESC/POS printers receive the document through PrintDocument under a job title.
                // Other types get the raw string with margin, center alignment, a big-font reset,
                // the configured line feeds and the partial cut, all passed through
                // ConvertLatinChars.
                RawPrinterHelper.PrintDocument(strbuilder.ToString(), POSUtils.CurrentPrinters.ReceiptPrinterName, "ZenrilinPOS - CashierOutReport");
            }
            else
            {

                RawPrinterHelper.SendStringToPrinter(POSUtils.CurrentPrinters.ReceiptPrinterName, RawPrinterHelper.ConvertLatinChars(sMargin +
            RawPrinterHelper.AlignCenter + RawPrinterHelper.BigFontOff + strbuilder?.ToString() + RawPrinterHelper.LineFeed(POSUtils.CurrentPrinters.ReceiptPrinterLineFeed) + RawPrinterHelper.PartialCut(POSUtils.CurrentPrinters.ReceiptPrinterType, POSUtils.CurrentPrinters.ReceiptPartialCutCommand)));
            }
            // On the raw path the returned text excludes the margin, line feed and cut that were
            // sent to the printer.
            return strbuilder.ToString();
        }

        /// <summary>
        /// Prints the shift-start report: title, who started the shift, station, login time, the
        /// MoneyCount text for AdditionalCash and the starting amount. Without a receipt printer it
        /// returns and prints nothing. CashierLogInDate must have a value.
        /// </summary>
        public static void PrintCashierInReport(POSBusiness.SystemSetup.POSCashier log)
        {
            if (string.IsNullOrEmpty(POSUtils.CurrentPrinters.ReceiptPrinterName) ||
                POSUtils.CurrentPrinters.ReceiptPrinterName == "NONE")
            {
                return;
            }

            // RawPrinterHelper is configured before its line width and control strings are read,
            // as in the closing report.
            RawPrinterHelper.SetPrinterType(POSUtils.CurrentPrinters.ReceiptPrinterName);
            RawPrinterHelper.SetDefaults(POSUtils.CurrentPrinters.ReceiptPrinterType);

            int lineLength = RawPrinterHelper.line.Length;
            StringBuilder strbuilder = new StringBuilder();

            string s;

            if (!log.IsStaffBank)
            {
                s = POSUtils.GetLanguageResource("CashierIn");
            }
            else
            {
                s = POSUtils.GetLanguageResource("StaffBankStartingReport");
            }

            // Unlike the closing report, the title is not in big font and no store address is
            // printed.
            strbuilder.AppendLine(RawPrinterHelper.AlignCenter + s);
            strbuilder.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);
            strbuilder.AppendLine($"{POSUtils.GetLanguageResource("StartedBy")}: {log.EmployeeLogInFullName}");
            strbuilder.AppendLine($"{POSUtils.GetLanguageResource("Station")} #: {log.StationId}");
            strbuilder.AppendLine($"{POSUtils.GetLanguageResource("LogInDate")}: {log.CashierLogInDate.Value.ToString("g")}");

            // MoneyCount turns AdditionalCash into text, which is appended as one block before the
            // starting amount.
            strbuilder.AppendLine(MoneyCount(log.AdditionalCash));

            string opening = POSUtils.GetLanguageResource("RegisterStartAmount") + ":";
            // This row uses the same right-aligned layout, so the label must be shorter than the
            // line.
            strbuilder.AppendLine($"{opening}{log.StartingAmount.ToString("n2").PadLeft(lineLength - opening.Length)}");

            string sMargin = RawPrinterHelper.LeftMargin(POSUtils.CurrentPrinters.ReceiptLeftMargin);

            // Delivery works as in the closing report: a CleanESCPOSCommands pass and
            // PrintDocument for ESC/POS, otherwise a raw string with margin, line feeds and cut.
            // The text is not returned.
            if (POSUtils.CurrentPrinters.ReceiptPrinterType == (int)PrinterType.ESCPOS_Receipt)
            {
                strbuilder = CleanESCPOSCommands(strbuilder, sMargin);
            }

            if (POSUtils.CurrentPrinters.ReceiptPrinterType == (int)PrinterType.ESCPOS_Receipt)
            {
                RawPrinterHelper.PrintDocument(strbuilder.ToString(), POSUtils.CurrentPrinters.ReceiptPrinterName, "ZenrilinPOS - CashierInReport");
            }
            else
            {
                RawPrinterHelper.SendStringToPrinter(POSUtils.CurrentPrinters.ReceiptPrinterName, RawPrinterHelper.ConvertLatinChars(sMargin +
            RawPrinterHelper.AlignCenter + RawPrinterHelper.BigFontOff + strbuilder?.ToString() + RawPrinterHelper.LineFeed(POSUtils.CurrentPrinters.ReceiptPrinterLineFeed) + RawPrinterHelper.PartialCut(POSUtils.CurrentPrinters.ReceiptPrinterType, POSUtils.CurrentPrinters.ReceiptPartialCutCommand)));
            }
        }

        /// <summary>
        /// Turns an order's normal-status detail lines into print rows, merging lines with the same
        /// item name when none of them carries data that merging would lose. A null order or a null
        /// detail list gives an empty list, and lines with any other status are dropped. Groups
        /// appear in the order their names first occur, and unmerged lines keep their order inside
        /// the group.
        /// </summary>
        public static List<GroupedItem> GroupOrderDetails(POSBusiness.Operation.POSOrder currentOrder)
        {
            List<GroupedItem> groupedItems = new List<GroupedItem>();

            if (currentOrder?.OrderDetailsList == null)
            {
                return groupedItems;
            }

            var groupedRegularItems = currentOrder.OrderDetailsList
                .Where(od => od.Status == (int)Constant.OrderStatus.Normal)
                .ToList();

            // Grouping uses the exact ItemName string with the default comparer, so names that
            // differ in case or spacing stay separate.
            foreach (var group in groupedRegularItems.GroupBy(od => od.ItemName))
            {
                // Options, by-weight pricing and a discount name each rule out merging, because a
                // merged row could hold only one set of those values.
                var hasOptions = group.Any(i => i.OptionList != null && i.OptionList.Any());
                var hasByWeightItems = group.Any(i => i.IsByWeight);
                var hasDiscountItems = group.Any(i => !string.IsNullOrEmpty(i.DiscountName));
                // Notes and pickup data are compared as one tuple. Two lines that differ in any of
                // the four values make the group "different", while lines that all have null notes
                // and the same pickup values still match.
                var hasDifferentNotes = group.Select(i => (i.ItemNotes, i.PickUp, i.PickupTime, i.IsCarryOut)).Distinct().Count() > 1;
                
                // One differing line splits the whole group. For example, three Burger lines where
                // only one has a note print as three separate rows.
                if (hasOptions || hasByWeightItems || hasDiscountItems || hasDifferentNotes)
                {
                    // If items have options, are by weight items, have a discount or differ in notes or pickup, don't group them
                    foreach (var item in group)
                    {
                        // An unmerged row copies its detail line field by field, with IsGrouped
                        // false and HasOptions computed from the line's own option list.
                        groupedItems.Add(new GroupedItem
                        {
                            ItemName = item.ItemName,
                            ItemPrice = item.ItemPrice,
                            Quantity = item.Quantity,
                            ParentItemID = item.ParentItemID,
                            WeightDetails = item.WeightDetails,
                            DiscountName = item.DiscountName,
                            Tax1Amount = item.Tax1Amount,
                            Tax2Amount = item.Tax2Amount,
                            Tax3Amount = item.Tax3Amount,
                            Tax4Amount = item.Tax4Amount,
                            Tax1Rate = item.Tax1Rate,
                            Tax2Rate = item.Tax2Rate,
                            Tax3Rate = item.Tax3Rate,
                            Tax4Rate = item.Tax4Rate,
                            ItemTaxDetails = item.ItemTaxDetails,
                            OptionList = item.OptionList,
                            IsGrouped = false,
                            HasOptions = item.OptionList != null && item.OptionList.Any(),
                            IsByWeight = item.IsByWeight,
                            Status = item.Status,
                            LongDistanceType = item.LongDistanceType,
                            PickUp = item.PickUp,
                            PickupTime = item.PickupTime,
                            IsCarryOut = item.IsCarryOut,
                            CutType = item.CutType,
                            ItemNotes = item.ItemNotes,
                            Discount = item.Discount,
                            Custom1Amount = item.Custom1Amount,
                            Custom2Amount = item.Custom2Amount,
                            Custom3Amount = item.Custom3Amount,
                            Custom4Amount = item.Custom4Amount,
                            PriceOverrideReason = item.PriceOverrideReason,
                            OverridePrice = item.OverridePrice
                        });
                    }
                }
                else
                {
                    // If items don't have options, group them
                    groupedItems.Add(new GroupedItem
                    {
                        ItemName = group.Key,
                        ItemPrice = group.Sum(i => i.ItemPrice),
                        Quantity = group.Sum(i => i.Quantity),
                        ParentItemID = group.First().ParentItemID,
                        WeightDetails = null, // Will not be relevant for grouped items
                        DiscountName = null, // Will not be relevant for grouped items
                        Tax1Amount = group.Sum(i => i.Tax1Amount),
                        Tax2Amount = group.Sum(i => i.Tax2Amount),
                        Tax3Amount = group.Sum(i => i.Tax3Amount),
                        Tax4Amount = group.Sum(i => i.Tax4Amount),
                        Tax1Rate = group.First().Tax1Rate,
                        Tax2Rate = group.First().Tax2Rate,
                        Tax3Rate = group.First().Tax3Rate,
                        Tax4Rate = group.First().Tax4Rate,
                        ItemTaxDetails = group.First().ItemTaxDetails,
                        OptionList = group.First().OptionList,
                        IsGrouped = true,
                        HasOptions = false,
                        IsByWeight = false,
                        Status = group.First().Status,
                        LongDistanceType = group.First().LongDistanceType,
                        PickUp = group.First().PickUp,
                        PickupTime = group.First().PickupTime,
                        IsCarryOut = group.First().IsCarryOut,
                        CutType = group.First().CutType,
                        ItemNotes = group.First().ItemNotes,
                        Discount = group.Sum(i => i.Discount),
                        Custom1Amount = group.Sum(i => i.Custom1Amount),
                        Custom2Amount = group.Sum(i => i.Custom2Amount),
                        Custom3Amount = group.Sum(i => i.Custom3Amount),
                        Custom4Amount = group.Sum(i => i.Custom4Amount),
                        PriceOverrideReason = group.First().PriceOverrideReason,
                        OverridePrice = group.First().OverridePrice
                    });
                }
            }

            // Merged rows have IsGrouped true and sum ItemPrice, Quantity, the tax amounts,
            // Discount and the custom amounts; all other fields come from the first line. For
            // example, two Soda lines each with quantity 1 and price 2.00 become one row with
            // quantity 2 and price 4.00.
            return groupedItems;
        }

        /// <summary>
        /// Builds a kitchen ticket for one printer: an optional cover page with order, customer and
        /// guest details, then one block per top-level normal row from GroupOrderDetails. The whole
        /// text is printed copies times. Nothing prints when the printer name is blank or NONE, and
        /// a copies value of zero or less prints nothing. The body contains no await, so all of its
        /// work is done before the returned task completes.
        /// </summary>
        public static async Task PrintKitchen(POSBusiness.Operation.POSOrder currentOrder, ZenrilinPrinter printer, int copies = 1, bool isReprint = false)
        {
            {
                if (string.IsNullOrEmpty(printer.Name) || printer.Name == "NONE")
                {
                    return;
                }

                //Enforce no more than 5 copies
                if (copies > 5)
                    copies = 5;

                // The printer type and defaults are set before any RawPrinterHelper control
                // strings are used for this ticket.
                RawPrinterHelper.SetPrinterType(printer.Name);
                RawPrinterHelper.SetDefaults(printer.Type);

                int lineLength = RawPrinterHelper.line.Length;
                StringBuilder strbuilder = new StringBuilder();

                //Print the Cover ticket.
                if (printer.OrderCoverPage)
                {
                    // Four blank lines lead the cover page, followed by the order date in full
                    // date and time format and the current identity's employee name.
                    strbuilder.AppendLine();
                    strbuilder.AppendLine();
                    strbuilder.AppendLine();
                    strbuilder.AppendLine();
                    strbuilder.AppendLine($"{currentOrder.OrderDate.ToString("F")} {ZenrilinPrincipal.CurrentIdentity.EmployeeFullName}");
                    strbuilder.AppendLine(RawPrinterHelper.BigFontOn + POSUtils.CurrentSettings.Store.StoreName + RawPrinterHelper.BigFontOff);
                    strbuilder.AppendLine();
                    // Colons are stripped from the BaconLabel resource so it reads as a plain
                    // label in front of the number.
                    strbuilder.AppendLine($"{POSUtils.GetLanguageResource("ABBREV.ORDER")} {POSUtils.GetLanguageResource("BaconLabel").Replace(":", String.Empty)} # {currentOrder.BaconNumber}");
                    strbuilder.AppendLine();
                    strbuilder.AppendLine($"{POSUtils.GetLanguageResource("ORDER SRC")}: {currentOrder.OrderSrcText}");
                    strbuilder.AppendLine();
                    strbuilder.AppendLine($"{POSUtils.GetLanguageResource("ABBREV.ORDER")} #{currentOrder.OrderNumber}");
                    strbuilder.AppendLine();
                    strbuilder.AppendLine($"{POSUtils.GetLanguageResource("SERVER")}: {currentOrder.EmployeeName}");//SERVER
                    strbuilder.AppendLine();
                    strbuilder.AppendLine($"{POSUtils.GetLanguageResource("OrderType")}: {POSUtils.GetOrderTypeName(currentOrder.OrderType)}"); //ORDER TYPE
                    strbuilder.AppendLine();


                    // The customer name line appears only when a name is present.
                    if (!string.IsNullOrEmpty(currentOrder.CustomerName))
                    {

                        strbuilder.AppendLine($"{POSUtils.GetLanguageResource("NAME")}: {currentOrder.CustomerName}");//NAME
                        strbuilder.AppendLine();

                    }

                    // Delivery orders show the phone here and the address below. Other order types
                    // print a long-distance pickup line instead, when any detail line of any
                    // status has that type. That scan reads OrderDetailsList directly, so the list
                    // must be non-null on this path.
                    if (currentOrder.OrderType == POSBusiness.Operation.OrderType.Delivery)
                    {

                        strbuilder.AppendLine($"{POSUtils.GetLanguageResource("PHONE").ToUpper()}: {currentOrder.CustomerPhoneNumber}");//Phone
                        strbuilder.AppendLine();
                    }
                    else
                    {
                        if (currentOrder.OrderDetailsList.Any(p => p.LongDistanceType == (int)Constant.LongDistanceTypes.Pickup))
                        {
                            strbuilder.AppendLine($"Long Distance: Pickup");
                            strbuilder.AppendLine();
                        }
                    }

                    if (currentOrder.OrderType == POSBusiness.Operation.OrderType.Delivery)
                    {
                        strbuilder.AppendLine($"{POSUtils.GetLanguageResource("ADDRESS")}: {currentOrder.CustomerAddress}");//Address
                        strbuilder.AppendLine();

                    }

                    // Order notes appear only when present, and the guest count always closes the
                    // cover page.
                    if (!string.IsNullOrEmpty(currentOrder.Notes))
                    {
                        strbuilder.AppendLine($"{POSUtils.GetLanguageResource("ORDER Notes")}: {currentOrder.Notes}");
                        strbuilder.AppendLine();
                    }

                    strbuilder.AppendLine();
                    strbuilder.AppendLine($"{POSUtils.GetLanguageResource("COVERS")}: {currentOrder.TotalGuests.ToString()}");
                    strbuilder.AppendLine();
                }


                // The grouped rows are built once and serve both the item loop and the
                // long-distance check inside it.
                var groupedItems = GroupOrderDetails(currentOrder);

                //Print the detail tickets.
                if (printer.OrderDetailTicket)
                {
                    // Only top-level rows get a block of their own. Child rows with a ParentItemID
                    // are skipped, and GroupOrderDetails has already removed rows that are not
                    // normal.
                    foreach (var orderDetail in groupedItems.Where(o => o.ParentItemID == null && o.Status == (int)Constant.OrderStatus.Normal))
                    {
                        string strEnd = "";

                        // A row with no name is skipped before any output, so it gets no separator
                        // either.
                        if (string.IsNullOrEmpty(orderDetail.ItemName)) continue;
                        else
                        {
                            string strStart = "";

                            // A reprint is marked with a banner line before the item heading, and
                            // strEnd repeats the banner after the item's block.
                            if (isReprint)
                            {
                                strStart += "> > > REPRINT < < <" + Environment.NewLine;
                                strEnd += Environment.NewLine + "> > > REPRINT < < <" + Environment.NewLine;
                            }

                            strbuilder.AppendLine();
                            // For Epson printers, everything built so far, including earlier
                            // items, is passed through CleanESCPOSCommands before this heading is
                            // added. Other types start the heading centered, and strEnd switches
                            // back to left alignment.
                            if (printer.Type == (int)Constant.PrinterTypeOptions.Epson)
                            {
                                strbuilder = CleanESCPOSCommands(strbuilder, RawPrinterHelper.LeftMargin(printer.LeftMargin));
                            }
                            else
                            {
                                strStart += RawPrinterHelper.AlignCenter;
                                strEnd += RawPrinterHelper.AlignLeft;

                            }

                            // CutFlag is static on RawPrinterHelper and is reset for each item, so
                            // after the loop it holds only the markers of the last printed item.
                            RawPrinterHelper.CutFlag = string.Empty;

                            // The item name prints emphasized and in big font, after any reprint
                            // banner and alignment prefix.
                            strbuilder.AppendLine($"{strStart}{RawPrinterHelper.EmphasizedOn}{RawPrinterHelper.BigFontOn}{orderDetail.ItemName}{RawPrinterHelper.BigFontOff}{RawPrinterHelper.EmphasizedOff}");
                        }

                        // The current row already passes the same top-level and normal filter, so
                        // this is true whenever the row itself is a long-distance pickup.
                        var pickedLongDistance = groupedItems.Count(o => o.ParentItemID == null && o.LongDistanceType == (int)Constant.LongDistanceTypes.Pickup && o.Status == (int)Constant.OrderStatus.Normal) > 0;
                        if (pickedLongDistance && orderDetail.LongDistanceType == (int)Constant.LongDistanceTypes.Pickup)
                        {
                            // The marker lines write ESC ! mode codes directly, value 8 before the
                            // text and 0 after, instead of using RawPrinterHelper's font fields.
                            // Each marker adds one "1" to CutFlag.
                            strbuilder.AppendLine(AsciiControlChars.Escape + "!" + (char)8 + "COUNTER ITEM" + AsciiControlChars.Escape + "!" + (char)0);
                            RawPrinterHelper.CutFlag += "1";
                        }

                        if (orderDetail.PickUp)
                        {
                            strbuilder.AppendLine(AsciiControlChars.Escape + "!" + (char)8 + "PKUP TIME: " + orderDetail.PickupTime + AsciiControlChars.Escape + "!" + (char)0);
                            RawPrinterHelper.CutFlag += "1";

                        }

                        if (orderDetail.IsCarryOut)
                        {
                            strbuilder.AppendLine(AsciiControlChars.Escape + "!" + (char)8 + "CARRY OUT" + AsciiControlChars.Escape + "!" + (char)0);
                            RawPrinterHelper.CutFlag += "1";

                        }

                        //In case we need to change the cut type for one specific ticket.
                        if (orderDetail.CutType == 1)
                        {
                            RawPrinterHelper.CutFlag += "1";
                        }



                        // Options print by category in the fixed order 7, 8, 9, then 10. Each
                        // category becomes one line whose options are joined by newlines, and
                        // options in any other category are not printed.
                        if (orderDetail.OptionList != null)
                        {

                            if (orderDetail.OptionList.Any(op => op.CategoryID == 7)) //Mods
                            {
                                // Each option prints as its translated, upper-cased CategoryText
                                // key plus ":". When IsWhole is false, the ternary covers the
                                // whole concatenation, so a newline, the translated GroupingText
                                // key, ":" and the translated PortionText key follow. Epson
                                // printers wrap the whole line in big font.
                                strbuilder.AppendLine(RawPrinterHelper.AlignLeft + (printer.Type == (int)Constant.PrinterTypeOptions.Epson ? RawPrinterHelper.BigFontOn : string.Empty) +
                                    string.Join(Environment.NewLine,
                                    orderDetail.OptionList
                                        .Where(op => op.CategoryID == 7)
                                        .Select(op =>
                                        string.Concat(GetLanguageResource(op.CategoryText?.ToUpper() ?? string.Empty),
                                        ":",
                                        op.IsWhole ? string.Empty : string.Concat(Environment.NewLine, GetLanguageResource(op.GroupingText?.ToUpper() ?? string.Empty), ":") + POSUtils.GetLanguageResource(op.PortionText?.ToUpper() ?? string.Empty))
                                    )) + (printer.Type == (int)Constant.PrinterTypeOptions.Epson ? RawPrinterHelper.BigFontOff : string.Empty)
                                );
                            }

                            if (orderDetail.OptionList.Any(op => op.CategoryID == 8)) //Preps
                            {
                                strbuilder.AppendLine(RawPrinterHelper.AlignLeft + (printer.Type == (int)Constant.PrinterTypeOptions.Epson ? RawPrinterHelper.BigFontOn : string.Empty) +
                                    string.Join(Environment.NewLine,
                                    orderDetail.OptionList
                                        .Where(op => op.CategoryID == 8)
                                        .Select(op =>
                                        string.Concat(GetLanguageResource(op.CategoryText?.ToUpper() ?? string.Empty),
                                        ":",
                                        op.IsWhole ? string.Empty : string.Concat(Environment.NewLine, GetLanguageResource(op.GroupingText?.ToUpper() ?? string.Empty), ":") + POSUtils.GetLanguageResource(op.PortionText?.ToUpper() ?? string.Empty))
                                    )) + (printer.Type == (int)Constant.PrinterTypeOptions.Epson ? RawPrinterHelper.BigFontOff : string.Empty)
                                );
                            }

                            if (orderDetail.OptionList.Any(op => op.CategoryID == 9)) //Sizes category
                            {
                                // Sizes and sides also prefix a quantity above 1 as "n x ", and a
                                // negative Level with the translated NO. An option with Quantity 2
                                // and Level -1 therefore starts with "2 x " and then NO before its
                                // category text.
                                strbuilder.AppendLine(RawPrinterHelper.AlignLeft + (printer.Type == (int)Constant.PrinterTypeOptions.Epson ? RawPrinterHelper.BigFontOn : string.Empty) +
                                    string.Join(Environment.NewLine,
                                    orderDetail.OptionList
                                        .Where(op => op.CategoryID == 9)
                                        .Select(op =>
                                        string.Concat(op.Quantity > 1 ? $"{op.Quantity.ToString("n0")} x " : string.Empty,
                                        op.Level >= 0 ? string.Empty : $"{GetLanguageResource("NO")} ",
                                        GetLanguageResource(op.CategoryText?.ToUpper() ?? string.Empty),
                                        ":",
                                        op.IsWhole ? string.Empty : string.Concat(Environment.NewLine, GetLanguageResource(op.GroupingText?.ToUpper() ?? string.Empty), ":") + POSUtils.GetLanguageResource(op.PortionText?.ToUpper() ?? string.Empty))
                                    )) + (printer.Type == (int)Constant.PrinterTypeOptions.Epson ? RawPrinterHelper.BigFontOff : string.Empty)
                                );
                            }

                            if (orderDetail.OptionList.Any(op => op.CategoryID == 10)) //Sides
                            {
                                strbuilder.AppendLine(RawPrinterHelper.AlignLeft + (printer.Type == (int)Constant.PrinterTypeOptions.Epson ? RawPrinterHelper.BigFontOn : string.Empty) +
                                    string.Join(Environment.NewLine,
                                    orderDetail.OptionList
                                        .Where(op => op.CategoryID == 10)
                                        .Select(op =>
                                        string.Concat(op.Quantity > 1 ? $"{op.Quantity.ToString("n0")} x " : string.Empty,
                                        op.Level >= 0 ? string.Empty : $"{GetLanguageResource("NO")} ",
                                        GetLanguageResource(op.CategoryText?.ToUpper() ?? string.Empty),
                                        ":",
                                        op.IsWhole ? string.Empty : string.Concat(Environment.NewLine, GetLanguageResource(op.GroupingText?.ToUpper() ?? string.Empty), ":") + POSUtils.GetLanguageResource(op.PortionText?.ToUpper() ?? string.Empty))
                                    )) + (printer.Type == (int)Constant.PrinterTypeOptions.Epson ? RawPrinterHelper.BigFontOff : string.Empty)
                                );
                            }

                        }

                        //Weight details of items sold by weight.
                        if (orderDetail.IsByWeight && !string.IsNullOrEmpty(orderDetail.WeightDetails))
                        {
                            // Weight details print only for by-weight rows. GroupOrderDetails
                            // never merges those, so the text belongs to a single order line.
                            strbuilder.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.BigFontOn + orderDetail.WeightDetails + RawPrinterHelper.BigFontOff);

                        }

                        if (!string.IsNullOrWhiteSpace(orderDetail.ItemNotes))
                        {
                            // A merged row carries the first line's notes, which match every line
                            // in its group because differing notes prevent merging.
                            strbuilder.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.BigFontOn + orderDetail.ItemNotes + RawPrinterHelper.BigFontOff);
                        }

                        if (printer.OrderCoverPage)
                        {
                            // The table name is printed under each item only when this printer
                            // also prints a cover page.
                            strbuilder.AppendLine($"{currentOrder.TableName}");
                        }

                        if (printer.OrderDetailTicket)
                        {
                            // Each custom amount prints only when the store has a name set for
                            // that slot and the row's amount is positive. Merged rows show the
                            // summed amount.
                            if (POSUtils.CurrentSettings.Store.TipCustom1Name != null)
                            {
                                if (orderDetail.Custom1Amount > decimal.Zero)
                                {
                                    strbuilder.AppendLine(RawPrinterHelper.AlignLeft + $"{POSUtils.CurrentSettings.Store.TipCustom1Name}: {POSUtils.RenderCurrencyAmount(orderDetail.Custom1Amount, POSUtils.CurrentStore.CurrencySymbol)}");
                                }
                            }

                            if (POSUtils.CurrentSettings.Store.TipCustom2Name != null)
                            {
                                if (orderDetail.Custom2Amount > decimal.Zero)
                                {
                                    strbuilder.AppendLine(RawPrinterHelper.AlignLeft + $"{POSUtils.CurrentSettings.Store.TipCustom2Name}: {POSUtils.RenderCurrencyAmount(orderDetail.Custom2Amount, POSUtils.CurrentStore.CurrencySymbol)}");
                                }
                            }

                            if (POSUtils.CurrentSettings.Store.TipCustom3Name != null)
                            {
                                if (orderDetail.Custom3Amount > decimal.Zero)
                                {
                                    strbuilder.AppendLine(RawPrinterHelper.AlignLeft + $"{POSUtils.CurrentSettings.Store.TipCustom3Name}: {POSUtils.RenderCurrencyAmount(orderDetail.Custom3Amount, POSUtils.CurrentStore.CurrencySymbol)}");
                                }
                            }

                            if (POSUtils.CurrentSettings.Store.TipCustom4Name != null)
                            {
                                if (orderDetail.Custom4Amount > decimal.Zero)
                                {
                                    strbuilder.AppendLine(RawPrinterHelper.AlignLeft + $"{POSUtils.CurrentSettings.Store.TipCustom4Name}: {POSUtils.RenderCurrencyAmount(orderDetail.Custom4Amount, POSUtils.CurrentStore.CurrencySymbol)}");
                                }
                            }

                            // The discount line needs both a name and a positive amount. Merged
                            // rows never have a DiscountName, since a discount name prevents
                            // merging.
                            if (!string.IsNullOrEmpty(orderDetail.DiscountName) && orderDetail.Discount > 0)
                            {
                                strbuilder.AppendLine(RawPrinterHelper.AlignLeft + $"{POSUtils.GetLanguageResource("Message.Discount")}: {orderDetail.DiscountName}");
                            }

                            // The price override reason prints only with a positive override
                            // price.
                            if (!string.IsNullOrEmpty(orderDetail.PriceOverrideReason) && orderDetail.OverridePrice > 0)
                            {
                                strbuilder.AppendLine(RawPrinterHelper.AlignLeft + $"PRICE OVERRIDE: {orderDetail.PriceOverrideReason}");
                            }
                        }
                        // strEnd closes the item with the reprint banner and, for non-Epson
                        // printers, left alignment, and a separator line follows.
                        strbuilder.AppendLine(RawPrinterHelper.AlignLeft + strEnd);
                        strbuilder.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line); //Separator

                    }
                }

                //Cut the printer ticket
                if (RawPrinterHelper.CutFlag == "111")
                {
                    // The extra blank line is added only when the last item's CutFlag is exactly
                    // three markers, for example pickup, carry out and CutType 1 together. Four
                    // markers give "1111" and add nothing.
                    strbuilder.AppendLine();
                }

                // The margin is taken from this printer's own setting, not from the receipt
                // printer settings.
                string sMargin = RawPrinterHelper.LeftMargin(printer.LeftMargin);

                if (printer.Type == (int)Constant.PrinterTypeOptions.Epson)
                {
                    // Epson text gets a final CleanESCPOSCommands pass with the margin before
                    // printing.
                    strbuilder = CleanESCPOSCommands(strbuilder, sMargin);
                }
                // Each copy is sent as a separate print job of the same text, at most five after
                // the cap above.
                for (int x = 0; x < copies; x++)
                {
                    if (printer.Type == (int)Constant.PrinterTypeOptions.Epson)
                    {
                        // Epson printers receive the text through PrintDocument under a kitchen
                        // job title.
                        RawPrinterHelper.PrintDocument(strbuilder.ToString(), printer.Name, "ZenrilinPOS - KitchenReceipt");
                    }
                    else
                    {
                        string text =  sMargin + RawPrinterHelper.AlignCenter + RawPrinterHelper.BigFontOff + strbuilder?.ToString();
                        // The cut uses this printer's partial cut command with the extra true
                        // argument. Unlike the cashier reports, no configured line feed is added
                        // before it.
                        string cut = RawPrinterHelper.PartialCut(printer.Type, printer.PartialCutCommand, true);

                        // The margin, center alignment, big-font reset, ticket text and cut are
                        // passed together through ConvertLatinChars and sent as one raw string.
                        RawPrinterHelper.SendStringToPrinter(printer.Name,RawPrinterHelper.ConvertLatinChars(text + cut));
                    }
                }
            }

        }

        /// <summary>
        /// Posts a kitchen order as JSON to the shared KDS HTTP client when the store's system-wide
        /// UseKDS setting is on, and returns quietly otherwise. Any failure, including a
        /// non-success status that EnsureSuccessStatusCode turns into an exception, is written to
        /// the error log with its message only and not rethrown. Callers therefore cannot tell
        /// whether the order arrived.
        /// </summary>
        private static async Task SendOrderAsync(POS.Shared.Kds.KitchenOrder order)
        {
            try
            {
                if (!POSUtils.CurrentStore.SystemWideSettings.UseKDS)
                {
                    return;
                }
                // The relative path is resolved against the client's BaseAddress, so that must be
                // set on KdsHelper.kds_httpClient before any order is sent.
                var response = await KdsHelper.kds_httpClient.PostAsJsonAsync("/api/orders", order);
                response.EnsureSuccessStatusCode();
            }
            catch (Exception ex)
            {
                // Only the exception message goes to the log, prefixed with the method name. The
                // stack trace and the order contents are not recorded.
                POSUtils.ErrorLog("PrintHelper.SendOrderAsync\n\r" + ex.Message);
            }
        }
    }
}
