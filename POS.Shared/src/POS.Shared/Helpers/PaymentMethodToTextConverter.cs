/*
 * Turns a payment method number into display text. The text comes from the store's configured
 * payment methods, or from language resources for store credit and mixed payments. The bound value
 * must be a boxed int, because each branch casts it directly.
 */
using POSBusiness.Helpers;
using POSBusiness.SystemSetup;
using System;
using System.Linq;
using System.Windows.Data;

namespace POS.Shared.Helpers
{
    public class PaymentMethodToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
        object parameter, System.Globalization.CultureInfo culture)
        {
            string returnValue = string.Empty;
            if (parameter != null && parameter.ToString() == "1")
            {
                // Parameter "1" gives the description with a colon added. An unknown number gives
                // just ":", because a null string joins as empty.
                returnValue = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == (int)value).FirstOrDefault()?.Description + ":";
            }
            else
            {
                // Negative numbers give an empty string.
                if ((int)value >= 0)
                {
                    if ((int)value == (int)PaymentMethod.StoreCredit)
                    {
                        returnValue = POSUtils.GetLanguageResource("StoreCredit");
                    }
                    else if ((int)value == 9999)
                    {
                        returnValue = POSUtils.GetLanguageResource("MixPayments");
                    }
                    else
                    {
                        returnValue = POSUtils.PaymentMethods.Where(p => p.PaymentMethodNumber == (int)value).FirstOrDefault()?.Description ?? "";
                    }
                }
            }

            return returnValue;
        }

        public object ConvertBack(object value, Type targetType,
        object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
