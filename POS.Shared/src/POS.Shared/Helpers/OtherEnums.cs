/*
 * Enums that pick a label printer's kind and the labelling job it runs.
 */
namespace POS.Shared.Helpers

{
    public enum LabelPrinterType
    {
        LabelPrinter,
        Other
    }

    public enum LabelPrinterJob
    {
        PriceLabelling,
        ItemLabelling
    }
}
