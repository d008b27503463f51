/*
 * Builds and prints receipt-printer output: a time card slip, a balance split, arbitrary text and
 * a driver dispatch report, plus two text builders for a gratuity summary and a money count. Each
 * print method returns early when no receipt printer name is configured or it is "NONE". Each then
 * calls RawPrinterHelper.SetPrinterType and SetDefaults before anything else. A Windows-type
 * printer gets the plain text through PrintDocument with a job title. Any other type gets a raw
 * string wrapped in left margin, alignment, line feed and partial-cut codes, run through
 * ConvertLatinChars and sent with SendStringToPrinter.
 */
using POSBusiness.Helpers;
using POSBusiness.Security;
using POSBusiness.SystemSetup;
using System.Linq;
using System.Text;

namespace POS.Shared.Helpers;

public partial class PrintHelper
{
    /// <summary>
    /// Prints a slip for the given time card. Store header, labels and the employee name come from
    /// the current settings, language resources and the signed-in identity, not from the card
    /// itself. The method has no try/catch, so an exception from padding or lookups reaches the
    /// caller.
    /// </summary>
    public static void PrintTimeCardSlip(POSBusiness.SystemSetup.POSTimeCard timeCard)
    {
        // An empty, null or "NONE" printer name means receipt printing is off, so nothing is built
        // or sent.
        if (string.IsNullOrEmpty(POSUtils.CurrentPrinters.ReceiptPrinterName) || POSUtils.CurrentPrinters.ReceiptPrinterName == "NONE") return;

        // Printer type and defaults are set before RawPrinterHelper.line is read on the next
        // lines, so the width used for padding is read after this setup.
        RawPrinterHelper.SetPrinterType(POSUtils.CurrentPrinters.ReceiptPrinterName);
        RawPrinterHelper.SetDefaults(POSUtils.CurrentPrinters.ReceiptPrinterType);

        // Right-aligned values are padded to this width minus their label length. PadLeft throws
        // ArgumentOutOfRangeException if a label is longer than the line, and returns the value
        // unchanged when the value is already wider than the padding.
        var lineLength = RawPrinterHelper.line.Length;
        var strb = new StringBuilder();
        //Create Header
        strb.AppendLine(POSUtils.CurrentSettings.Store.StoreName);
        strb.AppendLine(POSUtils.CurrentSettings.Store.StoreAddress);
        strb.AppendLine($"{POSUtils.CurrentSettings.Store.City}, {POSUtils.CurrentSettings.Store.State} {POSUtils.CurrentSettings.Store.PostalCode}");
        strb.AppendLine(POSUtils.CurrentSettings.Store.PhoneNumber).AppendLine();


        strb.AppendLine(POSUtils.GetLanguageResource("TimeCardSlip")).AppendLine();
        strb.AppendLine(RawPrinterHelper.line);

        // The name is that of the currently signed-in identity, not a field of timeCard. With a
        // 42-character line and a label of 8 characters, the name is left-padded to 34 characters
        // and follows the label and colon.
        strb.AppendLine($"{POSUtils.GetLanguageResource("Employee")}:{ZenrilinPrincipal.CurrentIdentity.EmployeeFullName.PadLeft(lineLength - POSUtils.GetLanguageResource("Employee").Length)}");
        strb.AppendLine($"{POSUtils.GetLanguageResource("TimeIn")}:{timeCard.ClockInDate.ToString().PadLeft(lineLength - POSUtils.GetLanguageResource("TimeIn").Length)}");
        strb.AppendLine($"{POSUtils.GetLanguageResource("TimeOut")}:{timeCard.ClockOutDate.ToString().PadLeft(lineLength - POSUtils.GetLanguageResource("TimeOut").Length)}");

        strb.AppendLine(RawPrinterHelper.line).AppendLine();

        // The break summary text is printed as-is and only when non-empty.
        if (!string.IsNullOrEmpty(timeCard.BreakSummary))
            strb.AppendLine($"{timeCard.BreakSummary}").AppendLine();

        // The tips row depends on the signed-in identity's ReportTips flag, not on whether
        // TotalTips is zero. It uses RawPrinterHelper.DEC_FORMAT for the number.
        if(ZenrilinPrincipal.CurrentIdentity.ReportTips)
            strb.AppendLine($"{POSUtils.GetLanguageResource("TipsReported")}:{timeCard.TotalTips.ToString(RawPrinterHelper.DEC_FORMAT).PadLeft(lineLength - POSUtils.GetLanguageResource("TipsReported").Length)}").AppendLine();

        strb.AppendLine($"{POSUtils.GetLanguageResource("TotalHours")}:{timeCard.TotalTime.ToString().PadLeft(lineLength - POSUtils.GetLanguageResource("TotalHours").Length)}").AppendLine();

        // The net-hours row is gated on BreakSummary being non-empty, not on TimeBreakList having
        // entries. An empty list sums to zero, so the row would repeat TotalTime.
        if (!string.IsNullOrEmpty(timeCard.BreakSummary))
        {
            // Adds up the TotalTime of every break entry so it can be subtracted from the card's
            // total.
            var totalBreakTime = timeCard.TimeBreakList.Sum(b => b.TotalTime);
            strb.AppendLine($"{POSUtils.GetLanguageResource("TotalHoursMinusBreakTime")}:{(timeCard.TotalTime - totalBreakTime).ToString().PadLeft(lineLength - POSUtils.GetLanguageResource("TotalHoursMinusBreakTime").Length)}").AppendLine();
        }

        // The Windows path sends the text with no alignment or cut codes, since PrintDocument
        // takes plain text and a document title.
        if (POSUtils.CurrentPrinters.ReceiptPrinterType == (int)ReceiptPrinterType.Windows)
        {
            RawPrinterHelper.PrintDocument(strb.ToString(), POSUtils.CurrentPrinters.ReceiptPrinterName, "ZenrilinPOS - TimeCardSlip");
        }
        else
        {
            // Order matters for the raw path: margin and center alignment come before the text,
            // and the line feed comes before the partial cut so the last line clears the cutter.
            var ms = $"{RawPrinterHelper.LeftMargin(POSUtils.CurrentPrinters.ReceiptLeftMargin)}{RawPrinterHelper.AlignCenter}{strb}{RawPrinterHelper.LineFeed(POSUtils.CurrentPrinters.ReceiptPrinterLineFeed)}" +
                         $"{RawPrinterHelper.PartialCut(POSUtils.CurrentPrinters.ReceiptPrinterType, POSUtils.CurrentPrinters.ReceiptPartialCutCommand)}";

            // ConvertLatinChars is applied to the whole raw string, control codes included, just
            // before sending.
            RawPrinterHelper.SendStringToPrinter(POSUtils.CurrentPrinters.ReceiptPrinterName, RawPrinterHelper.ConvertLatinChars(ms));
        }
    }

