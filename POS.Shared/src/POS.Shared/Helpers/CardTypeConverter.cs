/*
 * Formats a bound semicolon-separated string for display, with the layout chosen by the converter
 * parameter. With "TransDetail" it joins the card type and a star-padded card number. With
 * "EMVData" it turns three fields into labelled lines. Any other parameter gives an empty string,
 * and any exception gives null. ConvertBack returns null, so the binding only works one way.
 */
using System;
using System.Windows.Data;

namespace POS.Shared.Helpers
{
    //TransDetail;EMVData
    public class CardTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
        object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string returnValue = string.Empty;
                // value.ToString() runs before the parameter is checked, so a null value throws
                // here and the catch returns null.
                if (!string.IsNullOrEmpty(value.ToString()) && parameter != null && parameter.ToString().Equals("TransDetail"))
                {
                    string cardNo = string.Empty;
                    string accountInfo = value.ToString();
                    string[] details = new string[] { "", "" };
                    if (!string.IsNullOrEmpty(accountInfo))
                    {
                        // At least two fields are needed: "Visa" with no semicolon makes
                        // details[1] throw, and the converter returns null.
                        details = accountInfo.Split(';');
                        string cardType = details[0];
                        if (!string.IsNullOrEmpty(details[1]))
                        {
                            // PadLeft adds stars on the left up to 16 characters, so "Visa;1234"
                            // gives "Visa ************1234". A number of 16 or more characters is
                            // kept as it is.
                            cardNo = details[1].PadLeft(16, '*');
                        }
                        string expDate = string.Empty;
                        returnValue = cardType + " " + cardNo + expDate;
                    }
                }
                else if (!string.IsNullOrEmpty(value.ToString()) && parameter != null && parameter.ToString().Equals("EMVData"))
                {
                    string EMVData = value.ToString();
                    string EMVValue = string.Empty;
                    if (!string.IsNullOrEmpty(EMVData))
                    {
                        // All three fields are read, so "A0;VISA" with no third part throws and
                        // yields null. Empty fields are skipped, and each kept line starts with a
                        // newline.
                        string[] details = EMVData.Split(';');
                        if (!string.IsNullOrEmpty(details[0]))
                        {
                            EMVValue = Environment.NewLine + "Application ID: " + details[0];
                        }
                        if (!string.IsNullOrEmpty(details[1]))
                        {
                            EMVValue += Environment.NewLine + "Application Label: " + details[1];
                        }
                        if (!string.IsNullOrEmpty(details[2]))
                        {
                            EMVValue += Environment.NewLine + "Pin Statement: " + details[2];
                        }
                        returnValue = EMVValue;
                    }
                }

                return returnValue;

            }
            catch
            {
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType,
        object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
