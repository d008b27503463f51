/*
 * Builds receipts for accounts-receivable payments, gift card issues, payouts and refunds, and
 * sends them to the configured receipt printer. Each method returns silently when no receipt
 * printer name is set or the name is "NONE". Otherwise it calls RawPrinterHelper.SetPrinterType
 * and SetDefaults before reading any of RawPrinterHelper's control strings. The AR and gift card
 * receipts are concatenated strings with font, alignment and margin codes embedded inline. Payout
 * and refund receipts are plain lines in a StringBuilder, with values right-aligned by PadLeft;
 * they are either handed to PrintDocument for generic text printers or wrapped in margin,
 * centering, feed and cut codes and sent raw.
 */
using POSBusiness;
using POSBusiness.Helpers;
using POSBusiness.Operation;
using POSBusiness.Security;
using POSBusiness.SystemSetup;
using System.Linq;
using System.Printing;

namespace POS.Shared.Helpers
{
    public partial class PrintHelper
    {
        /// <summary>
        /// Prints one accounts-receivable receipt showing previous balance, amount applied and new
        /// balance. A payment method line is added only when the transaction carries a positive
        /// payment method code.
        /// </summary>
        public static void PrintAR_TransactionReceipt(POSARTransaction transaction)
        {
            // An empty name or the "NONE" sentinel means receipts are turned off, so the method
            // returns without building anything or raising an error.
            if (string.IsNullOrEmpty(POSUtils.CurrentPrinters.ReceiptPrinterName) || POSUtils.CurrentPrinters.ReceiptPrinterName == "NONE")
            {
                return;
            }

            // These two calls come before any RawPrinterHelper member is read below, so values
            // they set for the selected printer are in place when BigFontOn, AlignCenter, line and
            // the rest are concatenated.
            RawPrinterHelper.SetPrinterType(POSUtils.CurrentPrinters.ReceiptPrinterName);
            RawPrinterHelper.SetDefaults(POSUtils.CurrentPrinters.ReceiptPrinterType);

            // BigFontOn and BigFontOff wrap only the store name, so the address lines that follow
            // print at normal size.
            string storeName = RawPrinterHelper.BigFontOn + POSUtils.CurrentSettings.Store.StoreName + RawPrinterHelper.BigFontOff;
            // The left margin code goes first so it applies to the whole job; AlignCenter stays in
            // effect until orderInfo switches to AlignLeft.
            string heading = RawPrinterHelper.LeftMargin(POSUtils.CurrentPrinters.ReceiptLeftMargin) +
                             RawPrinterHelper.AlignCenter + storeName + RawPrinterHelper.LINE_FEED +
                            POSUtils.CurrentSettings.Store.StoreAddress + RawPrinterHelper.LINE_FEED +
                            POSUtils.CurrentSettings.Store.City + ", " + POSUtils.CurrentSettings.Store.State + " " + POSUtils.CurrentSettings.Store.PostalCode + RawPrinterHelper.LINE_FEED +
                            POSUtils.CurrentSettings.Store.PhoneNumber + RawPrinterHelper.LINE_FEED;

            // The header note and its line feed are added only when a note is configured, so an
            // unset note leaves no blank line.
            if (!string.IsNullOrEmpty(POSUtils.CurrentSettings.Store.SystemWideSettings.ReceiptHeaderNote))
            {
                heading = heading + POSUtils.CurrentSettings.Store.SystemWideSettings.ReceiptHeaderNote + RawPrinterHelper.LINE_FEED;
            }

            // One blank line separates the store block from the localized title, and two feeds
            // follow it.
            heading = heading + RawPrinterHelper.LINE_FEED + POSUtils.GetLanguageResource("AccountsReceivableTransaction") +
                     RawPrinterHelper.LINE_FEED + RawPrinterHelper.LINE_FEED;

            // "n0" gives group separators and no decimals under the current culture, e.g. 12345
            // becomes "12,345" in en-US.
            string receiptNbr = transaction.OrderNumber.ToString("n0");

            // Starts with BigFontOff so the customer line prints at normal size, since it follows
            // the enlarged receipt number in Info.
            string customerName = RawPrinterHelper.BigFontOff + POSUtils.GetLanguageResource("Customer") + ": " + transaction.CustomerName + RawPrinterHelper.LINE_FEED +
                       RawPrinterHelper.LINE_FEED;

            // The receipt number line is printed large and is placed first in Info, ahead of the
            // customer name.
            string clientPurchaseOrder = RawPrinterHelper.BigFontOn + POSUtils.GetLanguageResource("Receipt") + " #: " + receiptNbr + RawPrinterHelper.BigFontOff +
                               RawPrinterHelper.LINE_FEED + RawPrinterHelper.LINE_FEED;

            // AlignLeft here ends the centered heading, so everything after this point prints
            // left-aligned. Date uses "g", the short date plus short time.
            string orderInfo = RawPrinterHelper.AlignLeft + RawPrinterHelper.line + RawPrinterHelper.LINE_FEED +
                             POSUtils.GetLanguageResource("Employee") + ": " + ZenrilinPrincipal.CurrentIdentity.EmployeeFullName + RawPrinterHelper.LINE_FEED +
                             POSUtils.GetLanguageResource("Date") + ":" + transaction.TransDate.ToString("g") + RawPrinterHelper.LINE_FEED +
                             RawPrinterHelper.line + RawPrinterHelper.LINE_FEED;

            // The three amounts are printed as stored on the transaction; the new balance is
            // AmountRemaining, not a value computed here, so the lines need not add up unless the
            // caller keeps them consistent.
            string Info = clientPurchaseOrder + customerName +
                         POSUtils.GetLanguageResource("PreviousBalance") + ": " + transaction.PrevCustomerBalance.ToString(RawPrinterHelper.DEC_FORMAT) + RawPrinterHelper.LINE_FEED +
                         POSUtils.GetLanguageResource("AmountApplied") + ": " + transaction.TransAmount.ToString(RawPrinterHelper.DEC_FORMAT) + RawPrinterHelper.LINE_FEED +
                         POSUtils.GetLanguageResource("NewBalance") + ": " + transaction.AmountRemaining.ToString(RawPrinterHelper.DEC_FORMAT) + RawPrinterHelper.LINE_FEED +
                         RawPrinterHelper.LINE_FEED + RawPrinterHelper.LINE_FEED;

            string paymentInfo = string.Empty;
            string paymentMethod = string.Empty;
            // A payment method of zero or less skips the whole payment line, leaving paymentInfo
            // empty.
            if (transaction.PaymentMethod > 0)
            {
                switch (transaction.PaymentMethod)
                {
                    case (int)PaymentMethod.Cash:
                        // Cash, check, card and EBT take their label from the Description in
                        // POSUtils.PaymentMethods rather than from a language resource.
                        paymentMethod = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Cash).FirstOrDefault().Description;

                        break;
                    case (int)PaymentMethod.Check:
                        paymentMethod = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Check).FirstOrDefault().Description;
                        // For check, card and EBT a non-empty Reference is added on its own line
                        // under the method name.
                        if (!string.IsNullOrEmpty(transaction.Reference))
                        {
                            paymentMethod = paymentMethod + RawPrinterHelper.LINE_FEED + "Ref #: " + transaction.Reference;
                        }

                        break;
                    case (int)PaymentMethod.Card:
                        paymentMethod = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Card).FirstOrDefault().Description;
                        if (!string.IsNullOrEmpty(transaction.Reference))
                        {
                            paymentMethod = paymentMethod + RawPrinterHelper.LINE_FEED + "Ref #: " + transaction.Reference;
                        }