    /// <summary>
    /// Prints an already formatted balance split string. Only the raw path adds formatting, and it
    /// prints the text centered in the large font.
    /// </summary>
    public static void PrintBalanceSplit(string balanceSplit)
    {
        if (string.IsNullOrEmpty(POSUtils.CurrentPrinters.ReceiptPrinterName) || POSUtils.CurrentPrinters.ReceiptPrinterName == "NONE") return;

        RawPrinterHelper.SetPrinterType(POSUtils.CurrentPrinters.ReceiptPrinterName);
        RawPrinterHelper.SetDefaults(POSUtils.CurrentPrinters.ReceiptPrinterType);

        if (POSUtils.CurrentPrinters.ReceiptPrinterType == (int)ReceiptPrinterType.Windows)
        {
            RawPrinterHelper.PrintDocument(balanceSplit, POSUtils.CurrentPrinters.ReceiptPrinterName, "ZenrilinPOS - BalanceSplit");
        }
        else
        {
            // Big font is switched on before the text and off only after the trailing line feed,
            // before the cut. Whatever prints next is not left in the large font.
            var ms = $"{RawPrinterHelper.LeftMargin(POSUtils.CurrentPrinters.ReceiptLeftMargin)}{RawPrinterHelper.AlignCenter}{RawPrinterHelper.BigFontOn}{balanceSplit}{RawPrinterHelper.LineFeed(POSUtils.CurrentPrinters.ReceiptPrinterLineFeed)}{RawPrinterHelper.BigFontOff}" +
                     $"{RawPrinterHelper.PartialCut(POSUtils.CurrentPrinters.ReceiptPrinterType, POSUtils.CurrentPrinters.ReceiptPartialCutCommand)}";

            RawPrinterHelper.SendStringToPrinter(POSUtils.CurrentPrinters.ReceiptPrinterName, RawPrinterHelper.ConvertLatinChars(ms));
        }
    }

