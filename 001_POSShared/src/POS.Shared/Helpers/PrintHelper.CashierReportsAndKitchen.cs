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
using zen = POSBusiness.Helpers.POSUtils;
using static POSBusiness.Helpers.POSUtils;

namespace POS.Shared.Helpers
{
    public partial class PrintHelper
    {
        public static string PrintCashierOutReport(POSBusiness.SystemSetup.POSCashier log)
        {
            if (string.IsNullOrEmpty(zen.CurrentPrinters.ReceiptPrinterName) ||
                zen.CurrentPrinters.ReceiptPrinterName == "NONE")
            {
                return string.Empty;
            }

            RawPrinterHelper.SetPrinterType(zen.CurrentPrinters.ReceiptPrinterName);
            RawPrinterHelper.SetDefaults(zen.CurrentPrinters.ReceiptPrinterType);

            int lineLength = RawPrinterHelper.line.Length;
            StringBuilder strbuilder = new StringBuilder();
            string s;

            if (!log.IsStaffBank)
            {
                s = zen.GetLanguageResource("CashierClosingReport");
            }
            else
            {
                s = zen.GetLanguageResource("StaffBankClosingReport");
            }

            strbuilder.AppendLine(RawPrinterHelper.AlignCenter + zen.CurrentSettings.Store.StoreAddress);
            strbuilder.AppendLine(zen.CurrentSettings.Store.City + ", " + zen.CurrentSettings.Store.State + " " + zen.CurrentSettings.Store.PostalCode);
            strbuilder.AppendLine();
            strbuilder.AppendLine(RawPrinterHelper.AlignCenter + RawPrinterHelper.BigFontOn + s + RawPrinterHelper.BigFontOff);
            strbuilder.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);
            strbuilder.AppendLine($"{zen.GetLanguageResource("ReportNumber")}: {log.ReportNumber}");
            strbuilder.AppendLine($"{zen.GetLanguageResource("StartedBy")}: {log.EmployeeLogInFullName}");
            strbuilder.AppendLine($"{zen.GetLanguageResource("Station")} #: {log.StationId}");
            strbuilder.AppendLine($"{zen.GetLanguageResource("LogInDate")}: {log.CashierLogInDate.Value.ToString("g")}");
            strbuilder.AppendLine($"{zen.GetLanguageResource("LogOutDate")}: {log.CashierLogOutDate.Value.ToString("g")}");
            strbuilder.AppendLine($"{zen.GetLanguageResource("ClosedBy")}: {log.EmployeeLogOutFullName}");
            strbuilder.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);

            string opening = zen.GetLanguageResource("RegisterStartAmount") + ":";
            strbuilder.AppendLine($"{opening}{log.StartingAmount.ToString("n2").PadLeft(lineLength - opening.Length)}");

            string total = zen.GetLanguageResource("TotalFromActivities") + ":";
            decimal grand = log.GrandTotalFromPayments;
            strbuilder.AppendLine($"{total}{grand.ToString("n2").PadLeft(lineLength - total.Length)}");

            decimal AR = log.TotalAR_Cash + log.TotalARChecks + log.TotalARCreditCards;
            if (AR > 0)
            {
                string cred = zen.GetLanguageResource("AccountReceivablePayments") + ":";
                strbuilder.AppendLine($"{cred}{AR.ToString("n2").PadLeft(lineLength - cred.Length)}");
            }

            string outP = zen.GetLanguageResource("PayOuts") + ":";
            strbuilder.AppendLine($"{outP}{(log.TotalPayOuts * -1).ToString("n2").PadLeft(lineLength - outP.Length)}");

            string refu = zen.GetLanguageResource("ReportRefunds") + ":";
            strbuilder.AppendLine($"{refu}{(log.TotalRefunds * -1).ToString("n2").PadLeft(lineLength - refu.Length)}");

