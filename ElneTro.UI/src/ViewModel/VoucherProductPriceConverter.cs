/*
 * Builds the price text shown for a product once a voucher is applied. It reads the voucher from
 * the first binding and the product from the second, and returns "GRATUIT" or the remaining amount
 * in euros. It returns null when a binding is unset or a cast fails. Converting back is not
 * supported.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace ElneTro.UI.ViewModel
{
    public class VoucherProductPriceConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Both bound values must be resolved before either is cast.
            if (values[0] != DependencyProperty.UnsetValue && values.Length > 1 && values[1] != DependencyProperty.UnsetValue)
            {
                try
                {
                    Voucher voucher = (Voucher)values[0];
                    Product product = (Product)values[1];
                    // A voucher with a null or zero value makes the product free; it is not
                    // treated as a zero discount.
                    if (voucher.Value == null || voucher.Value == 0)
                        return "GRATUIT";

                    // A price of 5 with a voucher of 8 gives "GRATUIT", while 12.5 with 2 gives
                    // "10,50 €".
                    if (product.Price <= voucher.Value)
                        return "GRATUIT";

                    // The French culture fixes the comma as the decimal separator, whatever
                    // culture is passed in.
                    return string.Format(System.Globalization.CultureInfo.GetCultureInfo("fr-fr"), "{0:0.00} €", product.Price - voucher.Value);
                }
                catch(Exception)
                {
                    // A value of the wrong type in either slot makes its cast throw, which ends
                    // here as null.
                    return null;
                }
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
