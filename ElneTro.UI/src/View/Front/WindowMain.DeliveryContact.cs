/*
 * Validates the delivery contact form, copies the name and phone into the cart's payment info, and
 * then routes to payment. Confirming starts the order directly with "money" or "cc", or opens the
 * payment choice modal, depending on the cart contents and two payment parameters. The two
 * validators also restyle their fields as an error or as normal. The mouse-down handlers swap an
 * alphabetic or numeric on-screen keyboard bound to the matching text box.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ElneTro.Common;
using ElneTro.UI.ViewControl;
using ElneTro.UI.ViewModel;

namespace ElneTro.UI.View.Front
{
	public partial class WindowMain : Window
	{
		private void DeliveryContactConfirm(object sender, RoutedEventArgs e)
		{
			// The && short-circuits, so when the name fails the phone check does not run and its
			// field keeps its previous styling.
			if (IsDeliveryNameConform() && IsDeliveryPhoneConform())
			{
				cart.PaymentInfo["BookingName"] = deliveryContactName.Text;
				cart.PaymentInfo["BookingPhone"] = deliveryContactPhone.Text;
				// A zero amount, a restricted product, or a menu containing a restricted product
				// skips the payment choice and always uses "money".
				if (cart.Amount == 0m || (cart.ProductList.Where((Product p) => p.IsRestricted == true).FirstOrDefault() != null) || (cart.ProductList.Where((Product p) => p.IsMenu).ToList().Where((Product p) => p.ProductList.Any((Product mp) => mp.IsRestricted == true)).FirstOrDefault() != null))
				{
					OrderStartAction("money");
				}
				else if ((_param.PAYMENT_CASH_DISABLED != null && _param.PAYMENT_CASH_DISABLED == "1") || (_param.PAYMENT_TPE_DISABLED != null && _param.PAYMENT_TPE_DISABLED == "1"))
				{
					if (_param.PAYMENT_CASH_DISABLED != null && _param.PAYMENT_CASH_DISABLED == "1")
					{
						OrderStartAction("cc");
					}
					else
					{
						OrderStartAction("money");
					}
				}
				else
				{
					ModalPayment.Visibility = Visibility.Visible;
				}
				// Runs only after validation passed, so an invalid form keeps this modal open.
				ModalDeliveryContact.Visibility = Visibility.Hidden;
			}
		}

		private bool IsDeliveryNameConform(bool reset = false)
		{
			// Passing reset as true clears the error styling and returns true whatever the text
			// holds.
			if (deliveryContactName.Text.Length > 0 | reset)
			{
				deliveryNameError.Visibility = Visibility.Collapsed;
				deliveryNameWarning.Visibility = Visibility.Collapsed;
				deliveryNameBorder.Background = new SolidColorBrush(Colors.Transparent);
				deliveryNameBorder.BorderBrush = (SolidColorBrush)base.Resources["defaultColor"];
				deliveryNameTitle.Foreground = new SolidColorBrush(Colors.Black);
				return true;
			}
			deliveryNameError.Visibility = Visibility.Visible;
			deliveryNameWarning.Visibility = Visibility.Visible;
			deliveryNameBorder.Background = new SolidColorBrush(Color.FromRgb(byte.MaxValue, 242, 242));
			deliveryNameBorder.BorderBrush = new SolidColorBrush(Colors.Red);
			deliveryNameTitle.Foreground = new SolidColorBrush(Colors.Red);
			return false;
		}

		private bool IsDeliveryPhoneConform(bool reset = false)
		{
			// Only the length is checked, so exactly 10 characters of any kind pass.
			if (deliveryContactPhone.Text.Length == 10 | reset)
			{
				deliveryPhoneError.Visibility = Visibility.Collapsed;
				deliveryPhoneWarning.Visibility = Visibility.Collapsed;
				deliveryPhoneBorder.Background = new SolidColorBrush(Colors.Transparent);
				deliveryPhoneBorder.BorderBrush = (SolidColorBrush)base.Resources["defaultColor"];
				deliveryPhoneTitle.Foreground = new SolidColorBrush(Colors.Black);
				return true;
			}
			deliveryPhoneError.Visibility = Visibility.Visible;
			deliveryPhoneWarning.Visibility = Visibility.Visible;
			deliveryPhoneBorder.Background = new SolidColorBrush(Color.FromRgb(byte.MaxValue, 242, 242));
			deliveryPhoneBorder.BorderBrush = new SolidColorBrush(Colors.Red);
			deliveryPhoneTitle.Foreground = new SolidColorBrush(Colors.Red);
			return false;
		}

		private void DeliveryContactName_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// Each click replaces the keyboard content with a new one targeting this text box.
			keyboard.Content = new AlphaKeyboard(this, keyboard, deliveryContactName, false);
			deliveryContactName.Focus();
		}

		private void DeliveryContactNumber_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			keyboard.Content = new NumericKeyboard(this, keyboard, deliveryContactPhone, false);
			deliveryContactPhone.Focus();
		}
	}
}