    /// <summary>
    /// Sends caller-formatted text to the receipt printer. Unlike the other print methods, no
    /// alignment code is added, so strData must carry any alignment codes it needs.
    /// </summary>
    public static void PrintDataToReceiptPrinter(string strData)
    {
        if (string.IsNullOrEmpty(POSUtils.CurrentPrinters.ReceiptPrinterName) || POSUtils.CurrentPrinters.ReceiptPrinterName == "NONE") return;

        RawPrinterHelper.SetPrinterType(POSUtils.CurrentPrinters.ReceiptPrinterName);
        RawPrinterHelper.SetDefaults(POSUtils.CurrentPrinters.ReceiptPrinterType);

        if (POSUtils.CurrentPrinters.ReceiptPrinterType == (int)ReceiptPrinterType.Windows)
        {
            RawPrinterHelper.PrintDocument(strData, POSUtils.CurrentPrinters.ReceiptPrinterName, "ZenrilinPOS");
        }
        else
        {
            // Only margin, trailing line feed and partial cut wrap the data here.
            var ms = $"{RawPrinterHelper.LeftMargin(POSUtils.CurrentPrinters.ReceiptLeftMargin)}{strData}{RawPrinterHelper.LineFeed(POSUtils.CurrentPrinters.ReceiptPrinterLineFeed)}" +
                     $"{RawPrinterHelper.PartialCut(POSUtils.CurrentPrinters.ReceiptPrinterType, POSUtils.CurrentPrinters.ReceiptPartialCutCommand)}";

            RawPrinterHelper.SendStringToPrinter(POSUtils.CurrentPrinters.ReceiptPrinterName, RawPrinterHelper.ConvertLatinChars(ms));
        }
    }

    /// <summary>
    /// Prints a driver dispatch report. The raw path forces left alignment so columns in the report
    /// stay in place.
    /// </summary>
    public static void PrintDriverDispatch(string report)
    {
        if (string.IsNullOrEmpty(POSUtils.CurrentPrinters.ReceiptPrinterName) || POSUtils.CurrentPrinters.ReceiptPrinterName == "NONE") return;

        RawPrinterHelper.SetPrinterType(POSUtils.CurrentPrinters.ReceiptPrinterName);
        RawPrinterHelper.SetDefaults(POSUtils.CurrentPrinters.ReceiptPrinterType);

        if (POSUtils.CurrentPrinters.ReceiptPrinterType == (int)ReceiptPrinterType.Windows)
        {
            RawPrinterHelper.PrintDocument(report, POSUtils.CurrentPrinters.ReceiptPrinterName, "ZenrilinPOS - Driver Dispatch Route");
        }
        else
        {
            var ms = $"{RawPrinterHelper.LeftMargin(POSUtils.CurrentPrinters.ReceiptLeftMargin)}{RawPrinterHelper.AlignLeft}{report}" +
                     $"{RawPrinterHelper.LineFeed(POSUtils.CurrentPrinters.ReceiptPrinterLineFeed)}{RawPrinterHelper.PartialCut(POSUtils.CurrentPrinters.ReceiptPrinterType, POSUtils.CurrentPrinters.ReceiptPartialCutCommand)}";

            RawPrinterHelper.SendStringToPrinter(POSUtils.CurrentPrinters.ReceiptPrinterName, RawPrinterHelper.ConvertLatinChars(ms));
        }
    }

