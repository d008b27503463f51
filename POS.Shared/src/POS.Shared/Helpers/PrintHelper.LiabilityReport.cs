/*
 * Builds a text liability report for one cashier or staff bank session from a POSCashier row and
 * sends it to the configured receipt printer. It first sets shared static state in
 * RawPrinterHelper (printer brand and line width), then reads the separator width into len. Every
 * amount line is then right-aligned to len. Sections follow in a fixed order: header, session
 * details, money expected, order payments by method, accounts receivable, gratuities, gift card
 * redemptions and the print time. Last, the text goes either through the ESC/POS cleanup path or
 * out as a raw stream with margin, feed and cut commands.
 */
using System.Text;
using POSBusiness.Helpers;
using POSBusiness.Resx;
using POSBusiness.SystemSetup;

namespace POS.Shared.Helpers;

public partial class PrintHelper
{
    /// <summary>
    /// Prints the cashier or staff bank log-out liability report to the configured printer.
    /// </summary>
    /// <param name="log">The <see cref="POSCashier"/> row to report on.</param>
    public static void PrintCashierLiabilityReport(POSCashier log)
    {
        // With no receipt printer name, or the literal name NONE, nothing is built or printed.
        if (string.IsNullOrEmpty(POSUtils.CurrentPrinters.ReceiptPrinterName) ||
            POSUtils.CurrentPrinters.ReceiptPrinterName == "NONE") return;

        // These two calls must come before reading len, because SetDefaults rebuilds the static
        // separator line as 32 characters for 58mm printers and 42 for all others.
        RawPrinterHelper.SetPrinterType(POSUtils.CurrentPrinters.ReceiptPrinterName);
        RawPrinterHelper.SetDefaults(POSUtils.CurrentPrinters.ReceiptPrinterType);
        // len is the column every right-aligned amount ends on; each amount is padded on the left
        // by len minus its label's length.
        var len = RawPrinterHelper.line.Length;
        var sb = new StringBuilder();


        // The IsStaffBank flag picks which localized title heads the report; the rest of the
        // layout is the same for both kinds.
        var head = !log.IsStaffBank
            ? POSUtils.GetLanguageResource("CashierLiabilityReport")
            : POSUtils.GetLanguageResource("StaffBankLiabilityReport"); //"CASHIER LIABILITY REPORT
        sb.AppendLine(RawPrinterHelper.AlignCenter + RawPrinterHelper.BigFontOn + head +
                      RawPrinterHelper.BigFontOff);
        sb.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);

