/*
 * Runs the kiosk window's popups and modals: product customization, suggestions, table-number
 * entry, fetch-later, loyalty and the hand-off to payment. Buttons carry a Product or CustomValue
 * in their Tag, and their clicks are forwarded to delegate fields such as _eventCustomConfirm,
 * _eventCustomSelect and _eventAddToCart. The methods that open a popup clear and rebind those
 * fields first, so the shared confirm button acts on whichever product opened it.
 * FetchLater_Confirm and Trestle_Confirm then lead to the fidelity modal, a direct
 * OrderStartAction call or the payment-method modal, chosen from the cart contents and the payment
 * parameters. Pages are swapped into contentPage and LeftMenu by clearing the content first.
 */
using QRCoder;
using ElneTro.Common;
using ElneTro.UI.Service;
using ElneTro.UI.ViewControl;
using ElneTro.UI.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Application = System.Windows.Application;
using ProgressBar = System.Windows.Controls.ProgressBar;
using UserControl = System.Windows.Controls.UserControl;

namespace ElneTro.UI.View.Front
{
	public partial class WindowMain : Window
	{
		private void CustomButtonConfirm_Click(object sender, RoutedEventArgs e)
		{
			// With no confirm delegate bound the click does nothing and no popup is closed. The
			// delegate runs before any popup is hidden, so it still sees which popup is open.
			if (_eventCustomConfirm != null)
			{
				_eventCustomConfirm();
				if (popupReplacement.Visibility == System.Windows.Visibility.Visible)
					popupReplacement.Visibility = System.Windows.Visibility.Collapsed;
				if (popupGroupedProduct.Visibility == System.Windows.Visibility.Visible)
					popupGroupedProduct.Visibility = System.Windows.Visibility.Collapsed;
				if (modalFidelity.Visibility == System.Windows.Visibility.Visible)
					modalFidelity.Visibility = Visibility.Collapsed;
			}
		}

		private void CustomButtonChoose_Click(object sender, RoutedEventArgs e)
		{
			// The Tag is cast without a check, so a button whose Tag is not a CustomValue passes
			// null to the select delegate.
			Button btn = sender as Button;
			CustomValue customValue = btn.Tag as CustomValue;
			if (_eventCustomSelect != null)
				_eventCustomSelect(customValue);
		}

		internal void Trestle_Close(Object sender, RoutedEventArgs e)
		{
			// A fetch-later choice is only offered for orders that are neither "booking" nor
			// "takeaway" and that hold at least one product marked FetchLater, HasFetchLater, or
			// with a non-empty ProductFetchLater list. Any other order goes straight back to the
			// editable cart view.
			if (cart.ConsumptionChoice != "booking" && cart.ConsumptionChoice != "takeaway" && cart.ProductList.Where(p => p.FetchLater == true || p.HasFetchLater == true || (p.ProductFetchLater != null && p.ProductFetchLater.Count > 0)).ToList().Count > 0)
				ModalFetchLater.Visibility = System.Windows.Visibility.Visible;
			else
			{
				ModalDelivery.Visibility = System.Windows.Visibility.Hidden;
				cartContent.Visibility = System.Windows.Visibility.Visible;
				cartActions.Visibility = System.Windows.Visibility.Visible;
				cartTitle.Visibility = System.Windows.Visibility.Visible;
				cartReadOnly.Visibility = System.Windows.Visibility.Hidden;
				ModalFetchLater.Visibility = System.Windows.Visibility.Hidden;
				ModalBasicTrestle.Visibility = System.Windows.Visibility.Hidden;
			}
		}