            if (log.TotalCashDrawerIn > 0)
            {
                string manCashIn = zen.GetLanguageResource("ManualCashDrawerIns") + ":";
                strbuilder.AppendLine($"{manCashIn}{log.TotalCashDrawerIn.ToString("n2").PadLeft(lineLength - manCashIn.Length)}");
            }

            if (log.TotalCashDrawerOut > 0)
            {
                string manCashOut = zen.GetLanguageResource("ManualCashDrawerOuts") + ":";
                strbuilder.AppendLine($"{manCashOut}{(log.TotalCashDrawerOut * -1).ToString("n2").PadLeft(lineLength - manCashOut.Length)}");
            }

            string regis = zen.GetLanguageResource("NetFromRegister") + ":";
            strbuilder.AppendLine().AppendLine($"{regis}{log.TotalMoneyExpected.ToString("n2").PadLeft(lineLength - regis.Length)}");

            string cash = zen.GetPaymentMethodName(1, true) + ":";
            decimal pCash = log.TotalCash;
            strbuilder.AppendLine().AppendLine($"{cash}{pCash.ToString("n2").PadLeft(lineLength - cash.Length)}");

            //22 - Consider AR - Checks when total of checks
            if (log.TotalChecks > 0 || log.TotalARChecks > 0)
            {
                string checc = zen.GetPaymentMethodName(2, true) + ":";
                decimal pCheck = log.TotalChecks + log.TotalARChecks;
                strbuilder.AppendLine($"{checc}{pCheck.ToString("n2").PadLeft(lineLength - checc.Length)}");
            }

            //23 - Add all the amounts to the total cards.
            string card = zen.GetLanguageResource("TotalCards") + ":";
            decimal pCard = log.TotalCreditCards + log.TotalARCreditCards;
            strbuilder.AppendLine($"{card}{pCard.ToString("n2").PadLeft(lineLength - card.Length)}");