                        break;
                    case (int)PaymentMethod.EBT:
                        paymentMethod = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == (int)PaymentMethod.EBT).FirstOrDefault().Description;
                        if (!string.IsNullOrEmpty(transaction.Reference))
                        {
                            paymentMethod = paymentMethod + RawPrinterHelper.LINE_FEED + "Ref #: " + transaction.Reference;
                        }

                        break;

                    case (int)PaymentMethod.StoreCredit:
                        // Store credit is labeled from the language resources instead of the
                        // payment method list.
                        paymentMethod = POSUtils.GetLanguageResource("StoreCredit");

                        break;

                    // Any other positive code leaves paymentMethod empty, so the line still prints
                    // with only the "PaymentMethod" label.
                    default:
                        break;
                }

                paymentInfo = POSUtils.GetLanguageResource("PaymentMethod") + ": " + paymentMethod + RawPrinterHelper.LINE_FEED;
            }

            // The sections print in this order: store heading, employee and date block, receipt
            // number, customer and balances, and then the payment line.
            string receiptData = heading + orderInfo + Info + paymentInfo;
            // The configured number of line feeds moves the text past the cutter before the
            // partial cut command for this printer type is appended.
            receiptData = receiptData + RawPrinterHelper.LineFeed(POSUtils.CurrentPrinters.ReceiptPrinterLineFeed) + RawPrinterHelper.PartialCut(POSUtils.CurrentPrinters.ReceiptPrinterType, POSUtils.CurrentPrinters.ReceiptPartialCutCommand);
            // ConvertLatinChars runs over the whole assembled string, embedded control codes
            // included, right before it is sent.
            RawPrinterHelper.SendStringToPrinter(POSUtils.CurrentPrinters.ReceiptPrinterName, RawPrinterHelper.ConvertLatinChars(receiptData));
        }

        /// <summary>
        /// Prints a gift card receipt. payment may be null, in which case the payment, change and
        /// signature sections are left out.
        /// </summary>
        public static void PrintGiftCardReceipt(POSGiftCard giftCard, POSGiftCardPayment payment)
        {
            if (string.IsNullOrEmpty(POSUtils.CurrentPrinters.ReceiptPrinterName) || POSUtils.CurrentPrinters.ReceiptPrinterName == "NONE")
            {
                return;
            }

            RawPrinterHelper.SetPrinterType(POSUtils.CurrentPrinters.ReceiptPrinterName);
            RawPrinterHelper.SetDefaults(POSUtils.CurrentPrinters.ReceiptPrinterType);

            string storeName = RawPrinterHelper.BigFontOn + POSUtils.CurrentSettings.Store.StoreName + RawPrinterHelper.BigFontOff;
            string heading = RawPrinterHelper.LeftMargin(POSUtils.CurrentPrinters.ReceiptLeftMargin) +
                             RawPrinterHelper.AlignCenter + storeName + RawPrinterHelper.LINE_FEED +
                            POSUtils.CurrentSettings.Store.StoreAddress + RawPrinterHelper.LINE_FEED +
                            POSUtils.CurrentSettings.Store.City + ", " + POSUtils.CurrentSettings.Store.State + " " + POSUtils.CurrentSettings.Store.PostalCode + RawPrinterHelper.LINE_FEED +
                            POSUtils.CurrentSettings.Store.PhoneNumber + RawPrinterHelper.LINE_FEED;

            if (!string.IsNullOrEmpty(POSUtils.CurrentSettings.Store.SystemWideSettings.ReceiptHeaderNote))
            {
                heading = heading + POSUtils.CurrentSettings.Store.SystemWideSettings.ReceiptHeaderNote + RawPrinterHelper.LINE_FEED;
            }

            heading = heading + RawPrinterHelper.LINE_FEED + POSUtils.GetLanguageResource("GiftCardReceipt") + RawPrinterHelper.LINE_FEED +
                     RawPrinterHelper.LINE_FEED;

            string giftCardCode = string.Empty;
            string issuedToName = string.Empty;

            // The gift card code is used when present; otherwise the barcode stands in as the
            // printed card number.
            if (!string.IsNullOrEmpty(giftCard.GiftCardCode))
            {
                giftCardCode = giftCard.GiftCardCode;
            }
            else
            {
                giftCardCode = giftCard.Barcode;
            }

            // The "issued to" line exists only when a name is set. Without one, nothing is printed
            // for it, not even a blank line.
            if (!string.IsNullOrEmpty(giftCard.IssueToName))
            {
                issuedToName = RawPrinterHelper.BigFontOff + POSUtils.GetLanguageResource("IssuedTo") + ": " + giftCard.IssueToName + RawPrinterHelper.LINE_FEED;
            }

            string clientPurchaseOrder = RawPrinterHelper.BigFontOn + POSUtils.GetLanguageResource("GiftCardNumber") + ": " + giftCardCode + RawPrinterHelper.BigFontOff +
                               RawPrinterHelper.LINE_FEED + RawPrinterHelper.LINE_FEED;

            // Unlike the AR receipt, the date here is the card's issue date in short date form
            // with no time.
            string orderInfo = RawPrinterHelper.AlignLeft + RawPrinterHelper.line + RawPrinterHelper.LINE_FEED +
                             POSUtils.GetLanguageResource("IssuedBy") + ": " + ZenrilinPrincipal.CurrentIdentity.EmployeeFullName + RawPrinterHelper.LINE_FEED +
                             POSUtils.GetLanguageResource("Date") + ":" + giftCard.GiftCardIssueDate.ToShortDateString() + RawPrinterHelper.LINE_FEED +
                             RawPrinterHelper.line + RawPrinterHelper.LINE_FEED;

            string GiftCardInfo = string.Empty;

            // The expiration line is left out when the system setting says gift cards don't
            // expire; the two feeds after GiftCardInfo are still printed.
            if (!POSUtils.CurrentSettings.Store.SystemWideSettings.GiftCardsDoNotExpire)
            {
                GiftCardInfo = POSUtils.GetLanguageResource("ExpirationDate") + ": " + giftCard.ExpirationDate.ToShortDateString();
            }

            string Info = clientPurchaseOrder + issuedToName +
                         POSUtils.GetLanguageResource("IssueAmount") + ": " + giftCard.IssueAmount.ToString(RawPrinterHelper.DEC_FORMAT) + RawPrinterHelper.LINE_FEED +
                         POSUtils.GetLanguageResource("CurrentBalance") + ": " + giftCard.CurrentBalance.ToString(RawPrinterHelper.DEC_FORMAT) + RawPrinterHelper.LINE_FEED +
                         GiftCardInfo + RawPrinterHelper.LINE_FEED + RawPrinterHelper.LINE_FEED;

            string paymentInfo = string.Empty;
            string paymentMethod = string.Empty;
            string cardholderChargeAgreement = string.Empty;
            decimal change = 0.00m;

            if (payment != null)
            {
                // Change is tendered minus paid, e.g. 50.00 tendered on a 35.00 payment gives
                // 15.00. The result is not clamped, so a smaller tender prints a negative change.
                change = payment.AmountTendered - payment.AmountPaid;

                switch (payment.PaymentMethod)
                {
                    case (int)PaymentMethod.Cash:
                        paymentMethod = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Cash).FirstOrDefault().Description;

                        break;
                    // Here only the card case appends a payment reference; check and EBT print the
                    // method name alone.
                    case (int)PaymentMethod.Check:
                        paymentMethod = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Check).FirstOrDefault().Description;

                        break;
                    case (int)PaymentMethod.Card:
                        paymentMethod = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == (int)PaymentMethod.Card).FirstOrDefault().Description;
                        if (!string.IsNullOrEmpty(payment.PaymentReference))
                        {
                            paymentMethod = paymentMethod + RawPrinterHelper.LINE_FEED + "Ref #: " + payment.PaymentReference;
                        }
                        break;

                    case (int)PaymentMethod.EBT:
                        paymentMethod = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == (int)PaymentMethod.EBT).FirstOrDefault().Description;

                        break;

                    // This case uses a value from GiftCardPaymentMethod cast to int in the same
                    // switch. It resets change to zero so a no-charge issue never shows the
                    // tendered difference.
                    case (int)GiftCardPaymentMethod.GiftCardIssueNoPayment:
                        change = 0.00m;
                        paymentMethod = POSUtils.GetLanguageResource("GiftCardNoCharge");

                        break;
                    default:
                        break;
                }

                // Card payments get a centered signature block appended right after the change
                // amount.
                if (payment.PaymentMethod == (int)PaymentMethod.Card)
                {
                    cardholderChargeAgreement = RawPrinterHelper.LINE_FEED + RawPrinterHelper.LINE_FEED + RawPrinterHelper.AlignCenter +
                                                                    "I agree to pay the above " + RawPrinterHelper.LINE_FEED +
                                                                    "total amount according to" + RawPrinterHelper.LINE_FEED +
                                                                    "the card issuer agreement" + RawPrinterHelper.LineFeed(2) +
                                                                    "________________________" + RawPrinterHelper.LINE_FEED +
                                                                    "Card Holder Signature" + RawPrinterHelper.LineFeed(2);
                }

                // The change line has no LINE_FEED of its own; the card agreement begins with two
                // feeds, and LineFeed(3) closes the section either way.
                paymentInfo = POSUtils.GetLanguageResource("PaymentMethod") + ": " + paymentMethod + RawPrinterHelper.LINE_FEED +
                        POSUtils.GetLanguageResource("AmountPaid") + ": " + payment.AmountPaid.ToString(RawPrinterHelper.DEC_FORMAT) + RawPrinterHelper.LINE_FEED +
                        POSUtils.GetLanguageResource("Change") + ": " + change.ToString(RawPrinterHelper.DEC_FORMAT) +
                        cardholderChargeAgreement + RawPrinterHelper.LineFeed(3);
            }

            string receiptData = heading + orderInfo + Info + paymentInfo;
            receiptData = receiptData + RawPrinterHelper.LineFeed(POSUtils.CurrentPrinters.ReceiptPrinterLineFeed) + RawPrinterHelper.PartialCut(POSUtils.CurrentPrinters.ReceiptPrinterType, POSUtils.CurrentPrinters.ReceiptPartialCutCommand);

            RawPrinterHelper.SendStringToPrinter(POSUtils.CurrentPrinters.ReceiptPrinterName, RawPrinterHelper.ConvertLatinChars(receiptData));
        }

        /// <summary>
        /// Prints a payout slip copies times. A copies value of zero or less runs the printer setup
        /// but prints nothing, because neither loop executes.
        /// </summary>
        public static void PrintPayoutReceipt(POSPayout payout, int copies = 1)
        {
            if (string.IsNullOrEmpty(POSUtils.CurrentPrinters.ReceiptPrinterName) || POSUtils.CurrentPrinters.ReceiptPrinterName == "NONE")
            {
                return;
            }

            RawPrinterHelper.SetPrinterType(POSUtils.CurrentPrinters.ReceiptPrinterName);
            RawPrinterHelper.SetDefaults(POSUtils.CurrentPrinters.ReceiptPrinterType);
            // The separator line's length is taken as the receipt width, and each value below is
            // right-aligned against it.
            int lineLength = RawPrinterHelper.line.Length;

            System.Text.StringBuilder receiptData = new System.Text.StringBuilder();
            // The builder holds no font or alignment codes, so the same text can go to a generic
            // text printer. AppendLine ends lines with Environment.NewLine, not LINE_FEED.
            receiptData.AppendLine(POSUtils.CurrentSettings.Store.StoreName);
            receiptData.AppendLine(POSUtils.CurrentSettings.Store.StoreAddress);
            receiptData.AppendLine(POSUtils.CurrentSettings.Store.City + ", " + POSUtils.CurrentSettings.Store.State + " " + POSUtils.CurrentSettings.Store.PostalCode);
            receiptData.AppendLine(POSUtils.CurrentSettings.Store.PhoneNumber).AppendLine();

            receiptData.AppendLine(POSUtils.GetLanguageResource("PayOutTitle")).AppendLine();
            receiptData.AppendLine(RawPrinterHelper.line);
            // Value width is lineLength minus the label length, and the colon is added on top. For
            // example, with a 40-character line and a 6-character label, the value is padded to 34
            // and the row is 41 characters. A label longer than the line gives PadLeft a negative
            // width, which throws ArgumentOutOfRangeException.
            receiptData.AppendLine($"{POSUtils.GetLanguageResource("PayOutNumber")}:{payout.PayoutNumber.ToString().PadLeft(lineLength - POSUtils.GetLanguageResource("PayOutNumber").Length)}");
            receiptData.AppendLine($"{POSUtils.GetLanguageResource("IssuedBy")}:{payout.EmployeeFullName.PadLeft(lineLength - POSUtils.GetLanguageResource("IssuedBy").Length)}");
            receiptData.AppendLine($"{POSUtils.GetLanguageResource("PayoutTo")}:{payout.PayOutTo.PadLeft(lineLength - POSUtils.GetLanguageResource("PayoutTo").Length)}");
            receiptData.AppendLine($"{POSUtils.GetLanguageResource("Station")}:{payout.StationId.ToString().PadLeft(lineLength - POSUtils.GetLanguageResource("Station").Length)}");
            receiptData.AppendLine($"{POSUtils.GetLanguageResource("Date")}:{payout.PayoutDate.ToString("g").PadLeft(lineLength -POSUtils.GetLanguageResource("Date").Length)}");
            receiptData.AppendLine(RawPrinterHelper.line);
            receiptData.AppendLine($"{POSUtils.GetLanguageResource("Amount")}:{payout.Amount.ToString(RawPrinterHelper.DEC_FORMAT).PadLeft(lineLength - POSUtils.GetLanguageResource("Amount").Length)}").AppendLine();
            receiptData.AppendLine(POSUtils.GetLanguageResource("Reason")).AppendLine();
            // The free-text reason goes on its own line below the label, with two blank lines
            // before the signature.
            receiptData.AppendLine(payout.PayoutReason).AppendLine().AppendLine();
            receiptData.AppendLine($"{POSUtils.GetLanguageResource("Signature")}_____________________________");

            // Generic text printers get the plain text through PrintDocument with a fixed job
            // name, and no control codes are added.
            if (POSUtils.CurrentPrinters.ReceiptPrinterType == (int)POSBusiness.Enums.POSPrinterTypes.GenericTextPrinter)
            {
                for (int i = 0; i < copies; i++)
                    RawPrinterHelper.PrintDocument(receiptData.ToString(), POSUtils.CurrentPrinters.ReceiptPrinterName, "ZenrilinPOS - PayOutReceipt");
            }
            else
            {
                // The margin code is built once, outside the loop, and shared by every copy.
                string leftMargin = RawPrinterHelper.LeftMargin(POSUtils.CurrentPrinters.ReceiptLeftMargin);

                for (int i = 0; i < copies; i++)
                {
                    // Each copy is a separate raw job with its own margin, centering, feeds and
                    // partial cut, so copies come out as separate slips. AlignCenter comes first,
                    // so the whole slip, padded rows included, is sent centered.
                    RawPrinterHelper.SendStringToPrinter(POSUtils.CurrentPrinters.ReceiptPrinterName, RawPrinterHelper.ConvertLatinChars(leftMargin +
                        RawPrinterHelper.AlignCenter + receiptData.ToString() +
                        RawPrinterHelper.LineFeed(POSUtils.CurrentPrinters.ReceiptPrinterLineFeed) + RawPrinterHelper.PartialCut(POSUtils.CurrentPrinters.ReceiptPrinterType, POSUtils.CurrentPrinters.ReceiptPartialCutCommand)));
                }
            }
        }

        /// <summary>
        /// Prints a refund slip copies times, using the same layout and two output paths as
        /// PrintPayoutReceipt. There is no "paid to" row, and the refund number, employee and
        /// reason come from the refund.
        /// </summary>
        public static void PrintRefundReceipt(POSRefund refund, int copies = 1)
        {
            if (string.IsNullOrEmpty(POSUtils.CurrentPrinters.ReceiptPrinterName) || POSUtils.CurrentPrinters.ReceiptPrinterName == "NONE")
            {
                return;
            }


            RawPrinterHelper.SetPrinterType(POSUtils.CurrentPrinters.ReceiptPrinterName);
            RawPrinterHelper.SetDefaults(POSUtils.CurrentPrinters.ReceiptPrinterType);
            int lineLength = RawPrinterHelper.line.Length;

            System.Text.StringBuilder receiptData = new System.Text.StringBuilder();
            receiptData.AppendLine(POSUtils.CurrentSettings.Store.StoreName);
            receiptData.AppendLine(POSUtils.CurrentSettings.Store.StoreAddress);
            receiptData.AppendLine(POSUtils.CurrentSettings.Store.City + ", " + POSUtils.CurrentSettings.Store.State + " " + POSUtils.CurrentSettings.Store.PostalCode);
            receiptData.AppendLine(POSUtils.CurrentSettings.Store.PhoneNumber).AppendLine();

            receiptData.AppendLine(POSUtils.GetLanguageResource("RefundTitle")).AppendLine();
            receiptData.AppendLine(RawPrinterHelper.line);
            // Same right-alignment rule as the payout rows: padded width is lineLength minus the
            // localized label length, with the colon added outside it.
            receiptData.AppendLine($"{POSUtils.GetLanguageResource("RefundNumber")}:{refund.RefundNumber.ToString().PadLeft(lineLength - POSUtils.GetLanguageResource("RefundNumber").Length)}");
            receiptData.AppendLine($"{POSUtils.GetLanguageResource("RefundedBy")}:{refund.EmployeeFullName.PadLeft(lineLength - POSUtils.GetLanguageResource("RefundedBy").Length)}");
            receiptData.AppendLine($"{POSUtils.GetLanguageResource("Station")}:{refund.StationId.ToString().PadLeft(lineLength - POSUtils.GetLanguageResource("Station").Length)}");
            receiptData.AppendLine($"{POSUtils.GetLanguageResource("Date")}:{refund.RefundDate.ToString("g").PadLeft(lineLength - POSUtils.GetLanguageResource("Date").Length)}");
            receiptData.AppendLine(RawPrinterHelper.line);
            receiptData.AppendLine($"{POSUtils.GetLanguageResource("Amount")}:{refund.Amount.ToString(RawPrinterHelper.DEC_FORMAT).PadLeft(lineLength - POSUtils.GetLanguageResource("Amount").Length)}").AppendLine();
            receiptData.AppendLine(POSUtils.GetLanguageResource("Reason")).AppendLine();
            receiptData.AppendLine(refund.RefundReason).AppendLine().AppendLine();
            receiptData.AppendLine($"{POSUtils.GetLanguageResource("Signature")}_____________________________");

            // The printer type chooses the output path exactly as in the payout slip: plain text
            // for generic text printers, and raw codes otherwise.
            if (POSUtils.CurrentPrinters.ReceiptPrinterType == (int)POSBusiness.Enums.POSPrinterTypes.GenericTextPrinter)
            {
                for (int i = 0; i < copies; i++)
                    RawPrinterHelper.PrintDocument(receiptData.ToString(), POSUtils.CurrentPrinters.ReceiptPrinterName, "ZenrilinPOS - RefundReceipt");
            }
            else
            {
                string leftMargin = RawPrinterHelper.LeftMargin(POSUtils.CurrentPrinters.ReceiptLeftMargin);

                for (int i = 0; i < copies; i++)
                {
                    // Each copy is converted and sent as its own job ending with a partial cut.
                    RawPrinterHelper.SendStringToPrinter(POSUtils.CurrentPrinters.ReceiptPrinterName, RawPrinterHelper.ConvertLatinChars(leftMargin+
                        RawPrinterHelper.AlignCenter + receiptData.ToString() +
                        RawPrinterHelper.LineFeed(POSUtils.CurrentPrinters.ReceiptPrinterLineFeed) + RawPrinterHelper.PartialCut(POSUtils.CurrentPrinters.ReceiptPrinterType, POSUtils.CurrentPrinters.ReceiptPartialCutCommand)));
                }
            }
        }

    }
}
