/*
 * Numeric printer and status codes stored as ints. Several small enums reuse PrinterType values,
 * so they compare equal once cast: ReceiptPrinterType.Windows, Constant.PrinterTypeOptions.Epson
 * and POSPrinterTypes.GenericTextPrinter are all 6, and PrinterTypeCode.Javapos is 5.
 */
namespace POSBusiness.Helpers
{
    public enum PrinterType
    {
        Receipt80mm = 0,
        Receipt58mm = 1,
        PdfReceipt = 5,
        ESCPOS_Receipt = 6
    }

    public enum ReceiptPrinterType
    {
        Windows = PrinterType.ESCPOS_Receipt
    }

    public enum PrinterTypeCode
    {
        Javapos = PrinterType.PdfReceipt
    }

    public enum DocumentPrintSizeEnum
    {
        Large = 1
    }

    public static class Constant
    {
        public enum OrderStatus
        {
            Normal = 1
        }

        public enum PrinterTypeOptions
        {
            Epson = PrinterType.ESCPOS_Receipt
        }

        public enum LongDistanceTypes
        {
            Pickup = 3
        }
    }
}

namespace POSBusiness.Enums
{
    public enum POSPrinterTypes
    {
        GenericTextPrinter = POSBusiness.Helpers.PrinterType.ESCPOS_Receipt
    }
}
