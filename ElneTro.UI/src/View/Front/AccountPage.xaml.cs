/*
 * A WPF user control that shows the logged-in customer's loyalty account inside the main window: a
 * greeting, the loyalty rules, vouchers and reward products. It takes the parent window's
 * resources and data context and hooks the parent's custom-option events, so the shared option
 * popup reports back to this page. Every voucher choice follows one pattern: deselect the current
 * vouchers and take their reward products out of the cart with the discount reset, then mark the
 * new voucher through ChangeSelectedVoucher and refresh the cart's bound totals. Products with
 * required options go through the option popup, and confirming it runs AddCustom with the
 * selectedProduct and selectedVoucher stored by the click handler.
 */
using ElneTro.Common;
using ElneTro.UI.Service;
using ElneTro.UI.ViewModel;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ElneTro.UI.View.Front
{
    /// <summary>
    /// Logique d'interaction pour Account.xaml
    /// </summary>
    public partial class AccountPage : UserControl
    {
        /// <summary>
        /// Main window that owns the cart, popups and shared events; this page changes state only
        /// through it.
        /// </summary>
        private readonly WindowMain _parent;
        private readonly Param _param;
        /// <summary>
        /// Voucher last clicked; ChangeSelectedVoucher and AddCustom act on it, so a click handler
        /// must set it before either runs.
        /// </summary>
        private Voucher selectedVoucher;
        /// <summary>
        /// Product last clicked; AddCustom clones it once the option popup is confirmed.
        /// </summary>
        private Product selectedProduct;

        public AccountPage(WindowMain parent, Param param)
        {
            InitializeComponent();

            _param = param;
            _parent = parent;

            // With the parent's resources shared, localized keys such as customerWelcome resolve
            // on this page.
            Resources = _parent.Resources;
            DataContext = _parent.DataContext;

            // Nulling the delegate first drops handlers left by an earlier page, so only this page
            // reacts to option taps and to confirmation.
            _parent._eventCustomSelect = null;
            _parent._eventCustomSelect += UpdateCustom;

            _parent._eventCustomConfirm = null;
            _parent._eventCustomConfirm += AddCustom;

            _parent.popupCustomerEmpty.Visibility = Visibility.Hidden;

            UpdateBreadcrumbText();
            // The greeting is rebuilt whenever the parent raises its language event, so it follows
            // a language switch.
            _parent._eventLang += UpdateBreadcrumbText;

            // The rules are HTML and are shown in the embedded browser only when the parameter has
            // content.
            if ( !string.IsNullOrEmpty ( _param.LOYALTY_RULES ) )
            {
                loyaltyRules.Visibility = Visibility.Visible;
                WebBrowserTerms.NavigateToString ( _param.LOYALTY_RULES );
            }

            // The loyalty provider reference decides which blocks appear; any other value leaves
            // their visibility unchanged.
            switch ( _param.LOYALTY_REF )
            {
                case "QOODOS":
                    // The voucher block appears only when the customer has at least one voucher; a
                    // null or empty list keeps it hidden.
                    if ( _parent.cart.Customer.Fidelity.VoucherList != null &&
                         _parent.cart.Customer.Fidelity.VoucherList.Any ( ) )
                    {
                        CustomerVoucher.Visibility = Visibility.Visible;
                    }
                    break;

                case "ADELYA":
                    CustomerPool.Visibility = Visibility.Visible;
                    // The pool block shows for this provider in every case, and any state other
                    // than 1 also shows the inactive notice.
                    if ( _parent.cart.Customer.State != 1 ) // actif
                    {
                        customerNotActive.Visibility = Visibility.Visible;
                    }
                    break;
                
                default:
                    break;
            }
        }

        private void UpdateBreadcrumbText()
        {
            // With no customer the text keeps its previous value; otherwise the resource is used
            // as a format string that receives the first name as {0} and the last name as {1}.
            if ( _parent.cart.Customer != null )
            {
                customerWelcome2.Text = string.Format ( Resources["customerWelcome"].ToString ( ),
                                                        _parent.cart.Customer.Firstname,
                                                        _parent.cart.Customer.Lastname );
            }
        }

        /// <summary>
        /// Goes home, then releases the card lock held under the customer's reference; the unlock
        /// has to run before the customer is cleared, because the reference comes from that object.
        /// </summary>
        private void NotMe_Click ( object sender, RoutedEventArgs e )
        {
            _parent.GoToHome ( );
            if ( _parent.cart.Customer != null )
            {
                ServiceLock.Unlock ( LockType.Card, _parent.cart.Customer.Reference );
            }
            _parent.cart.Customer = null;
            _parent.customerName.Text = null;
        }

        private void NoThanks_Click ( object sender, RoutedEventArgs e )
        {
            // Selections are undone only while a reward is displayed; otherwise the handler just
            // refreshes totals and closes the modal.
            if ( _parent.blockSelectedVoucher.DataContext != null )
            {
                _parent.blockSelectedVoucher.DataContext = null;
                _parent.loyaltyReward.Visibility = Visibility.Collapsed;

                // The filter is materialised first, so clearing IsSelected inside the loop cannot
                // change which vouchers are visited.
                foreach ( var voucher in _parent.cart.Customer.Fidelity.VoucherList.Where ( v => v.IsSelected )
                                                                                   .ToList ( ) )
                {
                    voucher.IsSelected = false;
                    voucher.NotifyPropertyChanged ( "IsSelected" );

                    // Single-product voucher: only the first cart line with the same Id is
                    // removed, with its discount zeroed; if no such line exists, the cart actions
                    // replace the composition actions.
                    if ( voucher.ProductList != null &&
                         voucher.ProductList.Count == 1 )
                    {
                        var productInCart = _parent.cart.ProductList.Where ( p => p.Id == voucher.ProductList[0].Id )
                                                                   .FirstOrDefault ( );
                        if ( productInCart != null )
                        {
                            productInCart.Discount = 0;
                            _parent.cart.RemoveProduct ( productInCart );
                        }
                        else
                        {
                            _parent.compositionActions.Visibility = Visibility.Collapsed;
                            _parent.cartActions.Visibility = Visibility.Visible;
                        }
                    }
                    else if ( voucher.ProductList != null &&
                              voucher.ProductList.Count > 1 )
                    {
                        // Multi-product voucher: every cart line whose Id matches any voucher
                        // product is removed; ToList snapshots the matches so the cart list is not
                        // changed while it is being enumerated.
                        foreach ( var productInCart in _parent.cart.ProductList.Where ( p => voucher.ProductList.Any ( vp => vp.Id == p.Id ) )
                                                                               .ToList ( ) )
                        {
                            productInCart.Discount = 0;
                            _parent.cart.RemoveProduct ( productInCart );
                        }
                    }
                }
            }

            // Tells bindings to re-read the discount texts after the removals.
            _parent.cart.NotifyPropertyChanged ( "CustomerDiscountFormat" );
            _parent.cart.NotifyPropertyChanged ( "DiscountFormat" );
            customerAdvantageList.Visibility = Visibility.Collapsed;
            _parent.modalFidelity.Visibility = Visibility.Collapsed;
        }

        private void Voucher_Click ( object sender, RoutedEventArgs e )
        {
            // The voucher arrives through the button's Tag; a pending voucher stops the handler
            // before any selection changes.
            selectedVoucher = ( ( Button ) sender ).Tag as Voucher;

            if ( selectedVoucher.State == VoucherState.Pending )
                return;

            // The clicked voucher may be among those cleared here; ChangeSelectedVoucher selects
            // it again afterwards.
            foreach ( var voucher in _parent.cart.Customer.Fidelity.VoucherList.Where ( v => v.IsSelected )
                                                                               .ToList ( ) )
            {
                voucher.IsSelected = false;
                voucher.NotifyPropertyChanged ( "IsSelected" );

                _parent.blockSelectedVoucher.DataContext = selectedVoucher.IsSelected ? selectedVoucher : null;
                _parent.loyaltyReward.Visibility = selectedVoucher.IsSelected ? Visibility.Visible : Visibility.Collapsed;

                if ( voucher.ProductList != null &&
                     voucher.ProductList.Count == 1 )
                {
                    var productInCart = _parent.cart.ProductList.Where ( p => p.Id == voucher.ProductList[0].Id )
                                                               .FirstOrDefault ( );
                    if ( productInCart != null )
                    {
                        productInCart.Discount = 0;
                        _parent.cart.RemoveProduct ( productInCart );
                    }
                    else
                    {
                        _parent.compositionActions.Visibility = Visibility.Collapsed;
                        _parent.cartActions.Visibility = Visibility.Visible;
                    }
                }
                else if ( voucher.ProductList != null &&
                          voucher.ProductList.Count > 1 )
                {
                    foreach ( var productInCart in _parent.cart.ProductList.Where ( p => voucher.ProductList.Any ( vp => vp.Id == p.Id ) )
                                                                           .ToList ( ) )
                    {
                        productInCart.Discount = 0;
                        _parent.cart.RemoveProduct ( productInCart );
                    }
                }
            }
            // The cart amount display is refreshed after reward lines are removed.
            _parent.cart.NotifyPropertyChanged ( "AmountFormat" );

            ChangeSelectedVoucher ( );

            _parent.cart.NotifyPropertyChanged ( "CustomerDiscountFormat" );
            _parent.cart.NotifyPropertyChanged ( "DiscountFormat" );
            customerAdvantageList.Visibility = Visibility.Collapsed;
            _parent.modalFidelity.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Because IsSelected is set to true just before, both conditionals always pick the voucher
        /// and Visible, so the reward block shows selectedVoucher.
        /// </summary>
        private void ChangeSelectedVoucher()
        {
            selectedVoucher.IsSelected = true;
            selectedVoucher.NotifyPropertyChanged ( "IsSelected" );

            _parent.blockSelectedVoucher.DataContext = selectedVoucher.IsSelected ? selectedVoucher : null;
            _parent.loyaltyReward.Visibility = selectedVoucher.IsSelected ? Visibility.Visible : Visibility.Collapsed;
        }

        private void ContinueShopping_Click ( object sender, RoutedEventArgs e )
        {
            customerAdvantageList.Visibility = Visibility.Collapsed;
            _parent.modalFidelity.Visibility = Visibility.Collapsed;
        }

        private void AddToCart ( object sender, RoutedEventArgs e )
        {
            // Here the Tag carries the product and the Content carries the voucher, which is the
            // reverse of Voucher_Click.
            selectedProduct = ( ( Button ) sender ).Tag as Product;
            selectedVoucher = ( ( Button ) sender ).Content as Voucher;

            if ( selectedVoucher.State == VoucherState.Pending )
                return;

            // Same clearing as Voucher_Click: earlier rewards leave the cart before the new
            // voucher is selected.
            foreach ( var voucher in _parent.cart.Customer.Fidelity.VoucherList.Where ( v => v.IsSelected )
                                                                               .ToList ( ) )
            {
                voucher.IsSelected = false;
                voucher.NotifyPropertyChanged ( "IsSelected" );

                _parent.blockSelectedVoucher.DataContext = selectedVoucher.IsSelected ? selectedVoucher : null;
                _parent.loyaltyReward.Visibility = selectedVoucher.IsSelected ? Visibility.Visible : Visibility.Collapsed;

                if ( voucher.ProductList != null &&
                    voucher.ProductList.Count == 1 )
                {
                    var productInCart = _parent.cart.ProductList.Where ( p => p.Id == voucher.ProductList[0].Id )
                                                               .FirstOrDefault ( );
                    if ( productInCart != null )
                    {
                        productInCart.Discount = 0;
                        _parent.cart.RemoveProduct ( productInCart );
                    }
                    else
                    {
                        _parent.compositionActions.Visibility = Visibility.Collapsed;
                        _parent.cartActions.Visibility = Visibility.Visible;
                    }
                }
                else if ( voucher.ProductList != null &&
                          voucher.ProductList.Count > 1 )
                {
                    foreach ( var productInCart in _parent.cart.ProductList.Where ( p => voucher.ProductList.Any ( vp => vp.Id == p.Id ) )
                                                                           .ToList ( ) )
                    {
                        productInCart.Discount = 0;
                        _parent.cart.RemoveProduct ( productInCart );
                    }
                }
            }
            _parent.cart.NotifyPropertyChanged ( "AmountFormat" );

            ChangeSelectedVoucher ( );

            _parent.cart.NotifyPropertyChanged ( "CustomerDiscountFormat" );
            _parent.cart.NotifyPropertyChanged ( "DiscountFormat" );

            // Products with required options open the shared popup on a copy of their option list,
            // and confirmation then runs AddCustom; other products go straight to the parent's
            // cart logic and the loyalty modal closes.
            if ( selectedProduct.HasRequiredCustom )
            {
                _parent.customContent.ItemsSource = new ObservableCollection<Custom> ( selectedProduct.CustomList );
                _parent.popupCustom.Visibility = Visibility.Visible;
                _parent.popupReplacement.Visibility = Visibility.Hidden;
            }
            else
            {
                _parent.AddToCart ( selectedProduct );
                customerAdvantageList.Visibility = Visibility.Collapsed;
                _parent.modalFidelity.Visibility = Visibility.Collapsed;
            }
            // Non-menu products close the modal even when the option popup was opened, while a
            // menu with required options keeps it open until AddCustom.
            if ( !selectedProduct.IsMenu )
            {
                customerAdvantageList.Visibility = Visibility.Collapsed;
                _parent.modalFidelity.Visibility = Visibility.Collapsed;
            }
        }

        private void CustomButtonShow_Click ( object sender, RoutedEventArgs e )
        {
            // Marking the event handled stops it from bubbling to ancestor elements.
            e.Handled = true;
            selectedProduct = ( ( Button ) sender ).Tag as Product;
            selectedVoucher = ( ( Button ) sender ).Content as Voucher;

            // Every option value is deselected first, so the popup opens with no previous choices.
            foreach ( var custom in selectedProduct.CustomList )
            {
                custom.CustomValueList.ForEach ( v => v.Selected = false );
            }
            _parent.popupCustom.Visibility = Visibility.Visible;
            _parent.customContent.ItemsSource = new ObservableCollection<Custom> ( selectedProduct.CustomList );
        }

        private void DescButtonShow_Click ( object sender, RoutedEventArgs e )
        {
            e.Handled = true;
            selectedProduct = ( ( Button ) sender ).Tag as Product;

            // A description that contains the doctype marker is rendered as HTML in the browser
            // popup; any other description is shown as plain text.
            if ( selectedProduct.Description.Contains ( "!DOCTYPE html" ) )
            {
                _parent.descProductHtml.Text = selectedProduct.Name;
                _parent.webBrowser.NavigateToString ( selectedProduct.Description );
                _parent.popupDescHtml.Visibility = Visibility.Visible;
            }
            else
            {
                _parent.description.Text = selectedProduct.Description;
                _parent.popupDesc.Visibility = Visibility.Visible;
            }
        }

        private void Frozen_Click ( object sender, RoutedEventArgs e )
        {
            e.Handled = true;
            _parent.popupFrozen.Visibility = Visibility.Visible;
        }

        private void AddCustom()
        {
            try
            {
                // The clone takes the price increase, so the catalogue product keeps its base
                // price; for example, selected extras of 0.50 and 1.00 give priceExtra 1.50 and
                // turn a price of 4.00 into 5.50.
                Product product = ( Product ) selectedProduct.Clone ( );
                decimal? priceExtra = selectedProduct.CustomList.Select ( x => x.CustomValueList.Where ( cv => cv.Selected )
                                                                                                .Sum ( cv => cv.PriceExtra ) )
                                                                .Sum ( );
                // Only a positive total is added, so products whose selected options cost nothing
                // keep their price.
                if ( priceExtra > 0 )
                {
                    product.Price += priceExtra.Value;
                }

                ChangeSelectedVoucher ( );

                _parent.cart.NotifyPropertyChanged ( "CustomerDiscountFormat" );
                _parent.cart.NotifyPropertyChanged ( "DiscountFormat" );

                // A non-menu product is added to the cart and scrolled into view; a menu is not
                // added here, and the priced clone goes to the composition page instead.
                if ( !product.IsMenu )
                {
                    _parent.cart.AddProduct ( product );
                    _parent.CartProduct.Items.MoveCurrentToLast ( );
                    _parent.CartProduct.ScrollIntoView ( _parent.CartProduct.Items.CurrentItem );
                }
                else
                {
                    _parent.CartProduct.Items.MoveCurrentToLast ( );
                    _parent.CartProduct.ScrollIntoView ( _parent.CartProduct.Items.CurrentItem );
                    _parent.ChangePage ( new CompositionPage ( _parent,
                                                               _param,
                                                               null, product ) );
                }

                _parent.popupCustom.Visibility = Visibility.Hidden;
                customerAdvantageList.Visibility = Visibility.Collapsed;
                _parent.modalFidelity.Visibility = Visibility.Collapsed;
            }
            catch ( Exception ex )
            {
                MessageBox.Show ( ex.Message );
            }
        }

        private void UpdateCustom(CustomValue customValue)
        {
            // Finds the option group in the open popup that contains the tapped value, matched by
            // Id.
            Custom currentCustom = ( _parent.customContent.ItemsSource as ObservableCollection<Custom> )
                .Where ( x => x.CustomValueList.Any ( cv => cv.Id == customValue.Id ) )
                .FirstOrDefault ( );

            // Multiple-choice groups toggle only the tapped value; in every other group the tapped
            // value becomes the only selected one, like a radio button.
            if ( currentCustom.Type == CustomType.Multiple )
            {
                var customValueSelected = currentCustom.CustomValueList.Where ( cv => cv.Id == customValue.Id )
                                                                        .FirstOrDefault ( );
                customValueSelected.Selected = !customValueSelected.Selected;
                // Selected and the two display properties derived from it are raised, so the
                // tile's colour and text update together.
                customValueSelected.NotifyPropertyChanged ( "Selected" );
                customValueSelected.NotifyPropertyChanged ( "SelectedBackground" );
                customValueSelected.NotifyPropertyChanged ( "SelectedText" );
            }
            else
            {
                foreach ( var custom in currentCustom.CustomValueList )
                {
                    custom.Selected = custom.Id == customValue.Id;
                    custom.NotifyPropertyChanged ( "Selected" );
                    custom.NotifyPropertyChanged ( "SelectedBackground" );
                    custom.NotifyPropertyChanged ( "SelectedText" );
                }
            }
        }

        private void Wb_LoadCompleted ( object sender, System.Windows.Navigation.NavigationEventArgs e )
        {
            // After each page load, a script hides the document's scrollbars inside the embedded
            // browser.
            string script = "document.documentElement.style.overflow ='hidden'";
            ( ( WebBrowser ) sender ).InvokeScript ( "execScript", new object[] { script, "JavaScript" } );
        }
    }
}