		internal void Trestle_Number(Object sender, RoutedEventArgs e)
		{
			Button number = sender as Button;
			// The Tag holds the digit the key stands for.
			int num = System.Convert.ToInt16(number.Tag);
			int checkMaxLength;
			// The candidate text is parsed before it is accepted, so the number stays below 1000.
			// For example "99" plus 9 gives 999 and is kept, while "100" plus 0 gives 1000 and is
			// refused.
			if (int.TryParse(TrestleWrite.Text + num.ToString(), out checkMaxLength))
			{
				if (checkMaxLength < 1000)
				{
					TrestleWrite.Text += num.ToString();
				}
			}

		}

		internal void Trestle_Back(Object sender, RoutedEventArgs e)
		{
			if (TrestleWrite.Text.Length > 0)
			{
				// Removes the last digit. An empty field is left as it is.
				TrestleWrite.Text = TrestleWrite.Text.Remove(TrestleWrite.Text.Length - 1);
			}
		}

		internal void Trestle_Confirm(Object sender, RoutedEventArgs e)
		{
			int trestleNumber;
			// When the field is empty or does not parse, nothing happens and the modal stays open.
			if (int.TryParse(TrestleWrite.Text, out trestleNumber))
			{
				// Stores the parsed value, so leading zeros are dropped: "007" is saved as "7".
				cart.TrestleNumber = trestleNumber.ToString();
				ModalBasicTrestle.Visibility = System.Windows.Visibility.Hidden;
				// A logged-in customer with state 1 and a positive fidelity balance is offered the
				// fidelity modal before any payment choice.
				if (cart.Customer != null && cart.Customer.State == 1
					&& cart.Customer.Fidelity != null && cart.Customer.Fidelity.Amount > 0)
				{
					modalFidelityText.Text = String.Format(Resources["customerCartTotal2"].ToString(),
						cart.Amount);
					cart.NotifyPropertyChanged("Customer.Fidelity.AmountFormat");
					fidelityPoolAmount.Text = cart.Customer.Fidelity.AmountFormat;
					ModalFidelity.Visibility = Visibility.Visible;
				}
				// Pas de paiement pour le panier à 0€ : la commande est acceptée directement
				else if (cart.Amount == 0)
				{
					OrderStartAction("money");
				}
				else
				{
					// A restricted product, on its own or inside a menu, forces the "money" path
					// regardless of the payment parameters.
					if (cart.ProductList.Where(p => p.IsRestricted == true).FirstOrDefault() != null ||
						cart.ProductList.Where(p => p.IsMenu).ToList().Where(p => p.ProductList.Any(mp => mp.IsRestricted == true)).FirstOrDefault() != null)
					{
						OrderStartAction("money");
					}
					else
					{
						// When exactly one method is disabled the other is started directly. When
						// both are "1" the cash check wins and "cc" is started. When neither is
						// disabled the customer picks in ModalPayment.
						if ((!string.IsNullOrEmpty(_param.PAYMENT_CASH_DISABLED) && _param.PAYMENT_CASH_DISABLED == "1") ||
							(!string.IsNullOrEmpty(_param.PAYMENT_TPE_DISABLED) && _param.PAYMENT_TPE_DISABLED == "1"))
						{
							if (!string.IsNullOrEmpty(_param.PAYMENT_CASH_DISABLED) && _param.PAYMENT_CASH_DISABLED == "1")
							{
								OrderStartAction("cc");
							}
							else
							{
								OrderStartAction("money");
							}
						}
						else
							ModalPayment.Visibility = System.Windows.Visibility.Visible;

					}
				}
			}
		}

		private void StockAlertButtonClose_Click(object sender, RoutedEventArgs e)
		{
			popupStockAlert.Visibility = System.Windows.Visibility.Hidden;
		}

		private void BtnAllergen_Click(object sender, RoutedEventArgs e)
		{
			popupAllergen.Visibility = Visibility.Visible;
		}

		private void AllergenButtonClose_Click(object sender, RoutedEventArgs e)
		{
			popupAllergen.Visibility = Visibility.Hidden;
		}

		private void DescButtonClose_Click(object sender, RoutedEventArgs e)
		{
			popupDesc.Visibility = Visibility.Hidden;
			popupDescHtml.Visibility = System.Windows.Visibility.Collapsed;
		}