    /// <summary>
    /// Returns the gratuity section as text, with RawPrinterHelper alignment codes embedded in its
    /// lines. Cash and total rows always appear, even at zero. Every other payment type appears
    /// only when its total is positive. Any exception, including a PadLeft width going negative,
    /// makes it return an empty string instead.
    /// </summary>
    public static string GratuitySummary(POSCashier log)
    {
        try
        {
            StringBuilder strb = new StringBuilder();
            int lineLength = RawPrinterHelper.line.Length;

            // Starts with a blank line, then a left-aligned rule. The alignment code is set again
            // before the second rule because the title line switches to center.
            strb.AppendLine().AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);

            strb.AppendLine(RawPrinterHelper.AlignCenter + POSUtils.GetLanguageResource("GratuitySummary"));

            strb.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);

            // Here the colon is part of msg, so label plus padded value fills the line exactly.
            // With a 40-character line, "Cash Gratuity:" is 14 characters and the amount is padded
            // to 26. "n2" formats with two decimals and culture group separators, for example
            // 1234.5 as "1,234.50" in en-US.
            string msg = POSUtils.GetLanguageResource("Cash") + " " + POSUtils.GetLanguageResource("Gratuity") + ":";
            strb.AppendLine($"{msg}{log.TotalCashGratuity.ToString("n2").PadLeft(lineLength - msg.Length)}");

            if (log.TotalChecksGratuity > 0)
            {
                // Looks up the configured check payment method. FirstOrDefault takes the first
                // match if several share the number, and gives null if none does.
                POSReadOnlyPaymentMethod checkPayMethod = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Check).FirstOrDefault();

