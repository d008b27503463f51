/*
 * Process-wide static state and lookups shared by the POS code: settings, printers, payment
 * methods, order types, currencies, taxes and database options. Other code must assign these
 * before the lookups run. The lookup methods search the in-memory lists and return an empty string
 * when nothing matches. Formatting helpers split text for narrow receipts and convert amounts to a
 * foreign currency.
 */
using System.Diagnostics;
using System.Globalization;
using Microsoft.EntityFrameworkCore;
using POSBusiness.Resx;
using POSBusiness.SystemSetup;
using POSData.Models;

namespace POSBusiness.Helpers;

public static class POSUtils
{
    public static POSSettings CurrentSettings { get; set; }
    /// <summary>
    /// Reads through CurrentSettings, so using it before settings are assigned throws
    /// NullReferenceException.
    /// </summary>
    public static POSStore CurrentStore => CurrentSettings.Store;
    public static POSPrinters CurrentPrinters { get; set; }
    public static List<POSPrinters> GlobalPrinters { get; set; }
    public static List<POSReadOnlyPaymentMethod> PaymentMethods { get; set; } = new List<POSReadOnlyPaymentMethod>();
    public static List<POSReadOnlyOrderType> OrderTypeList { get; set; } = new List<POSReadOnlyOrderType>();
    public static List<POSReadOnlyCurrency> CurrencyList { get; set; } = new List<POSReadOnlyCurrency>();
    public static List<Tax> TaxList { get; set; } = new List<Tax>();
    public static DbContextOptions<POSDbContext> DbOptions { get; set; }

    public static string GetLanguageResource(string key)
    {
        // A missing resource returns the key itself, so labels still print, untranslated.
        return Resources.ResourceManager.GetString(key) ?? key;
    }

    public static string GetTaxName(int taxNumber)
    {
        return TaxList.FirstOrDefault(t => t.TaxId == taxNumber)?.TaxName ?? string.Empty;
    }

    public static string GetPaymentMethodName(int paymentMethodNumber, bool isTotal)
    {
        string name = PaymentMethods.FirstOrDefault(p => p.PaymentMethodNumber == paymentMethodNumber)?.Description ?? string.Empty;
        // With isTotal the localized "Total" is prefixed, even when no method matched, giving
        // "Total " followed by nothing.
        return isTotal ? $"{GetLanguageResource("Total")} {name}" : name;
    }

    public static string GetOrderTypeName(int orderTypeNumber)
    {
        var orderType = OrderTypeList.FirstOrDefault(o => o.OrderTypeNumber == orderTypeNumber);
        if (orderType == null)
            return string.Empty;
        // A non-empty CustomName wins over the built-in Description.
        return string.IsNullOrEmpty(orderType.CustomName) ? orderType.Description : orderType.CustomName;
    }

    /// <summary>
    /// Greedy word wrap with hard splitting of words that are too long. With max 8, "hello world
    /// foo" gives "hello", "world", "foo", and "abcdefghij" with max 4 gives "abcd", "efgh", "ij".
    /// Null or empty text yields one empty line.
    /// </summary>
    public static IEnumerable<string> SplitToLines(string text, int maxLineLength)
    {
        var lines = new List<string>();
        string currentLine = string.Empty;
        foreach (string word in (text ?? string.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            if (currentLine.Length > 0 && currentLine.Length + 1 + word.Length > maxLineLength)
            {
                lines.Add(currentLine);
                currentLine = string.Empty;
            }
            currentLine = currentLine.Length == 0 ? word : currentLine + " " + word;
            while (currentLine.Length > maxLineLength)
            {
                lines.Add(currentLine.Substring(0, maxLineLength));
                currentLine = currentLine.Substring(maxLineLength);
            }
        }
        lines.Add(currentLine);
        return lines;
    }

    public static Tuple<decimal, string> CalculateForeignCurrencyAmount(decimal amount)
    {
        var settings = CurrentSettings.Store.SystemWideSettings;
        // The rate is stored as text and parsed with the invariant culture; an unparsable, zero or
        // negative rate yields (0, empty string) instead of dividing.
        if (!decimal.TryParse(settings.ForeignCurrencyRate, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal rate) || rate <= 0)
            return Tuple.Create(0m, string.Empty);

        // Example: amount 100 at rate 25 gives 4.00 and the text "<name> 4.00". Math.Round
        // defaults to banker's rounding, so 0.125 becomes 0.12.
        decimal foreignAmount = Math.Round(amount / rate, 2);
        return Tuple.Create(foreignAmount, $"{settings.ForeignCurrencyName} {foreignAmount:n2}");
    }

    public static string RenderCurrencyAmount(decimal amount, string currencySymbol)
    {
        // The n2 format follows the current culture's separators.
        return $"{currencySymbol}{amount:n2}";
    }

    public static void ErrorLog(string message)
    {
        Trace.TraceError(message);
    }
}