		private void FrozenButtonClose_Click(object sender, RoutedEventArgs e)
		{
			popupFrozen.Visibility = Visibility.Hidden;
		}

		private void RestrictedButtonClose_Click(object sender, RoutedEventArgs e)
		{
			popupRestricted.Visibility = Visibility.Hidden;
		}


		private void AddSuggestion(object sender, RoutedEventArgs e)
		{
			Button btn = sender as Button;
			Product product = btn.Tag as Product;
			// The clone is what goes into the cart or the composition page, so the catalog product
			// is left unchanged. Its selections are still reset on the original below.
			Product productCopy = (Product)product.Clone();
			_eventCustomConfirm = null;
			// Rebinding both delegates makes the shared custom popup's confirm and select buttons
			// act on this product rather than on one opened earlier.
			_eventCustomConfirm += new EventCustomConfirm(() =>
			{
				AddCustom(product);
			});
			_eventCustomSelect = null;
			_eventCustomSelect += new EventCustomSelect(UpdateCustom);

			// Produit activé non hors stock ou mode booking
			if ((product.Data.State == ProductState.Valid && !product.IsOutOfStock)
				|| product.IsBooking)
			{
				// Products with required options open the custom popup with every value
				// unselected. Confirming there runs AddCustom on the original product.
				if (productCopy.HasRequiredCustom)
				{
					foreach (Custom custom in product.CustomList)
					{
						custom.CustomValueList.ForEach(v => v.Selected = false);
					}
					customContent.ItemsSource = new ObservableCollection<Custom>(product.CustomList);
					popupSuggestion.Visibility = Visibility.Hidden;
					customWarning.Visibility = Visibility.Collapsed;
					popupCustom.Visibility = Visibility.Visible;
				}
				else
				{
					if (productCopy.IsMenu)
					{
						// Clears the language and custom delegates before leaving for the
						// composition page, so stale handlers from this popup cannot fire there.
						_eventLang = null;
						_eventCustomSelect = null;
						_eventCustomConfirm = null;
						popupSuggestion.Visibility = Visibility.Hidden;
						ChangePage(new CompositionPage(this, _param, null, productCopy));
					}
					else
					{
						cart.AddProduct(productCopy);
						product.NotifyPropertyChanged("IsInCart");
						// Moves the cart list's current item to the last entry and scrolls to it
						// so the newly added line is visible.
						CartProduct.Items.MoveCurrentToLast();
						CartProduct.ScrollIntoView(CartProduct.Items.CurrentItem);
						popupSuggestion.Visibility = Visibility.Hidden;
					}
				}
			}
		}

		private void CustomerButton_Click(object sender, RoutedEventArgs e)
		{
			// l'adhésion est required
			if (cart.Customer == null)
				this.popupCustomerEmpty.Visibility = System.Windows.Visibility.Visible;
			else
			{
				// AccountPage is created anew on each click, so it reflects the current customer.
				modalFidelity.Visibility = Visibility.Visible;
				contentFidelity.Content = new AccountPage(this, _param);
			}
		}

		private void PopupCustomerEmpty_Close(Object sender, RoutedEventArgs e)
		{
			popupCustomerEmpty.Visibility = Visibility.Hidden;
			popupCustomerScanMessage.Visibility = Visibility.Collapsed;
			// Raises a change notification so anything bound to CustomerDiscountFormat is
			// refreshed after the popup closes.
			cart.NotifyPropertyChanged("CustomerDiscountFormat");
		}
		public void ResetLeftMenu(Category category = null, bool isMenuBack = false)
		{
			// ce qui permet de revenir au menus, dans le cas des compositions de produit
			LeftMenuContainer.Visibility = System.Windows.Visibility.Visible;
			// The isMenuBack flag is only passed when it is true; otherwise the four-argument Menu
			// constructor is used.
			if (isMenuBack)
				LoadLeftMenu(new Menu(this, _param, null, category, isMenuBack));
			else
				LoadLeftMenu(new Menu(this, _param, null, category));
		}