        sb.AppendLine($"{POSUtils.GetLanguageResource("ReportNumber")}: {log.ReportNumber}");
        sb.AppendLine($"{POSUtils.GetLanguageResource("StartedBy")}: {log.EmployeeLogInFullName}");
        sb.AppendLine($"{POSUtils.GetLanguageResource("Station")} #: {log.StationId}");
        // Both dates are nullable and read through .Value, so the row must already have its log-in
        // and log-out dates set, or this throws InvalidOperationException.
        sb.AppendLine($"{POSUtils.GetLanguageResource("LogInDate")}: {log.CashierLogInDate.Value.ToString("g")}");
        sb.AppendLine($"{POSUtils.GetLanguageResource("LogOutDate")}: {log.CashierLogOutDate.Value.ToString("g")}");
        sb.AppendLine($"{POSUtils.GetLanguageResource("ClosedBy")}: {log.EmployeeLogOutFullName}");
        sb.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);


        var descrip = $"{POSUtils.GetLanguageResource("RegisterStartAmount")}:"; //"REGISTER START AMOUNT:
        // Alignment example: with len 42 and a 15-character label, the amount string is padded to
        // 27 characters, so the line is exactly 42 wide. A label longer than len makes the pad
        // width negative and PadLeft throws, and a long amount string is never truncated.
        sb.AppendLine($"{descrip}{log.StartingAmount.ToString("n2").PadLeft(len - descrip.Length)}");

        descrip = $"{POSUtils.GetLanguageResource("TotalPayments")}:";
        sb.AppendLine($"{descrip}{log.GrandTotalFromPayments.ToString("n2").PadLeft(len - descrip.Length)}");

        // Sum of the cash, check and card account-receivable totals. It decides both this summary
        // line and the separate receivables section further down, so the two always appear
        // together.
        var totalAccountPayments = log.TotalAR_Cash + log.TotalARChecks + log.TotalARCreditCards;
        if (totalAccountPayments > 0)
        {
            descrip = $"{POSUtils.GetLanguageResource("AccountReceivablePayments")}:";

            sb.AppendLine(
                $"{descrip}{totalAccountPayments.ToString("n2").PadLeft(len - descrip.Length)}");
        }

        descrip = $"{POSUtils.GetLanguageResource("PayOuts")}:";
        // Pay-outs and refunds are printed negated to show money leaving the drawer, so a stored
        // 25 prints as -25.00. These two lines are always printed, even at zero.
        sb.AppendLine($"{descrip}{(log.TotalPayOuts * -1).ToString("n2").PadLeft(len - descrip.Length)}");

        descrip = $"{POSUtils.GetLanguageResource("ReportRefunds")}:";
        sb.AppendLine($"{descrip}{(log.TotalRefunds * -1).ToString("n2").PadLeft(len - descrip.Length)}");

        // Manual drawer ins, outs and gift cards issued appear only when positive; outs are
        // negated like pay-outs.
        if (log.TotalCashDrawerIn > 0)
        {
            descrip = $"{POSUtils.GetLanguageResource("ManualCashDrawerIns")}:";
            sb.AppendLine(
                $"{descrip}{log.TotalCashDrawerIn.ToString("n2").PadLeft(len - descrip.Length)}");
        }

        if (log.TotalCashDrawerOut > 0)
        {
            descrip = $"{POSUtils.GetLanguageResource("ManualCashDrawerOuts")}:";
            sb.AppendLine(
                $"{descrip}{(log.TotalCashDrawerOut * -1).ToString("n2").PadLeft(len - descrip.Length)}");
        }

        if (log.TotalGiftCardsIssued > 0)
        {
            descrip = $"{POSUtils.GetLanguageResource("NewGiftCardsIssued")}:";
            sb.AppendLine(
                $"{descrip}{log.TotalGiftCardsIssued.ToString("n2").PadLeft(len - descrip.Length)}");
        }

        // Stored total printed after a blank line; it is not recomputed from the lines above.
        descrip = $"{POSUtils.GetLanguageResource("TotalMoneyExpected")}:"; //"TOTAL MONEY EXPECTED: ";
        sb.AppendLine().AppendLine(
            $"{descrip}{log.TotalMoneyExpected.ToString("n2").PadLeft(len - descrip.Length)}");

        sb.AppendLine().AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);
        sb.AppendLine(RawPrinterHelper.AlignCenter +
                      $"{POSUtils.GetLanguageResource("OrderPaymentsSummary")}");
        sb.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);


        descrip = $"{POSUtils.GetLanguageResource("TotalCash")}:"; //"TOTAL CASH:
        sb.AppendLine($"{descrip}{log.TotalCash.ToString("n2").PadLeft(len - descrip.Length)}");


        // Order payment lines start here: cash and cards always print, while checks, charge
        // account, EBT and the custom methods print only when their total is positive.
        if (log.TotalChecks > 0)
        {
            var pm = POSUtils.PaymentMethods
                .Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Check)
                .FirstOrDefault();
            descrip = $"{POSUtils.GetLanguageResource("TotalChecks")}:"; //"TOTAL CHECKS: ";
            // If the configured description of the check payment method differs from the built-in
            // resource text, the label becomes "Total" plus that description. This lets a renamed
            // method show its own name.
            if (!pm.Description.Equals(Resources.Check)) descrip = $"{POSUtils.GetLanguageResource("Total")} {pm.Description}:";

            sb.AppendLine($"{descrip}{log.TotalChecks.ToString("n2").PadLeft(len - descrip.Length)}");
        }

        descrip = $"{POSUtils.GetLanguageResource("TotalCards")}:"; //"TOTAL CARDS:
        sb.AppendLine($"{descrip}{log.TotalCreditCards.ToString("n2").PadLeft(len - descrip.Length)}");


        var descrip2 = string.Empty;

        // Charge account follows the same rule as checks, comparing against its own resource
        // string.
        if (log.TotalChargeAccount > 0)
        {
            var pm = POSUtils.PaymentMethods
                .Where(p => p.PaymentMethodNumber == (int)PaymentMethod.ChargeAccount)
                .FirstOrDefault();

            descrip2 = POSUtils.GetLanguageResource("Total") + " " +
                       $"{POSUtils.GetLanguageResource("ChargeAccount")}:";
            if (!pm.Description.Equals(Resources.ChargeAccount)) descrip2 = $"{POSUtils.GetLanguageResource("Total")} {pm.Description}:";

            sb.AppendLine(
                $"{descrip2}{log.TotalChargeAccount.ToString("n2").PadLeft(len - descrip2.Length)}");
        }

        if (log.TotalEBT > 0)
        {
            var pm = POSUtils.PaymentMethods
                .Where(p => p.PaymentMethodNumber == (int)PaymentMethod.EBT)
                .FirstOrDefault();

            descrip2 = POSUtils.GetLanguageResource("Total") + " " + PaymentMethod.EBT + ":";
            // EBT is compared with the enum member's name rather than a resource, so any other
            // configured description replaces the default label.
            if (!pm.Description.Equals(PaymentMethod.EBT.ToString()))
                descrip2 = $"{POSUtils.GetLanguageResource("Total")} {pm.Description}:";

            sb.AppendLine($"{descrip2}{log.TotalEBT.ToString("n2").PadLeft(len - descrip2.Length)}");
        }

        // The eleven custom methods, Custom0 through Custom10, always use "Total" plus their
        // configured description, since they have no built-in name.
        if (log.TotalCustom0 > 0)
        {
            var pm = POSUtils.PaymentMethods
                .Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Custom0)
                .FirstOrDefault();

            descrip2 = POSUtils.GetLanguageResource("Total") + " " + pm.Description + ":";
            sb.AppendLine(
                $"{descrip2}{log.TotalCustom0.ToString("n2").PadLeft(len - descrip2.Length)}");
        }

        if (log.TotalCustom1 > 0)
        {
            var pm = POSUtils.PaymentMethods
                .Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Custom1)
                .FirstOrDefault();

            descrip2 = POSUtils.GetLanguageResource("Total") + " " + pm.Description + ":";
            sb.AppendLine(
                $"{descrip2}{log.TotalCustom1.ToString("n2").PadLeft(len - descrip2.Length)}");
        }

        if (log.TotalCustom2 > 0)
        {
            var pm = POSUtils.PaymentMethods
                .Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Custom2)
                .FirstOrDefault();

            descrip2 = POSUtils.GetLanguageResource("Total") + " " + pm.Description + ":";
            sb.AppendLine(
                $"{descrip2}{log.TotalCustom2.ToString("n2").PadLeft(len - descrip2.Length)}");
        }

        if (log.TotalCustom3 > 0)
        {
            var pm = POSUtils.PaymentMethods
                .Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Custom3)
                .FirstOrDefault();

            descrip2 = POSUtils.GetLanguageResource("Total") + " " + pm.Description + ":";
            sb.AppendLine(
                $"{descrip2}{log.TotalCustom3.ToString("n2").PadLeft(len - descrip2.Length)}");
        }

        if (log.TotalCustom4 > 0)
        {
            var pm = POSUtils.PaymentMethods
                .Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Custom4)
                .FirstOrDefault();

            descrip2 = POSUtils.GetLanguageResource("Total") + " " + pm.Description + ":";
            sb.AppendLine(
                $"{descrip2}{log.TotalCustom4.ToString("n2").PadLeft(len - descrip2.Length)}");
        }

        if (log.TotalCustom5 > 0)
        {
            var pm = POSUtils.PaymentMethods
                .Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Custom5)
                .FirstOrDefault();

            descrip2 = POSUtils.GetLanguageResource("Total") + " " + pm.Description + ":";
            sb.AppendLine(
                $"{descrip2}{log.TotalCustom5.ToString("n2").PadLeft(len - descrip2.Length)}");
        }

        if (log.TotalCustom6 > 0)
        {
            var pm = POSUtils.PaymentMethods
                .Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Custom6)
                .FirstOrDefault();

            descrip2 = POSUtils.GetLanguageResource("Total") + " " + pm.Description + ":";
            sb.AppendLine(
                $"{descrip2}{log.TotalCustom6.ToString("n2").PadLeft(len - descrip2.Length)}");
        }

        if (log.TotalCustom7 > 0)
        {
            var pm = POSUtils.PaymentMethods
                .Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Custom7)
                .FirstOrDefault();

            descrip2 = POSUtils.GetLanguageResource("Total") + " " + pm.Description + ":";
            sb.AppendLine(
                $"{descrip2}{log.TotalCustom7.ToString("n2").PadLeft(len - descrip2.Length)}");
        }

        if (log.TotalCustom8 > 0)
        {
            var pm = POSUtils.PaymentMethods
                .Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Custom8)
                .FirstOrDefault();

            descrip2 = POSUtils.GetLanguageResource("Total") + " " + pm.Description + ":";
            sb.AppendLine(
                $"{descrip2}{log.TotalCustom8.ToString("n2").PadLeft(len - descrip2.Length)}");
        }

        if (log.TotalCustom9 > 0)
        {
            var pm = POSUtils.PaymentMethods
                .Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Custom9)
                .FirstOrDefault();

            descrip2 = POSUtils.GetLanguageResource("Total") + " " + pm.Description + ":";
            sb.AppendLine(
                $"{descrip2}{log.TotalCustom9.ToString("n2").PadLeft(len - descrip2.Length)}");
        }

        if (log.TotalCustom10 > 0)
        {
            var pm = POSUtils.PaymentMethods
                .Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Custom10)
                .FirstOrDefault();

            descrip2 = POSUtils.GetLanguageResource("Total") + " " + pm.Description + ":";
            sb.AppendLine(
                $"{descrip2}{log.TotalCustom10.ToString("n2").PadLeft(len - descrip2.Length)}");
        }


        // The receivables breakdown prints only when their combined total is positive, and each of
        // its three lines prints only when its own total is positive.
        if (totalAccountPayments > 0)
        {
            sb.AppendLine().AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);
            sb.AppendLine(RawPrinterHelper.AlignLeft +
                          $"{POSUtils.GetLanguageResource("AccountsReceivablePaymentsSummary")}");
            sb.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);

            if (log.TotalAR_Cash > 0)
            {
                descrip = $"{POSUtils.GetLanguageResource("TotalCash")}:"; //"TOTAL CASH:

                sb.AppendLine($"{descrip}{log.TotalAR_Cash.ToString("n2").PadLeft(len - descrip.Length)}");
            }

            if (log.TotalARChecks > 0)
            {
                descrip = $"{POSUtils.GetLanguageResource("TotalChecks")}:"; //"TOTAL CHECKS:";
                sb.AppendLine($"{descrip}{log.TotalARChecks.ToString("n2").PadLeft(len - descrip.Length)}");
            }

            if (log.TotalARCreditCards > 0)
            {
                descrip = $"{POSUtils.GetLanguageResource("TotalCards")}:"; //"TOTAL CARDS:";
                sb.AppendLine(
                    $"{descrip}{log.TotalARCreditCards.ToString("n2").PadLeft(len - descrip.Length)}");
            }
        }

        // The gratuity block is built by GratuitySummary and appended whole.
        if (log.TotalGratuities > 0)
        {
            sb.AppendLine(GratuitySummary(log));
        }

        // The gift card redemption section prints only when redemptions are positive.
        if (log.TotalGiftCardRedemptions > 0)
        {
            sb.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);
            sb.AppendLine(RawPrinterHelper.AlignCenter + $"{POSUtils.GetLanguageResource("GiftCardRedemptions")}");
            sb.AppendLine(RawPrinterHelper.AlignLeft + RawPrinterHelper.line);

            descrip = $"{POSUtils.GetLanguageResource("Total")}:";
            sb.AppendLine(
                $"{descrip}{log.TotalGiftCardRedemptions.ToString("n2").PadLeft(len - descrip.Length)}");
        }

        // The print time uses DateTime.Now in the current culture's short "g" format, so it
        // reflects the printing machine's clock.
        sb.AppendLine().AppendLine(
            $"{RawPrinterHelper.AlignCenter}{POSUtils.GetLanguageResource("Printed")} {DateTime.Now.ToString("g")}");

        // The margin command is built once and used by both output paths: ESC/POS cleanup gets it
        // as a parameter, and the raw path puts it at the front of the stream.
        var leftM = RawPrinterHelper.LeftMargin(POSUtils.CurrentPrinters.ReceiptLeftMargin);
        if (POSUtils.CurrentPrinters.ReceiptPrinterType == (int)PrinterType.ESCPOS_Receipt)
            sb = CleanESCPOSCommands(sb, leftM);

        // ESC/POS printers get the cleaned text as is. All other types get margin, centering and
        // font reset in front, then the configured line feeds and a cut command after, all run
        // through ConvertLatinChars.
        if (POSUtils.CurrentPrinters.ReceiptPrinterType == (int)PrinterType.ESCPOS_Receipt)
            RawPrinterHelper.PrintDocument(sb.ToString(), POSUtils.CurrentPrinters.ReceiptPrinterName,
                "JaltaNo - CashierInRepor");
        else
            RawPrinterHelper.SendStringToPrinter(POSUtils.CurrentPrinters.ReceiptPrinterName,
                RawPrinterHelper.ConvertLatinChars(
                    $"{leftM}{RawPrinterHelper.AlignCenter}{RawPrinterHelper.BigFontOff}{sb}{RawPrinterHelper.LineFeed(POSUtils.CurrentPrinters.ReceiptPrinterLineFeed)}{RawPrinterHelper.PartialCut(POSUtils.CurrentPrinters.ReceiptPrinterType, POSUtils.CurrentPrinters.ReceiptPartialCutCommand)}"));
    }
}