            string strLabel = string.Empty;
            if (log.TotalChargeAccount > 0)
            {
                strLabel = zen.GetPaymentMethodName(7, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalChargeAccount.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }

            if (log.TotalEBT > 0)
            {
                strLabel = zen.GetPaymentMethodName(6, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalEBT.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }

            if (log.TotalCustom0 > 0)
            {
                strLabel = zen.GetPaymentMethodName(8, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalCustom0.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }

            if (log.TotalCustom1 > 0)
            {
                strLabel = zen.GetPaymentMethodName(9, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalCustom1.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }

            if (log.TotalCustom2 > 0)
            {
                strLabel = zen.GetPaymentMethodName(10, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalCustom2.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }

            if (log.TotalCustom3 > 0)
            {
                strLabel = zen.GetPaymentMethodName(11, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalCustom3.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }

            if (log.TotalCustom4 > 0)
            {
                strLabel = zen.GetPaymentMethodName(12, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalCustom4.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }

            if (log.TotalCustom5 > 0)
            {
                strLabel = zen.GetPaymentMethodName(13, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalCustom5.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }

            if (log.TotalCustom6 > 0)
            {
                strLabel = zen.GetPaymentMethodName(14, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalCustom6.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }

            if (log.TotalCustom7 > 0)
            {
                strLabel = zen.GetPaymentMethodName(15, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalCustom7.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }

            if (log.TotalCustom8 > 0)
            {
                strLabel = zen.GetPaymentMethodName(16, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalCustom8.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }

            if (log.TotalCustom9 > 0)
            {
                strLabel = zen.GetPaymentMethodName(17, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalCustom9.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }

            if (log.TotalCustom10 > 0)
            {
                strLabel = zen.GetPaymentMethodName(18, true) + ":";

                strbuilder.AppendLine($"{strLabel}{log.TotalCustom10.ToString("n2").PadLeft(lineLength - strLabel.Length)}");
            }


            if (AR > 0)
            {
                strbuilder.AppendLine().AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);
                strbuilder.AppendLine(RawPrinterHelper.AlignLeft + zen.GetLanguageResource("AccountsReceivablePaymentsBreakDown"));
                strbuilder.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);

                if (log.TotalAR_Cash > 0)
                {
                    string arCash = zen.GetLanguageResource("TotalCash") + ":";
                    strbuilder.AppendLine($"{arCash}{log.TotalAR_Cash.ToString("n2").PadLeft(lineLength - arCash.Length)}");
                }

                if (log.TotalARChecks > 0)
                {
                    string arCheks = zen.GetLanguageResource("TotalChecks") + ":";
                    strbuilder.AppendLine($"{arCheks}{log.TotalARChecks.ToString("n2").PadLeft(lineLength - arCheks.Length)}");
                }

                if (log.TotalARCreditCards > 0)
                {
                    string arCards = zen.GetLanguageResource("TotalCards") + ":";
                    strbuilder.AppendLine($"{arCards}{log.TotalARCreditCards.ToString("n2").PadLeft(lineLength - arCards.Length)}");
                }

                strbuilder.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);
            }

            string cashe = zen.GetLanguageResource("TotalOnHand") + ":";
            strbuilder.AppendLine().AppendLine($"{cashe}{log.TotalMoneyOnHand.ToString("n2").PadLeft(lineLength - cashe.Length)}");

            string startin = zen.GetLanguageResource("CashToWithdraw") + ":";
            decimal withdra = log.TotalCash - log.StartingAmount;
            strbuilder.AppendLine().AppendLine($"{startin}{withdra.ToString("n2").PadLeft(lineLength - startin.Length)}");

            if (log.TotalTax1 > 0)
            {
                strbuilder.AppendLine().AppendLine($"{zen.GetTaxName(1)}: {log.TotalTax1.ToString("n2")}");
            }
            if (log.TotalTax2 > 0)
            {
                strbuilder.AppendLine().AppendLine($"{zen.GetTaxName(2)}: {log.TotalTax2.ToString("n2")}");
            }
            if (log.TotalTax3 > 0)
            {
                strbuilder.AppendLine().AppendLine($"{zen.GetTaxName(3)}: {log.TotalTax3.ToString("n2")}");
            }
            if (log.TotalTax4 > 0)
            {
                strbuilder.AppendLine().AppendLine($"{zen.GetTaxName(4)}: {log.TotalTax4.ToString("n2")}");
            }

            if (log.DiscrepancyAmount != 0)
            {
                string descp = log.DiscrepancyAmount > 0 ? zen.GetLanguageResource("RegisterOver") + ":" : zen.GetLanguageResource("RegisterShort") + ":";
                strbuilder.AppendLine().AppendLine($"{RawPrinterHelper.EmphasizedOn}{descp}{log.DiscrepancyAmount.ToString("n2").PadLeft(lineLength - descp.Length)}{RawPrinterHelper.EmphasizedOff}");
                strbuilder.AppendLine().AppendLine(log.DiscrepancyReason);
            }

            if (log.TotalGratuities > 0)
            {
                strbuilder.AppendLine(GratuitySummary_orig(log));
            }

            if (log.TotalGiftCardRedemptions > 0)
            {
                strbuilder.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);
                strbuilder.AppendLine(RawPrinterHelper.AlignCenter + zen.GetLanguageResource("GiftCardRedemptions"));
                strbuilder.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);

                string strTotal = zen.GetLanguageResource("Total") + ":";
                strbuilder.AppendLine($"{strTotal}{log.TotalGiftCardRedemptions.ToString("n2").PadLeft(lineLength - strTotal.Length)}");
            }

            strbuilder.AppendLine().AppendLine($"{RawPrinterHelper.AlignCenter}{zen.GetLanguageResource("Printed")} {System.DateTime.Now.ToString("g")}");

            string sMargin = RawPrinterHelper.LeftMargin(zen.CurrentPrinters.ReceiptLeftMargin);

            if (zen.CurrentPrinters.ReceiptPrinterType == 6)
            {
                strbuilder = CleanESCPOSCommands(strbuilder, sMargin);
            }

            if (zen.CurrentPrinters.ReceiptPrinterType == 6)
            {
                RawPrinterHelper.PrintDocument(strbuilder.ToString(), zen.CurrentPrinters.ReceiptPrinterName, "ZenrilinPOS - CashierOutReport");
            }
            else
            {

                RawPrinterHelper.SendStringToPrinter(zen.CurrentPrinters.ReceiptPrinterName, RawPrinterHelper.ConvertLatinChars(sMargin +
            RawPrinterHelper.AlignCenter + RawPrinterHelper.BigFontOff + strbuilder?.ToString() + RawPrinterHelper.LineFeed(zen.CurrentPrinters.ReceiptPrinterLineFeed) + RawPrinterHelper.PartialCut(zen.CurrentPrinters.ReceiptPrinterType, zen.CurrentPrinters.ReceiptPartialCutCommand)));
            }
            return strbuilder.ToString();
        }

        public static void PrintCashierInReport(POSBusiness.SystemSetup.POSCashier log)
        {
            if (string.IsNullOrEmpty(zen.CurrentPrinters.ReceiptPrinterName) ||
                zen.CurrentPrinters.ReceiptPrinterName == "NONE")
            {
                return;
            }

            RawPrinterHelper.SetPrinterType(zen.CurrentPrinters.ReceiptPrinterName);
            RawPrinterHelper.SetDefaults(zen.CurrentPrinters.ReceiptPrinterType);

            int lineLength = RawPrinterHelper.line.Length;
            StringBuilder strbuilder = new StringBuilder();

            string s;

            if (!log.IsStaffBank)
            {
                s = zen.GetLanguageResource("CashierIn");
            }
            else
            {
                s = zen.GetLanguageResource("StaffBankStartingReport");
            }

            strbuilder.AppendLine(RawPrinterHelper.AlignCenter + s);
            strbuilder.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);
            strbuilder.AppendLine($"{zen.GetLanguageResource("StartedBy")}: {log.EmployeeLogInFullName}");
            strbuilder.AppendLine($"{zen.GetLanguageResource("Station")} #: {log.StationId}");
            strbuilder.AppendLine($"{zen.GetLanguageResource("LogInDate")}: {log.CashierLogInDate.Value.ToString("g")}");

            strbuilder.AppendLine(MoneyCount(log.AdditionalCash));

            string opening = zen.GetLanguageResource("RegisterStartAmount") + ":";
            strbuilder.AppendLine($"{opening}{log.StartingAmount.ToString("n2").PadLeft(lineLength - opening.Length)}");

            string sMargin = RawPrinterHelper.LeftMargin(zen.CurrentPrinters.ReceiptLeftMargin);

            if (zen.CurrentPrinters.ReceiptPrinterType == 6)
            {
                strbuilder = CleanESCPOSCommands(strbuilder, sMargin);
            }

            if (zen.CurrentPrinters.ReceiptPrinterType == 6)
            {
                RawPrinterHelper.PrintDocument(strbuilder.ToString(), zen.CurrentPrinters.ReceiptPrinterName, "ZenrilinPOS - CashierInReport");
            }
            else
            {
                RawPrinterHelper.SendStringToPrinter(zen.CurrentPrinters.ReceiptPrinterName, RawPrinterHelper.ConvertLatinChars(sMargin +
            RawPrinterHelper.AlignCenter + RawPrinterHelper.BigFontOff + strbuilder?.ToString() + RawPrinterHelper.LineFeed(zen.CurrentPrinters.ReceiptPrinterLineFeed) + RawPrinterHelper.PartialCut(zen.CurrentPrinters.ReceiptPrinterType, zen.CurrentPrinters.ReceiptPartialCutCommand)));
            }
        }

        public static List<GroupedItem> GroupOrderDetails(POSBusiness.Operation.POSOrder currentOrder)
        {
            List<GroupedItem> groupedItems = new List<GroupedItem>();

            if (currentOrder?.OrderDetailsList == null)
            {
                return groupedItems;
            }

            var groupedRegularItems = currentOrder.OrderDetailsList
                .Where(od => od.Status == 1)
                .ToList();

            foreach (var group in groupedRegularItems.GroupBy(od => od.ItemName))
            {
                var hasOptions = group.Any(i => i.OptionList != null && i.OptionList.Any());
                var hasByWeightItems = group.Any(i => i.IsByWeight);
                var hasDiscountItems = group.Any(i => !string.IsNullOrEmpty(i.DiscountName));
                var hasDifferentNotes = group.Select(i => (i.ItemNotes, i.PickUp, i.PickupTime, i.IsCarryOut)).Distinct().Count() > 1;
                
                if (hasOptions || hasByWeightItems || hasDiscountItems || hasDifferentNotes)
                {
                    // If items have options, are by weight items, have a discount or differ in notes or pickup, don't group them
                    foreach (var item in group)
                    {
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

            return groupedItems;
        }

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

                RawPrinterHelper.SetPrinterType(printer.Name);
                RawPrinterHelper.SetDefaults(printer.Type);

                int lineLength = RawPrinterHelper.line.Length;
                StringBuilder strbuilder = new StringBuilder();

                //Print the Cover ticket.
                if (printer.OrderCoverPage)
                {
                    strbuilder.AppendLine();
                    strbuilder.AppendLine();
                    strbuilder.AppendLine();
                    strbuilder.AppendLine();
                    strbuilder.AppendLine($"{currentOrder.OrderDate.ToString("F")} {ZenrilinPrincipal.CurrentIdentity.EmployeeFullName}");
                    strbuilder.AppendLine(RawPrinterHelper.BigFontOn + zen.CurrentSettings.Store.StoreName + RawPrinterHelper.BigFontOff);
                    strbuilder.AppendLine();
                    strbuilder.AppendLine($"{zen.GetLanguageResource("ABBREV.ORDER")} {zen.GetLanguageResource("BaconLabel").Replace(":", String.Empty)} # {currentOrder.BaconNumber}");
                    strbuilder.AppendLine();
                    strbuilder.AppendLine($"{zen.GetLanguageResource("ORDER SRC")}: {currentOrder.OrderSrcText}");
                    strbuilder.AppendLine();
                    strbuilder.AppendLine($"{zen.GetLanguageResource("ABBREV.ORDER")} #{currentOrder.OrderNumber}");
                    strbuilder.AppendLine();
                    strbuilder.AppendLine($"{zen.GetLanguageResource("SERVER")}: {currentOrder.EmployeeName}");//SERVER
                    strbuilder.AppendLine();
                    strbuilder.AppendLine($"{zen.GetLanguageResource("OrderType")}: {zen.GetOrderTypeName(currentOrder.OrderType)}"); //ORDER TYPE
                    strbuilder.AppendLine();


                    if (!string.IsNullOrEmpty(currentOrder.CustomerName))
                    {

                        strbuilder.AppendLine($"{zen.GetLanguageResource("NAME")}: {currentOrder.CustomerName}");//NAME
                        strbuilder.AppendLine();

                    }

                    if (currentOrder.OrderType == POSBusiness.Operation.OrderType.Delivery)
                    {

                        strbuilder.AppendLine($"{zen.GetLanguageResource("PHONE").ToUpper()}: {currentOrder.CustomerPhoneNumber}");//Phone
                        strbuilder.AppendLine();
                    }
                    else
                    {
                        if (currentOrder.OrderDetailsList.Any(p => p.LongDistanceType == 3))
                        {
                            strbuilder.AppendLine($"Long Distance: Pickup");
                            strbuilder.AppendLine();
                        }
                    }

                    if (currentOrder.OrderType == POSBusiness.Operation.OrderType.Delivery)
                    {
                        strbuilder.AppendLine($"{zen.GetLanguageResource("ADDRESS")}: {currentOrder.CustomerAddress}");//Address
                        strbuilder.AppendLine();

                    }

                    if (!string.IsNullOrEmpty(currentOrder.Notes))
                    {
                        strbuilder.AppendLine($"{zen.GetLanguageResource("ORDER Notes")}: {currentOrder.Notes}");
                        strbuilder.AppendLine();
                    }

                    strbuilder.AppendLine();
                    strbuilder.AppendLine($"{zen.GetLanguageResource("COVERS")}: {currentOrder.TotalGuests.ToString()}");
                    strbuilder.AppendLine();
                }


                var groupedItems = GroupOrderDetails(currentOrder);

                //Print the detail tickets.
                if (printer.OrderDetailTicket)
                {
                    foreach (var orderDetail in groupedItems.Where(o => o.ParentItemID == null && o.Status == (int)Constant.OrderStatus.Normal))
                    {
                        string strEnd = "";

                        if (string.IsNullOrEmpty(orderDetail.ItemName)) continue;
                        else
                        {
                            string strStart = "";

                            if (isReprint)
                            {
                                strStart += "> > > REPRINT < < <" + Environment.NewLine;
                                strEnd += Environment.NewLine + "> > > REPRINT < < <" + Environment.NewLine;
                            }

                            strbuilder.AppendLine();
                            if (printer.Type == (int)Constant.PrinterTypeOptions.Epson)
                            {
                                strbuilder = CleanESCPOSCommands(strbuilder, RawPrinterHelper.LeftMargin(printer.LeftMargin));
                            }
                            else
                            {
                                strStart += RawPrinterHelper.AlignCenter;
                                strEnd += RawPrinterHelper.AlignLeft;

                            }

                            RawPrinterHelper.CutFlag = string.Empty;

                            strbuilder.AppendLine($"{strStart}{RawPrinterHelper.EmphasizedOn}{RawPrinterHelper.BigFontOn}{orderDetail.ItemName}{RawPrinterHelper.BigFontOff}{RawPrinterHelper.EmphasizedOff}");
                        }

                        var pickedLongDistance = groupedItems.Count(o => o.ParentItemID == null && o.LongDistanceType == (int)Constant.LongDistanceTypes.Pickup && o.Status == (int)Constant.OrderStatus.Normal) > 0;
                        if (pickedLongDistance && orderDetail.LongDistanceType == (int)Constant.LongDistanceTypes.Pickup)
                        {
                            strbuilder.AppendLine((char)27 + "!" + (char)8 + "COUNTER ITEM" + (char)27 + "!" + (char)0);
                            RawPrinterHelper.CutFlag += "1";
                        }

                        if (orderDetail.PickUp)
                        {
                            strbuilder.AppendLine((char)27 + "!" + (char)8 + "PKUP TIME: " + orderDetail.PickupTime + (char)27 + "!" + (char)0);
                            RawPrinterHelper.CutFlag += "1";

                        }

                        if (orderDetail.IsCarryOut)
                        {
                            strbuilder.AppendLine((char)27 + "!" + (char)8 + "CARRY OUT" + (char)27 + "!" + (char)0);
                            RawPrinterHelper.CutFlag += "1";

                        }

                        //In case we need to change the cut type for one specific ticket.
                        if (orderDetail.CutType == 1)
                        {
                            RawPrinterHelper.CutFlag += "1";
                        }



                        if (orderDetail.OptionList != null)
                        {

                            if (orderDetail.OptionList.Any(op => op.CategoryID == 7)) //Mods
                            {
                                strbuilder.AppendLine(RawPrinterHelper.AlignLeft + (printer.Type == (int)Constant.PrinterTypeOptions.Epson ? RawPrinterHelper.BigFontOn : string.Empty) +
                                    string.Join(Environment.NewLine,
                                    orderDetail.OptionList
                                        .Where(op => op.CategoryID == 7)
                                        .Select(op =>
                                        string.Concat(GetLanguageResource(op.CategoryText?.ToUpper() ?? string.Empty),
                                        ":",
                                        op.IsWhole ? string.Empty : string.Concat(Environment.NewLine, GetLanguageResource(op.GroupingText?.ToUpper() ?? string.Empty), ":") + zen.GetLanguageResource(op.PortionText?.ToUpper() ?? string.Empty))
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
                                        op.IsWhole ? string.Empty : string.Concat(Environment.NewLine, GetLanguageResource(op.GroupingText?.ToUpper() ?? string.Empty), ":") + zen.GetLanguageResource(op.PortionText?.ToUpper() ?? string.Empty))
                                    )) + (printer.Type == (int)Constant.PrinterTypeOptions.Epson ? RawPrinterHelper.BigFontOff : string.Empty)
                                );
                            }

                            if (orderDetail.OptionList.Any(op => op.CategoryID == 9)) //Sizes category
                            {
                                strbuilder.AppendLine(RawPrinterHelper.AlignLeft + (printer.Type == (int)Constant.PrinterTypeOptions.Epson ? RawPrinterHelper.BigFontOn : string.Empty) +
                                    string.Join(Environment.NewLine,
                                    orderDetail.OptionList
                                        .Where(op => op.CategoryID == 9)
                                        .Select(op =>
                                        string.Concat(op.Quantity > 1 ? $"{op.Quantity.ToString("n0")} x " : string.Empty,
                                        op.Level >= 0 ? string.Empty : $"{GetLanguageResource("NO")} ",
                                        GetLanguageResource(op.CategoryText?.ToUpper() ?? string.Empty),
                                        ":",
                                        op.IsWhole ? string.Empty : string.Concat(Environment.NewLine, GetLanguageResource(op.GroupingText?.ToUpper() ?? string.Empty), ":") + zen.GetLanguageResource(op.PortionText?.ToUpper() ?? string.Empty))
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
                                        op.IsWhole ? string.Empty : string.Concat(Environment.NewLine, GetLanguageResource(op.GroupingText?.ToUpper() ?? string.Empty), ":") + zen.GetLanguageResource(op.PortionText?.ToUpper() ?? string.Empty))
                                    )) + (printer.Type == (int)Constant.PrinterTypeOptions.Epson ? RawPrinterHelper.BigFontOff : string.Empty)
                                );
                            }

                        }

                        //Weight details of items sold by weight.
                        if (orderDetail.IsByWeight && !string.IsNullOrEmpty(orderDetail.WeightDetails))
                        {
                            strbuilder.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.BigFontOn + orderDetail.WeightDetails + RawPrinterHelper.BigFontOff);

                        }

                        if (!string.IsNullOrWhiteSpace(orderDetail.ItemNotes))
                        {
                            strbuilder.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.BigFontOn + orderDetail.ItemNotes + RawPrinterHelper.BigFontOff);
                        }

                        if (printer.OrderCoverPage)
                        {
                            strbuilder.AppendLine($"{currentOrder.TableName}");
                        }

                        if (printer.OrderDetailTicket)
                        {
                            if (zen.CurrentSettings.Store.TipCustom1Name != null)
                            {
                                if (orderDetail.Custom1Amount > decimal.Zero)
                                {
                                    strbuilder.AppendLine(RawPrinterHelper.AlignLeft + $"{zen.CurrentSettings.Store.TipCustom1Name}: {POSBusiness.Helpers.POSUtils.RenderCurrencyAmount(orderDetail.Custom1Amount, zen.CurrentStore.CurrencySymbol)}");
                                }
                            }

                            if (zen.CurrentSettings.Store.TipCustom2Name != null)
                            {
                                if (orderDetail.Custom2Amount > decimal.Zero)
                                {
                                    strbuilder.AppendLine(RawPrinterHelper.AlignLeft + $"{zen.CurrentSettings.Store.TipCustom2Name}: {POSBusiness.Helpers.POSUtils.RenderCurrencyAmount(orderDetail.Custom2Amount, zen.CurrentStore.CurrencySymbol)}");
                                }
                            }

                            if (zen.CurrentSettings.Store.TipCustom3Name != null)
                            {
                                if (orderDetail.Custom3Amount > decimal.Zero)
                                {
                                    strbuilder.AppendLine(RawPrinterHelper.AlignLeft + $"{zen.CurrentSettings.Store.TipCustom3Name}: {POSBusiness.Helpers.POSUtils.RenderCurrencyAmount(orderDetail.Custom3Amount, zen.CurrentStore.CurrencySymbol)}");
                                }
                            }

                            if (zen.CurrentSettings.Store.TipCustom4Name != null)
                            {
                                if (orderDetail.Custom4Amount > decimal.Zero)
                                {
                                    strbuilder.AppendLine(RawPrinterHelper.AlignLeft + $"{zen.CurrentSettings.Store.TipCustom4Name}: {POSBusiness.Helpers.POSUtils.RenderCurrencyAmount(orderDetail.Custom4Amount, zen.CurrentStore.CurrencySymbol)}");
                                }
                            }

                            if (!string.IsNullOrEmpty(orderDetail.DiscountName) && orderDetail.Discount > 0)
                            {
                                strbuilder.AppendLine(RawPrinterHelper.AlignLeft + $"{POSBusiness.Helpers.POSUtils.GetLanguageResource("Message.Discount")}: {orderDetail.DiscountName}");
                            }

                            if (!string.IsNullOrEmpty(orderDetail.PriceOverrideReason) && orderDetail.OverridePrice > 0)
                            {
                                strbuilder.AppendLine(RawPrinterHelper.AlignLeft + $"PRICE OVERRIDE: {orderDetail.PriceOverrideReason}");
                            }
                        }
                        strbuilder.AppendLine(RawPrinterHelper.AlignLeft + strEnd);
                        strbuilder.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line); //Separator

                    }
                }

                //Cut the printer ticket
                if (RawPrinterHelper.CutFlag == "111")
                {
                    strbuilder.AppendLine();
                }

                string sMargin = RawPrinterHelper.LeftMargin(printer.LeftMargin);

                if (printer.Type == (int)Constant.PrinterTypeOptions.Epson)
                {
                    strbuilder = CleanESCPOSCommands(strbuilder, sMargin);
                }
                for (int x = 0; x < copies; x++)
                {
                    if (printer.Type == (int)Constant.PrinterTypeOptions.Epson)
                    {
                        RawPrinterHelper.PrintDocument(strbuilder.ToString(), printer.Name, "ZenrilinPOS - KitchenReceipt");
                    }
                    else
                    {
                        string text =  sMargin + RawPrinterHelper.AlignCenter + RawPrinterHelper.BigFontOff + strbuilder?.ToString();
                        string cut = RawPrinterHelper.PartialCut(printer.Type, printer.PartailCutCommand, true);

                        RawPrinterHelper.SendStringToPrinter(printer.Name,RawPrinterHelper.ConvertLatinChars(text + cut));
                    }
                }
            }

        }

        private static async Task SendOrderAsync(POS.Shared.Kds.KitchenOrder order)
        {
            try
            {
                if (!zen.CurrentStore.SystemWideSettings.UseKDS)
                {
                    return;
                }
                var response = await KdsHelper.kds_httpClient.PostAsJsonAsync("/api/orders", order);
            }
            catch
            {
            }
        }
    }
}