		public void LoadLeftMenu(Object page)
		{
			// nécessaire de rénitialiser l'instance des pages qui ont été rendu
			// afin de pouvoir recupérer un nouveau Init appel de Init() appelé au moment de leurs recréations
			LeftMenu.Content = null;
			// Setting null first makes a page that is already shown be removed and shown again
			// rather than skipped as an identical assignment. ChangePage follows the same pattern
			// for contentPage.
			LeftMenu.Content = page;
		}

		public void ChangePage(Object page)
		{
			contentPage.Content = null;
			contentPage.Content = page;
		}

		public static void ResetEvent(System.Windows.Controls.Button element, RoutedEvent routedEvent)
		{
			// Reads the non-public EventHandlersStore of UIElement through reflection. It is null
			// when no handler was ever added, and the method then returns.
			Object eventHandlersStore = typeof(UIElement).GetProperty("EventHandlersStore", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(element, null);
			if (eventHandlersStore == null)
				return;
			RoutedEventHandlerInfo[] invokeList = (RoutedEventHandlerInfo[])eventHandlersStore.GetType().GetMethod("GetRoutedEventHandlers", BindingFlags.NonPublic |
				BindingFlags.Public | BindingFlags.Instance).Invoke(eventHandlersStore, new Object[] { routedEvent });
			// Handlers are only removed for the Click event. For any other routed event the list
			// is read but nothing is detached.
			if (routedEvent == System.Windows.Controls.Primitives.ButtonBase.ClickEvent)
			{
				foreach (RoutedEventHandlerInfo routedEventHandlerInfo in invokeList)
				{
					element.Click -= (RoutedEventHandler)routedEventHandlerInfo.Handler;
				}
			}
		}

		private void MenuAdd(Object sender, RoutedEventArgs e)
		{
			Button btn = sender as Button;
			Object obj = btn.Tag;
			// The Tag is cast straight to Product, so a button with another Tag type throws here
			// when the delegate is bound.
			if (_eventCustomMenuLinkedProduct != null)
				_eventCustomMenuLinkedProduct((Product)obj);
		}

		private void AddToCart(Object sender, RoutedEventArgs e)
		{
			Button btn = sender as Button;
			Object obj = btn.Tag;
			if (_eventAddToCart != null)
				_eventAddToCart((Product)obj);
		}

		void CustomButtonShow_Click(Object sender, RoutedEventArgs e)
		{
			// Marks the click handled so it does not bubble to an enclosing element that has its
			// own click handling.
			e.Handled = true;
			Button btn = sender as Button;
			Product productSelected = btn.Tag as Product;
			foreach (Custom custom in productSelected.CustomList)
			{
				custom.CustomValueList.ForEach(v => v.Selected = false);
			}
			customWarning.Visibility = Visibility.Collapsed;

			popupCustom.Visibility = Visibility.Visible;
			_eventCustomConfirm = null;
			_eventCustomConfirm += new EventCustomConfirm(() =>
			{
				// Check isRequired before open
				if (productSelected.CustomList.Where(c => c.IsRequired && !c.CustomValueList.Where(cv => cv.Selected).Any()).FirstOrDefault() != null)
					return;
				Product product = (Product)productSelected.Clone();
				// recuprer la somme des valeurs cochées
				// Ajout à la commande
				decimal extra = productSelected.CustomList.Select(x => x.CustomValueList.Where(cv => cv.Selected).Sum(cv => cv.PriceExtra)).Sum().Value;
				if (extra > 0)
					product.Price += extra;
				// Plain products are added to the cart here. Menus are not added at this point;
				// they open the composition page, starting in the menu's default category when
				// CategoryDefault is above zero.
				if (!product.IsMenu)
				{
					cart.AddProduct(product);
					productSelected.NotifyPropertyChanged("IsInCart");
					CartProduct.Items.MoveCurrentToLast();
					CartProduct.ScrollIntoView(CartProduct.Items.CurrentItem);
				}
				else
				{
					// CartComposition
					CartProduct.Items.MoveCurrentToLast();
					CartProduct.ScrollIntoView(CartProduct.Items.CurrentItem);
					if (product.CategoryDefault > 0)
					{
						ChangePage(new CompositionPage(this, _param, Repository.Instance.CategoryList.Where(c => c.Id == product.CategoryDefault).FirstOrDefault(), product));
					}
					else
					{
						ChangePage(new CompositionPage(this, _param, null, product));
					}
				}
				popupCustom.Visibility = Visibility.Hidden;
				// Compares against the window's own visibility, so a replacement or
				// grouped-product popup that is visible while the window is shown is collapsed and
				// its add-to-cart delegate unbound.
				if (popupReplacement.Visibility == this.Visibility)
				{
					popupReplacement.Visibility = Visibility.Collapsed;
					_eventAddToCart = null;
				}
				if (popupGroupedProduct.Visibility == this.Visibility)
				{
					popupGroupedProduct.Visibility = Visibility.Collapsed;
					_eventAddToCart = null;
				}
			});
			// The option list is bound after the confirm delegate is set, so the popup shows fresh
			// values with every selection cleared.
			customContent.ItemsSource = new ObservableCollection<Custom>(productSelected.CustomList);
		}

		void BtnClick_FetchLater(Object sender, RoutedEventArgs e)
		{
			Button btn = sender as Button;
			Product product = btn.Tag as Product;
			// A null flag counts as false, so the first tap sets it to true.
			product.IsFetchedLater = !(product.IsFetchedLater == true);
			product.NotifyPropertyChanged("IsFetchedLater");
		}

		void FetchLater_Confirm(Object sender, RoutedEventArgs e)
		{
			// The modal is always hidden first, so a TRESTLE_MANAGEMENT value that matches no case
			// leaves no modal open.
			ModalFetchLater.Visibility = System.Windows.Visibility.Hidden;

			// "0" skips the table number and goes straight to the loyalty or payment step; "1" and
			// "2" show the table-number modal when it is asked for, else go on as "0"; any other
			// value only closes the fetch-later modal.
			switch (_param.TRESTLE_MANAGEMENT)
			{
				// Montrer traînantes à titre informatif
				case "0":
					{
						// This block repeats the decision made after a table number is confirmed
						// in Trestle_Confirm.
						if (cart.Customer != null && cart.Customer.State == 1
						&& cart.Customer.Fidelity != null && cart.Customer.Fidelity.Amount > 0)
						{
							modalFidelityText.Text = String.Format(Resources["customerCartTotal2"].ToString(),
								cart.Amount);
							cart.NotifyPropertyChanged("Customer.Fidelity.AmountFormat");
							fidelityPoolAmount.Text = cart.Customer.Fidelity.AmountFormat;
							ModalFidelity.Visibility = Visibility.Visible;
						}
						else if (cart.Amount == 0)
						{
							OrderStartAction("money");
						}
						else
						{
							if (cart.ProductList.Where(p => p.IsRestricted == true).FirstOrDefault() != null ||
								cart.ProductList.Where(p => p.IsMenu).ToList().Where(p => p.ProductList.Any(mp => mp.IsRestricted == true)).FirstOrDefault() != null)
							{
								OrderStartAction("money");
							}
							else
							{
								if ((!string.IsNullOrEmpty(_param.PAYMENT_CASH_DISABLED) && _param.PAYMENT_CASH_DISABLED == "1") ||
									(!string.IsNullOrEmpty(_param.PAYMENT_TPE_DISABLED) && _param.PAYMENT_TPE_DISABLED == "1"))
								{
									if (!string.IsNullOrEmpty(_param.PAYMENT_CASH_DISABLED) && _param.PAYMENT_CASH_DISABLED == "1")
									{
										OrderStartAction("cc");
									}
									else
									{
										OrderStartAction("money");
									}
								}
								else
									ModalPayment.Visibility = System.Windows.Visibility.Visible;

							}
						}

					}
					break;

				// Obliger de saisir le numéro de la fiche
				case "1":
					{
						// The table number is asked for every order when TRESTLE_ONLYONSPOT is
						// "0", and only for on-spot orders when it is "1"; otherwise the order
						// goes on as with "0".
						if (!FrontViewModel.TrestleModule.IsAvailable) goto case "0";
						// With the module available, the order waits for Trestle_Confirm.
						ModalBasicTrestle.Visibility = System.Windows.Visibility.Visible;
					}
					break;

				// Demander de saisir le numéro de la fiche
				case "2":
					{
						// Behaves the same as case "1".
						if (!FrontViewModel.TrestleModule.IsAvailable) goto case "0";
						ModalBasicTrestle.Visibility = System.Windows.Visibility.Visible;
					}
					break;
			}
		}

		void FetchLater_Close(Object sender, RoutedEventArgs e)
		{
			// Restores the editable cart view like Trestle_Close does, and also hides the
			// payment-method modal.
			ModalDelivery.Visibility = System.Windows.Visibility.Hidden;
			cartContent.Visibility = System.Windows.Visibility.Visible;
			cartActions.Visibility = System.Windows.Visibility.Visible;
			cartTitle.Visibility = System.Windows.Visibility.Visible;
			cartReadOnly.Visibility = System.Windows.Visibility.Hidden;
			ModalFetchLater.Visibility = System.Windows.Visibility.Hidden;
			ModalBasicTrestle.Visibility = System.Windows.Visibility.Hidden;
			ModalPayment.Visibility = Visibility.Hidden;
		}

		public void Media_Ended(object sender, EventArgs e)
		{
			// Rewinds and restarts the advertising video, so it plays in a loop.
			adVideo.Position = TimeSpan.Zero;
			adVideo.Play();
		}

		private void ReplacementClose_Click(object sender, RoutedEventArgs e)
		{
			popupReplacement.Visibility = Visibility.Hidden;
			// Steps back in the composition only when the composition page is the one shown.
			if (contentPage.Content is CompositionPage)
				if (_eventCompositionPrevious != null)
					_eventCompositionPrevious();
		}

		private void GroupedProductClose_Click(object sender, RoutedEventArgs e)
		{
			popupGroupedProduct.Visibility = Visibility.Hidden;
			if (contentPage.Content is CompositionPage)
				if (_eventCompositionPrevious != null)
					_eventCompositionPrevious();
		}

		private void FlagshipPageButton_Click(object sender, RoutedEventArgs e)
		{
			ChangePage(new ProductPage(this, _param, null));
		}

		private bool PaymentPending()
		{
			// Only Visible counts; a modal that is Hidden or Collapsed does not make a payment
			// pending.
			return ModalPayment.Visibility == System.Windows.Visibility.Visible ||
				ModalPaymentPending.Visibility == System.Windows.Visibility.Visible ||
				ModalBasicTrestle.Visibility == System.Windows.Visibility.Visible ||
				ModalFetchLater.Visibility == System.Windows.Visibility.Visible ||
				ModalPaymentSuccess.Visibility == System.Windows.Visibility.Visible ||
				ModalDelivery.Visibility == System.Windows.Visibility.Visible;
		}

		protected override void OnManipulationBoundaryFeedback(ManipulationBoundaryFeedbackEventArgs e)
		{
			// Handling the event stops the window from shifting when a touch pan reaches the edge
			// of a scrollable area.
			e.Handled = true;
		}

		private void CompositionPrevious_Click(object sender, RoutedEventArgs e)
		{
			if (_eventCompositionPrevious != null)
			{
				_eventCompositionPrevious();
			}
		}

		private void CompositionNext_Click(object sender, RoutedEventArgs e)
		{
			if (_eventCompositionNext != null)
			{
				_eventCompositionNext();
			}
		}

		private void PopupMenuMinQuantity_Close(object sender, RoutedEventArgs e)
		{
			popupCompositionMenuMinQuantity.Visibility = Visibility.Hidden;
		}

		private void PopupMenuMinExtraQuantity_Close(object sender, RoutedEventArgs e)
		{
			popupCompositionMenuMinExtraQuantity.Visibility = Visibility.Hidden;
		}

		private void Wb_LoadCompleted(object sender, NavigationEventArgs e)
		{
			// Runs a script inside the loaded page that hides its scrollbars.
			string script = "document.documentElement.style.overflow ='hidden'";
			((System.Windows.Controls.WebBrowser)sender).InvokeScript("execScript", new Object[] { script, "JavaScript" });
		}

		/// <summary>
		/// Follows the same logic as AddSuggestion, but takes the product as an argument instead of
		/// a button Tag.
		/// </summary>
		public void AddToCart(Product product)
		{
			Product productCopy = (Product)product.Clone();
			_eventCustomConfirm = null;
			_eventCustomConfirm += new EventCustomConfirm(() =>
			{
				AddCustom(product);
			});
			_eventCustomSelect = null;
			_eventCustomSelect += new EventCustomSelect(UpdateCustom);

			// Produit activé non hors stock ou mode booking
			if ((product.Data.State == ProductState.Valid && !product.IsOutOfStock)
				|| product.IsBooking)
			{
				if (productCopy.HasRequiredCustom)
				{
					foreach (Custom custom in product.CustomList)
					{
						custom.CustomValueList.ForEach(v => v.Selected = false);
					}
					customContent.ItemsSource = new ObservableCollection<Custom>(product.CustomList);
					popupSuggestion.Visibility = Visibility.Hidden;
					customWarning.Visibility = Visibility.Collapsed;
					popupCustom.Visibility = Visibility.Visible;
				}
				else
				{
					if (productCopy.IsMenu)
					{
						_eventLang = null;
						_eventCustomSelect = null;
						_eventCustomConfirm = null;
						popupSuggestion.Visibility = Visibility.Hidden;
						ChangePage(new CompositionPage(this, _param, null, productCopy));
					}
					else
					{
						cart.AddProduct(productCopy);
						product.NotifyPropertyChanged("IsInCart");
						CartProduct.Items.MoveCurrentToLast();
						CartProduct.ScrollIntoView(CartProduct.Items.CurrentItem);
						popupSuggestion.Visibility = Visibility.Hidden;
					}
				}
			}
		}

		private void CustomerAddKeyboard_MouseDown(object sender, MouseButtonEventArgs e)
		{
			Object tag = ((TextBox)sender).Tag;
			// The TextBox Tag picks the on-screen keyboard. "keyboardSwitch" builds an
			// AlphaKeyboard with the extra true argument, "keyboardAlphanumeric" builds one
			// without it, and any other Tag gets a NumericKeyboard. A null Tag throws on ToString.
			if (tag.ToString() == "keyboardSwitch")
				customerAddKeyboard.Content = new ElneTro.UI.ViewControl.AlphaKeyboard(this, customerAddKeyboard, (TextBox)sender, true);
			else if (tag.ToString() == "keyboardAlphanumeric")
				customerAddKeyboard.Content = new ElneTro.UI.ViewControl.AlphaKeyboard(this, customerAddKeyboard, (TextBox)sender);
			else
				customerAddKeyboard.Content = new ElneTro.UI.ViewControl.NumericKeyboard(this, customerAddKeyboard, (TextBox)sender);
		}
	}
}