                msg = POSUtils.GetLanguageResource("Check") + " " + POSUtils.GetLanguageResource("Gratuity") + ":";
                // A configured description replaces the default label only when it differs from
                // the built-in resource text. The comparison is case-sensitive. A null Description
                // throws here, and the catch then returns an empty summary.
                if (checkPayMethod != null && !checkPayMethod.Description.Equals(POSBusiness.Resx.Resources.Check))
                    msg = checkPayMethod.Description + " " + POSUtils.GetLanguageResource("Gratuity") + ":";
                strb.AppendLine($"{msg}{log.TotalChecksGratuity.ToString("n2").PadLeft(lineLength - msg.Length)}");
            }

            if (log.TotalCreditCardsGratuity > 0)
            {
                msg = POSUtils.GetLanguageResource("CreditCard") + " " + POSUtils.GetLanguageResource("Gratuity") + ":";
                strb.AppendLine($"{msg}{log.TotalCreditCardsGratuity.ToString("n2").PadLeft(lineLength - msg.Length)}");
            }

            if (log.TotalGiftCardGratuity > 0)
            {
                // Gift card rows follow the same rule as checks: the configured description wins
                // only when it differs from the built-in gift card resource.
                POSReadOnlyPaymentMethod giftCardPayMethod = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == (int)PaymentMethod.GiftCard).FirstOrDefault();

                msg = POSUtils.GetLanguageResource("GiftCard") + " " + POSUtils.GetLanguageResource("Gratuity") + ":";
                if (giftCardPayMethod != null && !giftCardPayMethod.Description.Equals(POSBusiness.Resx.Resources.GiftCard))
                    msg = giftCardPayMethod.Description + " " + POSUtils.GetLanguageResource("Gratuity") + ":";
                strb.AppendLine($"{msg}{log.TotalGiftCardGratuity.ToString("n2").PadLeft(lineLength - msg.Length)}");
            }

            if (log.TotalChargeAccountGratuity > 0)
            {
                // Charge account rows use the same lookup and override rule, against the built-in
                // charge account resource.
                POSReadOnlyPaymentMethod chargeActPayMethod = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == (int)PaymentMethod.ChargeAccount).FirstOrDefault();

                msg = POSUtils.GetLanguageResource("ChargeAccount") + " " + POSUtils.GetLanguageResource("Gratuity") + ":";
                if (chargeActPayMethod != null && !chargeActPayMethod.Description.Equals(POSBusiness.Resx.Resources.ChargeAccount))
                    msg = chargeActPayMethod.Description + " " + POSUtils.GetLanguageResource("Gratuity") + ":";
                strb.AppendLine($"{msg}{log.TotalChargeAccountGratuity.ToString("n2").PadLeft(lineLength - msg.Length)}");
            }

            // Custom methods have no built-in label, so the configured description is always used.
            // If no method has this number, the null-conditional yields null. The label then
            // begins with a space, as " Gratuity:" in English.
            if (log.TotalCustom0Gratuity > 0)
            {
                POSReadOnlyPaymentMethod customPayMethod = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Custom0).FirstOrDefault();
                msg = customPayMethod?.Description + " " + POSUtils.GetLanguageResource("Gratuity") + ":";
                strb.AppendLine($"{msg}{log.TotalCustom0Gratuity.ToString("n2").PadLeft(lineLength - msg.Length)}");
            }

            // Each of Custom1 through Custom10 repeats the Custom0 pattern with its own total and
            // payment method number.
            if (log.TotalCustom1Gratuity > 0)
            {
                POSReadOnlyPaymentMethod customPayMethod = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Custom1).FirstOrDefault();
                msg = customPayMethod?.Description + " " + POSUtils.GetLanguageResource("Gratuity") + ":";
                strb.AppendLine($"{msg}{log.TotalCustom1Gratuity.ToString("n2").PadLeft(lineLength - msg.Length)}");
            }

            if (log.TotalCustom2Gratuity > 0)
            {
                POSReadOnlyPaymentMethod customPayMethod = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Custom2).FirstOrDefault();
                msg = customPayMethod?.Description + " " + POSUtils.GetLanguageResource("Gratuity") + ":";
                strb.AppendLine($"{msg}{log.TotalCustom2Gratuity.ToString("n2").PadLeft(lineLength - msg.Length)}");
            }

            if (log.TotalCustom3Gratuity > 0)
            {
                POSReadOnlyPaymentMethod customPayMethod = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Custom3).FirstOrDefault();
                msg = customPayMethod?.Description + " " + POSUtils.GetLanguageResource("Gratuity") + ":";
                strb.AppendLine($"{msg}{log.TotalCustom3Gratuity.ToString("n2").PadLeft(lineLength - msg.Length)}");
            }

            if (log.TotalCustom4Gratuity > 0)
            {
                POSReadOnlyPaymentMethod customPayMethod = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Custom4).FirstOrDefault();
                msg = customPayMethod?.Description + " " + POSUtils.GetLanguageResource("Gratuity") + ":";
                strb.AppendLine($"{msg}{log.TotalCustom4Gratuity.ToString("n2").PadLeft(lineLength - msg.Length)}");
            }

            if (log.TotalCustom5Gratuity > 0)
            {
                POSReadOnlyPaymentMethod customPayMethod = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Custom5).FirstOrDefault();
                msg = customPayMethod?.Description + " " + POSUtils.GetLanguageResource("Gratuity") + ":";
                strb.AppendLine($"{msg}{log.TotalCustom5Gratuity.ToString("n2").PadLeft(lineLength - msg.Length)}");
            }

            if (log.TotalCustom6Gratuity > 0)
            {
                POSReadOnlyPaymentMethod customPayMethod = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Custom6).FirstOrDefault();
                msg = customPayMethod?.Description + " " + POSUtils.GetLanguageResource("Gratuity") + ":";
                strb.AppendLine($"{msg}{log.TotalCustom6Gratuity.ToString("n2").PadLeft(lineLength - msg.Length)}");
            }

            if (log.TotalCustom7Gratuity > 0)
            {
                POSReadOnlyPaymentMethod customPayMethod = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Custom7).FirstOrDefault();
                msg = customPayMethod?.Description + " " + POSUtils.GetLanguageResource("Gratuity") + ":";
                strb.AppendLine($"{msg}{log.TotalCustom7Gratuity.ToString("n2").PadLeft(lineLength - msg.Length)}");
            }

            if (log.TotalCustom8Gratuity > 0)
            {
                POSReadOnlyPaymentMethod customPayMethod = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Custom8).FirstOrDefault();
                msg = customPayMethod?.Description + " " + POSUtils.GetLanguageResource("Gratuity") + ":";
                strb.AppendLine($"{msg}{log.TotalCustom8Gratuity.ToString("n2").PadLeft(lineLength - msg.Length)}");
            }

            if (log.TotalCustom9Gratuity > 0)
            {
                POSReadOnlyPaymentMethod customPayMethod = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Custom9).FirstOrDefault();
                msg = customPayMethod?.Description + " " + POSUtils.GetLanguageResource("Gratuity") + ":";
                strb.AppendLine($"{msg}{log.TotalCustom9Gratuity.ToString("n2").PadLeft(lineLength - msg.Length)}");
            }

            if (log.TotalCustom10Gratuity > 0)
            {
                POSReadOnlyPaymentMethod customPayMethod = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Custom10).FirstOrDefault();
                msg = customPayMethod?.Description + " " + POSUtils.GetLanguageResource("Gratuity") + ":";
                strb.AppendLine($"{msg}{log.TotalCustom10Gratuity.ToString("n2").PadLeft(lineLength - msg.Length)}");
            }

            // The total row comes after a blank line and shows TotalGratuities as stored on the
            // log. It is not recomputed from the rows printed above.
            msg = POSUtils.GetLanguageResource("Total") + " " + POSUtils.GetLanguageResource("Gratuity") + ":";
            strb.AppendLine().AppendLine($"{msg}{log.TotalGratuities.ToString("n2").PadLeft(lineLength - msg.Length)}");

            return strb.ToString();
        }
        catch
        {
            // Returns an empty string, not null, so callers can append the result without a null
            // check.
            return string.Empty;
        }

    }

    /// <summary>
    /// Returns a money count section listing every entry in POSUtils.CurrencyList, including
    /// entries with a zero count. An optional additional cash row follows, framed by rules. Any
    /// exception makes it return an empty string.
    /// </summary>
    public static string MoneyCount(decimal additionalCash = 0)
    {
        try
        {
            StringBuilder strb = new StringBuilder();
            int lineLength = RawPrinterHelper.line.Length;

            // The first rule has no alignment code in front of it, unlike the opening rule of
            // GratuitySummary.
            strb.AppendLine(RawPrinterHelper.line);

            strb.AppendLine(RawPrinterHelper.AlignCenter + POSUtils.GetLanguageResource("MoneyCount"));

            strb.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);

            strb.AppendLine(POSUtils.GetLanguageResource("CashOnHand"));
            foreach (POSReadOnlyCurrency currency in POSUtils.CurrencyList)
            {
                // Each row shows denomination and count on the left and the entry's TotalAmount
                // right-aligned. For a denomination of 20 and a count of 3, the left part is
                // "20.00 X 3" (9 characters), so on a 40-character line the total is padded to 31.
                var tmpStr = $"{currency.CurrencyAmount.ToString("n2")} X {currency.Count}";
                strb.AppendLine(tmpStr + currency.TotalAmount.ToString("n2").PadLeft(lineLength - tmpStr.Length));
            }

            // The extra row appears for any non-zero amount, negative values included. With the
            // default of 0 it is left out.
            if (additionalCash != 0)
            {
                var msg = POSUtils.GetLanguageResource("AdditionalCash");
                strb.AppendLine(msg + additionalCash.ToString("n2").PadLeft(lineLength - msg.Length));
            }

            strb.AppendLine(RawPrinterHelper.line);

            return strb.ToString();
        }
        catch
        {
            // An exception anywhere, such as a negative PadLeft width, yields an empty string in
            // place of a partial count.
            return string.Empty;
        }
    }
}
