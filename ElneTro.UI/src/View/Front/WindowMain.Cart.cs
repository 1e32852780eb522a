/*
 * Manages the kiosk main window's cart, customer scanning and checkout. Button images are loaded
 * from the shared folder, and the cash register is initialized on a background worker. Scanned
 * customer codes are gathered key by key and resolved to a customer on a background task. Cart
 * lines can be added, removed, edited or customized. Shared state lives in this.cart, the _param
 * flags (mostly compared with "1") and the _inputCode buffer, and every UI change made from the
 * background task goes through Dispatcher.Invoke. DisplayConfirm runs checkout in order:
 * suggestions, stock, then a single next step (delivery, fetch-later, trestle, fidelity, direct
 * payment or payment choice), and finally switches the cart to read-only.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ElneTro.UI.ViewModel;
using System.Linq;
using ElneTro.UI.Service;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using System.ComponentModel;
using ElneTro.UI.Component.CashRegister;
using ElneTro.UI.Component.Loyalty;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Net.NetworkInformation;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace ElneTro.UI.View.Front
{
    public partial class WindowMain : Window
    {
        /// <summary>
        /// Sets the home button's logo from the img folder under SharedFolderRoot; the Image sits
        /// inside the button's control template, so it is looked up by name in the applied template
        /// rather than as a field of the window.
        /// </summary>
        private void ImgLogo_Loaded(object sender, RoutedEventArgs e)
        {
            // The path ends with a backslash so file names can be appended directly; with a root R
            // the logo resolves to R\img\logo.png.
            var image_url = this._config.SharedFolderRoot + "\\img\\";

            // Recherche l'impage source
            var control = (Control)this.btnHome;
            // Runs in the Loaded handler so that the button template has been applied when
            // FindName searches it.
            var image = (Image)control.Template.FindName("logoImage", control);

            image.Source = new BitmapImage(new Uri(String.Format("{0}logo.png", image_url)));
        }

        #region Init

        /// <summary>
        /// Background worker body; it builds and initializes a cash register only when CS_TYPE is
        /// set, so an empty type skips register setup entirely. It runs off the UI thread and
        /// touches no controls.
        /// </summary>
        public void Init_DoWork(object sender, DoWorkEventArgs e)
        {
            if (!string.IsNullOrEmpty(this._param.CS_TYPE))
            {
                var cashRegister = CashRegisterFactory.Get(this._param.CS_TYPE);
                cashRegister.Init();
            }
        }

        /// <summary>
        /// The progress and completion handlers are empty, so the worker causes no UI change when
        /// it reports or finishes.
        /// </summary>
        private void Init_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void Init_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        #endregion

        #region Loyalty

        /// <summary>
        /// Scanner input arrives as ordinary key presses. Each non-Enter key is mapped to a
        /// character and appended to _inputCode, and Enter submits the buffer and clears it so the
        /// next scan starts empty. The Enter key itself is never appended.
        /// </summary>
        private void Scan_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                this.InputCodeDoWork(this._inputCode);
                this._inputCode = String.Empty;
                return;
            }

            // ServiceTools decides which character, if any, a key contributes.
            this._inputCode += ServiceTools.GetInputKeyValue(e.Key);
        }

        /// <summary>
        /// Resolves a scanned code to a customer, but only when CUSTOMER_MANAGEMENT is "1", the
        /// empty-customer popup is visible and the consumption choice modal is not. Scans made in
        /// any other state are dropped silently. The lookup runs on a thread-pool task, and each UI
        /// update is marshalled back through Dispatcher.Invoke.
        /// </summary>
        private void InputCodeDoWork(string inputCode)
        {
            if (this._param.CUSTOMER_MANAGEMENT != "1" || popupCustomerEmpty.Visibility != Visibility.Visible || this.ModalConsumptionChoice.Visibility == Visibility.Visible)
            {
                return;
            }

            // The waiting message is shown before the lookup starts, with the scanned code
            // inserted into the customerScanWaiting format.
            this.popupCustomerScanMessage.Visibility = Visibility.Visible;
            this.popupCustomerScanMessage.Text = String.Format(this.Resources["customerScanWaiting"].ToString(), inputCode);

            Task.Factory.StartNew(() =>
            {
                // Holds the message of a failed loyalty lookup. It stays empty when nothing was
                // found or no lookup was attempted, and that emptiness selects the generic error
                // message further down.
                var exception = String.Empty;
                Customer customer = null;

                // Recherche du client dans la caisse pour les codes de 15 caracteres
                if (inputCode.StartsWith("9999") && inputCode.Length == 15)
                {
                    // Only codes of exactly 15 characters that begin with "9999" go to the cash
                    // register, for example "999912345678901"; the code is trimmed before the
                    // call.
                    var cashRegister = CashRegisterFactory.Get(this._param.CS_TYPE);
                    customer = cashRegister.LoadCustomer(inputCode.Trim());
                }
                // Recherche carte de fidélité fonctionnement avec l'api card-services
                else if (inputCode.Length > 4 && !string.IsNullOrEmpty(this._param.LOYALTY_REF) && !string.IsNullOrEmpty(this._param.LOYALTY_LOGIN) && !string.IsNullOrEmpty(this._param.LOYALTY_PASSWORD))
                {
                    try
                    {
                        // Other codes longer than 4 characters use the loyalty provider, and only
                        // when the reference, login and password are all set; the code is
                        // lowercased and trimmed first. Shorter codes that fail the register test
                        // skip both lookups and end in the error message.
                        var loyalty = LoyaltyFactory.Get(this._param.LOYALTY_REF);
                        customer = loyalty.GetCustomer(inputCode.ToLower().Trim());
                    }
                    catch (Exception ex)
                    {
                        exception = ex.Message;
                        // On failure, the lock held for the customer already in the cart is
                        // released, and customer is reset so the exception path below is taken.
                        if (this.cart.Customer != null) ServiceLock.Unlock(LockType.Card, this.cart.Customer.Reference);
                        customer = null;
                    }
                }

                // Ok client trouvé
                if (customer != null)
                {
                    // Client déjà scanner et en attente
                    if (ServiceLock.IsLock(LockType.Card, inputCode))
                    {
                        // A card that is still locked from an earlier scan is refused; only the
                        // lock message is shown, the lock is not renewed and the cart's customer
                        // is left unchanged.
                        this.Dispatcher.Invoke(() =>
                        {
                            this.LoyaltyMessageUpdate(this.Resources["customerScanLock"].ToString());
                        });

                        return;
                    }

                    // The lock key is the scanned code exactly as received, and 900 seconds is the
                    // 15 minutes during which a repeat scan of the same code hits the check above.
                    ServiceLock.Add(LockType.Card, inputCode, 900); // 15 minutes
                    this.Dispatcher.Invoke(() =>
                    {
                        this.LoyaltyLoadSuccess(customer);
                    });

                    return;
                }


                // No customer and no exception means the generic error message; otherwise the
                // exception text is inserted into customerScanException.
                if (String.IsNullOrEmpty(exception))
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        this.LoyaltyMessageUpdate(this.Resources["customerScanError"].ToString());
                    });
                    return;
                }

                this.Dispatcher.Invoke(() =>
                {
                    this.LoyaltyMessageUpdate(String.Format(this.Resources["customerScanException"].ToString(), exception));
                });
            });
        }

        /// <summary>
        /// Writes to a control, so it must run on the UI thread; this is why the scan task calls it
        /// through the Dispatcher.
        /// </summary>
        public void LoyaltyMessageUpdate(string message)
        {
            this.popupCustomerScanMessage.Text = message;
        }

        /// <summary>
        /// Attaches the customer to the cart and swaps the scan prompt for a greeting with the
        /// first name. Collapsing popupCustomerEmpty also makes InputCodeDoWork ignore further
        /// scans. The fidelity modal then opens on a new AccountPage.
        /// </summary>
        public void LoyaltyLoadSuccess(Customer customer)
        {
            this.popupCustomerEmpty.Visibility = Visibility.Collapsed;
            this.cart.Customer = customer;

            this.customerName.Text = String.Format(this.Resources["customerHello"].ToString(), customer.Firstname);
            this.customerName.Visibility = Visibility.Visible;
            this.popupCustomerScanMessage.Visibility = Visibility.Hidden;

            this.modalFidelity.Visibility = Visibility.Visible;
            this.contentFidelity.Content = new AccountPage(this, _param);
        }

        /// <summary>
        /// Opens the account page manually and builds a new AccountPage on every click.
        /// </summary>
        private void Click_Loyalty(object sender, RoutedEventArgs e)
        {
            this.modalFidelity.Visibility = Visibility.Visible;
            this.contentFidelity.Content = new AccountPage(this, _param);
        }

        #endregion

        #region Other

        /// <summary>
        /// Sets the flag images on the four language buttons. langButton, langButtonFR and
        /// languageButton all get the French flag and langButtonEN gets the English one; the mobile
        /// button's template uses a different image name.
        /// </summary>
        internal void ImgHome_Loaded(object sender, RoutedEventArgs e)
        {
            var image_url = this._config.SharedFolderRoot + "\\img\\";

            // Recherche l'impage source bouton fr
            var controlLangFR = (Control)this.langButton;
            var imageLangFR = (Image)controlLangFR.Template.FindName("langImage", controlLangFR);

            imageLangFR.Source = new BitmapImage(new Uri(String.Format("{0}lang_fr-FR.png", image_url)));

            // Recherche l'impage source bouton fr
            var controlFR = (Control)this.langButtonFR;
            var imageFR = (Image)controlFR.Template.FindName("langImage", controlFR);

            imageFR.Source = new BitmapImage(new Uri(String.Format("{0}lang_fr-FR.png", image_url)));

            // Recherche l'impage source bouton en
            var controlEn = (Control)this.langButtonEN;
            var imageEn = (Image)controlEn.Template.FindName("langImage", controlEn);

            imageEn.Source = new BitmapImage(new Uri(String.Format("{0}lang_en-EN.png", image_url)));

            // Recherche l'impage source bouton mobile
            var controlMobile = (Control)this.languageButton;
            var imageMobile = (Image)controlMobile.Template.FindName("languageButtonImage", controlMobile);

            imageMobile.Source = new BitmapImage(new Uri(String.Format("{0}lang_fr-FR.png", image_url)));
        }

        /// <summary>
        /// Same template lookup as the logo, for the flagship page button image.
        /// </summary>
        private void ImgFlagshipPage_Loaded(object sender, RoutedEventArgs e)
        {
            var image_url = this._config.SharedFolderRoot + "\\img\\";

            // Recherche l'impage source
            var control = (Control)this.flagshipPageButton;
            var image = (Image)control.Template.FindName("flagshipPageImage", control);

            image.Source = new BitmapImage(new Uri(String.Format("{0}flagship-page.png", image_url)));
        }

        /// <summary>
        /// Same template lookup, for the customer button image.
        /// </summary>
        private void ImgCustomer_Loaded(object sender, RoutedEventArgs e)
        {
            var image_url = this._config.SharedFolderRoot + "\\img\\";

            // Recherche l'impage source
            var control = (Control)this.customerButton;
            var image = (Image)control.Template.FindName("customerImage", control);

            image.Source = new BitmapImage(new Uri(String.Format("{0}btn-customer.png", image_url)));
        }

        private void Header_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The window drags only when DRAGANDDROP is "1" and the left button is the one
            // pressed, since DragMove requires the left mouse button to be down.
            if (_param.DRAGANDDROP == "1" && e.ChangedButton == MouseButton.Left && e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }
        #endregion

        #region Cart & Product

        /// <summary>
        /// Removes the cart line carried in the clicked button's Tag. A Tag that is not a Product
        /// does nothing.
        /// </summary>
        private void RemoveProduct(object sender, RoutedEventArgs e)
        {
            object productOriginal = ((Button)sender).Tag;

            Product product = productOriginal as Product;
            if (product != null)
            {
                this.CartProduct.SelectedItem = null;

                // Suppression si plusieurs quantité
                List<Product> products = this.cart.ProductList.Where(p => p.LinkReference != null && p.LinkReference == product.LinkReference).ToList();
                // Lines sharing the clicked line's non-null LinkReference are removed together as
                // one group; a line with a null LinkReference matches nothing and is removed
                // alone.
                if (products != null && products.Count > 0)
                {
                    this.cart.RemoveProduct(products);
                }
                else
                {
                    this.cart.RemoveProduct(product);
                }

                // Mise à jour
                this._eventUpdateCart?.Invoke();

                // Once the discount has dropped to 0, a voucher still shown as selected is
                // unselected, notified so its bindings refresh, detached from the block, and the
                // reward panel is hidden.
                if (this.cart.Discount == 0 && this.blockSelectedVoucher.DataContext != null)
                {
                    // Deselection du bon fidélité
                    var v = (Voucher)this.blockSelectedVoucher.DataContext;
                    v.IsSelected = false;
                    v.NotifyPropertyChanged("IsSelected");

                    this.blockSelectedVoucher.DataContext = null;
                    this.loyaltyReward.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Adds one more of the product in the clicked button's Tag, using the same LinkReference
        /// grouping as removal so linked lines grow together.
        /// </summary>
        private void AddProduct(object sender, RoutedEventArgs e)
        {
            object product = ((Button)sender).Tag;

            Product p = product as Product;
            if (p != null)
            {
                // A null LinkReference never matches, so such products are added singly.
                List<Product> products = this.cart.ProductList.Where(p1 => p1.LinkReference != null && p1.LinkReference == p.LinkReference).ToList();
                if (products != null && products.Count > 0)
                {
                    this.cart.AddProduct(products);
                }
                else
                {
                    this.cart.AddProduct(p);
                }

                // IsInCart is raised on the clicked product so bindings that depend on it re-read
                // its value.
                p.NotifyPropertyChanged("IsInCart");
            }
        }

        /// <summary>
        /// Reopens a cart line for editing. The catalog product is looked up by Id in the category
        /// lists, falling back to Repository.GetProduct, and a clone is handed to CompositionPage
        /// together with the original line. The original line is removed from the cart after the
        /// page is built.
        /// </summary>
        private void EditMenu(object sender, RoutedEventArgs e)
        {
            var productOriginal = ((Button)sender).Tag;
            var productEdit = productOriginal as Product;

            if (productEdit != null)
            {
                // Cloning keeps changes made on the composition page off the shared catalog
                // instance.
                var product = Repository.Instance.CategoryList.SelectMany(s => s.ProductList).Where(c => c.Id == productEdit.Id).FirstOrDefault();
                if (product == null)
                {
                    product = Repository.Instance.GetProduct(productEdit.Id);
                }

                this._eventLang = null;
                this._eventCustomSelect = null;
                this._eventCustomConfirm = null;
                this._eventAddToCart = null;
                // The four event delegates are cleared just before this page change.
                this.ChangePage(new CompositionPage(this, _param, null, (Product)product.Clone(), productEdit));
                this.CartProduct.SelectedItem = null;

                cart.RemoveProduct(productEdit);
            }
        }

        /// <summary>
        /// Checkout entry point, which does nothing for an empty cart. A button Tag of
        /// "suggestionCancel" skips the suggestion step; any other Tag, or none, runs it.
        /// </summary>
        private void DisplayConfirm(object sender, RoutedEventArgs e)
        {
            var suggestionCancel = ((Button)sender).Tag as string;

            // Each early return below leaves the cart editable, since the read-only switch at the
            // end is not reached.
            if (this.cart.ProductList != null && this.cart.ProductList.Count > 0)
            {
                if (this.cart.ProductList.Any(p => p.HasSuggestion) && suggestionCancel != "suggestionCancel")
                {
                    var sp = new ServiceProduct();
                    List<Product> suggestionList = new List<Product>();
                    Repository repository = Repository.Instance;

                    // Gathers the Valid suggestions of every product flagged HasSuggestion; a null
                    // suggestion list counts as empty.
                    foreach (Product product in this.cart.ProductList.Where(p => p.HasSuggestion).ToList())
                    {
                        suggestionList.AddRange(repository.GetSuggestionList(product.Id)?.Where(x => x.Data.State == ProductState.Valid).ToList() ?? new List<Product>());
                    }

                    // Removes duplicates by Id and keeps the first; two cart products both
                    // suggesting Id 7 yield a single entry.
                    suggestionList = suggestionList.GroupBy(s => s.Id).Select(s => s.First()).ToList();

                    // Drops suggestions already in the cart. Because the list holds each Id only
                    // once, a single removal per cart line is enough.
                    foreach (var cartProduct in this.cart.ProductList)
                    {
                        var product = suggestionList.Where(p => p.Id == cartProduct.Id).FirstOrDefault();
                        if (product != null)
                        {
                            suggestionList.Remove(product);
                        }
                    }

                    // If any suggestions remain, the popup is shown and checkout stops until
                    // DisplayConfirm is called again.
                    if (suggestionList.Count > 0)
                    {
                        this.suggestionList.ItemsSource = suggestionList;
                        this.popupSuggestion.Visibility = Visibility.Visible;

                        return;
                    }

                    // When every suggestion is already in the cart, the suggestion text is hidden
                    // and checkout continues.
                    this.textblockSuggestion.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.cartActions.Visibility = Visibility.Hidden;
                }

                //---------------------------
                // Gestion du stock
                //---------------------------
                if (_param.STOCK == "1")
                {
                    // Stock is refreshed and then checked; any product returned stops checkout and
                    // shows the stock alert.
                    this.cart.StockUpdate();
                    List<Product> stockList = this.cart.StockControl();
                    if (stockList.Count > 0)
                    {
                        this.stockAlertContent.ItemsSource = stockList;
                        this.popupStockAlert.Visibility = Visibility.Visible;

                        return;
                    }
                }
                //---------------------------
                // Gestion de la précommande
                //---------------------------
                if (_param.PREPARATION_TIME == "1" && this.cart.ConsumptionChoice == "booking" && !string.IsNullOrEmpty(_param.SCHEDULE))
                {
                    // For pre-orders, the date starts at today's midnight and moves forward a week
                    // at a time until DeliveryWeek has an available day. Only 12 weeks are tried;
                    // if the first free day is three weeks out, 7 days are added three times and
                    // the date ends at today + 21.
                    this.cart.DeliveryDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);

                    // Boucle de recherche / Max 3 mois
                    for (int i = 0; i < 12; i++)
                    {
                        // Verification du jour
                        if (this.cart.DeliveryWeek.DayList.Where(d => d.Available).FirstOrDefault() != null)
                        {
                            break;
                        }

                        // DeliveryWeek is read again after each date change, and the notifications
                        // keep the bound views in step while the loop runs.
                        this.cart.DeliveryDate = this.cart.DeliveryDate.AddDays(7);
                        this.cart.NotifyPropertyChanged("DeliveryDate");
                        this.cart.NotifyPropertyChanged("DeliveryWeek");
                    }

                    this.cart.NotifyPropertyChanged("DeliveryWeek");
                    this.ModalDelivery.Visibility = Visibility.Visible;
                    this.ModalPayment.Visibility = Visibility.Collapsed;
                }
                //---------------------------
                // Today-Later
                //---------------------------
                else if ((this.cart.ConsumptionChoice != "booking" && this.cart.ConsumptionChoice != "takeaway") && cart.ProductList.Where(p => p.FetchLater == true || p.HasFetchLater || (p.ProductFetchLater != null && p.ProductFetchLater.Count > 0)).ToList().Count > 0)
                {
                    // The fetch-later modal applies only to choices other than booking and
                    // takeaway, and only when some line is flagged for later pickup in one of the
                    // three ways tested.
                    this.ModalFetchLater.Visibility = Visibility.Visible;
                }
                //---------------------------
                // Gestion de numéroteur
                //---------------------------
                else if (this.FrontViewModel.TrestleModule.IsAvailable)
                {
                    // TRESTLE_MANAGEMENT "1" and "2" both show the basic trestle modal. Other
                    // values show no modal, but the payment modal is still collapsed.
                    switch (this._param.TRESTLE_MANAGEMENT)
                    {
                        case "1":
                            this.ModalBasicTrestle.Visibility = Visibility.Visible;
                            break;
                        case "2":
                            this.ModalBasicTrestle.Visibility = Visibility.Visible;
                            break;
                    }
                    this.ModalPayment.Visibility = Visibility.Collapsed;
                }
                //---------------------------
                // Gestion des fidélités
                //---------------------------
                else if (this.cart.Customer != null && this.cart.Customer.State == 1 && this.cart.Customer.Fidelity != null && this.cart.Customer.Fidelity.Amount > 0)
                {
                    // Reached only for a customer with State 1 and a positive fidelity amount; the
                    // modal shows the cart total and the customer's fidelity pool.
                    this.modalFidelityText.Text = string.Format(this.Resources["customerCartTotal2"].ToString(), this.cart.Amount);
                    this.cart.NotifyPropertyChanged("Customer.Fidelity.AmountFormat");
                    this.fidelityPoolAmount.Text = this.cart.Customer.Fidelity.AmountFormat;

                    this.ModalFidelity.Visibility = Visibility.Visible;
                }
                else
                {
                    // A cart with amount 0, or with any restricted product (directly or inside a
                    // menu), goes straight to "money" without the payment choice.
                    if (this.cart.Amount == 0)
                    {
                        this.OrderStartAction("money");
                    }
                    else if(this.cart.ProductList.Where(p => p.IsRestricted == true).FirstOrDefault() != null
                        || this.cart.ProductList.Where(p => p.IsMenu).ToList().Where(p => p.ProductList.Any(mp => mp.IsRestricted == true)).FirstOrDefault() != null)
                    {
                        this.OrderStartAction("money");
                    }
                    else if (!string.IsNullOrEmpty(_param.PAYMENT_CASH_DISABLED) && _param.PAYMENT_CASH_DISABLED == "1"
                        || (!string.IsNullOrEmpty(_param.PAYMENT_TPE_DISABLED) && _param.PAYMENT_TPE_DISABLED == "1"))
                    {
                        // If cash is disabled the order goes to "cc", even when card is also
                        // disabled. Only when card alone is disabled does it go to "money". The
                        // payment choice modal appears only when neither flag is "1".
                        if (!string.IsNullOrEmpty(_param.PAYMENT_CASH_DISABLED) && _param.PAYMENT_CASH_DISABLED == "1")
                        {
                            this.OrderStartAction("cc");
                        }
                        else
                        {
                            this.OrderStartAction("money");
                        }
                    }
                    else
                    {
                        this.ModalPayment.Visibility = Visibility.Visible;
                    }
                }

                // Affichage de la popup de fin de commande
                this.cartContent.Visibility = Visibility.Collapsed;
                this.cartActions.Visibility = Visibility.Collapsed;
                this.cartTitle.Visibility = Visibility.Collapsed;

                // Every path that reaches this point hides cart editing and every popup, whatever
                // modal was chosen above, and shows the read-only cart.
                this.popupAllergen.Visibility = Visibility.Collapsed;
                this.popupCustom.Visibility = Visibility.Collapsed;
                this.popupLang.Visibility = Visibility.Collapsed;
                this.popupDesc.Visibility = Visibility.Collapsed;
                this.popupSuggestion.Visibility = Visibility.Collapsed;

                this.cartReadOnly.Visibility = Visibility.Visible;
            }
        }

        #endregion

        #region Custom

        /// <summary>
        /// Adds a customized product. It returns silently while any required custom has no selected
        /// value, and any exception is shown in a message box.
        /// </summary>
        private void AddCustom(Product productSelected)
        {
            try
            {
                //--------------------------------------
                // Verification des options obligatoires
                //--------------------------------------
                var customRequire = productSelected.CustomList.Where(c => c.IsRequired && !c.CustomValueList.Where(cv => cv.Selected).Any()).FirstOrDefault();
                // A required custom with at least one selected value passes this check.
                if (customRequire != null) return;

                //--------------------------------------
                // Calcule du prix du produit
                //--------------------------------------
                var product = (Product)productSelected.Clone();
                // The extra price is the sum of PriceExtra over all selected values of all
                // customs. For example, +0.50 and +1.00 raise the clone's price by 1.50, and the
                // catalog product is left unchanged.
                var price = productSelected.CustomList.Select(x => x.CustomValueList.Where(cv => cv.Selected).Sum(cv => cv.PriceExtra)).Sum();

                if (price.Value > 0)
                {
                    product.Price += price.Value;
                }

                //--------------------------------------
                // Ajout au panier
                //--------------------------------------
                if (!product.IsMenu)
                {
                    // Menus are not added here; only the popup is closed for them.
                    this.cart.AddProduct(product);
                    productSelected.NotifyPropertyChanged("IsInCart");

                    ((CollectionView)this.CartProduct.Items).MoveCurrentToLast();
                    // Scrolls the cart list to its last item so the new line is visible when it is
                    // placed at the end.
                    this.CartProduct.ScrollIntoView(((CollectionView)this.CartProduct.Items).CurrentItem);
                }

                //--------------------------------------
                // Redirection
                //--------------------------------------
                this.popupCustom.Visibility = Visibility.Collapsed;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Toggles an option value inside the custom that owns it, found among the items shown in
        /// customContent.
        /// </summary>
        private void UpdateCustom(CustomValue customValue)
        {
            var custom = (this.customContent.ItemsSource as ObservableCollection<Custom>).Where(x => x.CustomValueList.Any(cv => cv.Id == customValue.Id)).FirstOrDefault();

            // Selection
            if (custom.Type == CustomType.Multiple)
            {
                // Multiple-type customs toggle just the clicked value, so several values can be
                // selected at once.
                var cv = custom.CustomValueList.Where(cv => cv.Id == customValue.Id).FirstOrDefault();
                cv.Selected = !cv.Selected;
                cv.NotifyPropertyChanged("Selected");
                cv.NotifyPropertyChanged("SelectedBackground");
                cv.NotifyPropertyChanged("SelectedText");

            }
            // Non selected
            else
            {
                // Other customs keep exactly one value selected: the clicked one is selected and
                // all others cleared. Clicking the value that is already selected leaves it
                // selected. Each value raises three notifications so its background and text
                // bindings refresh as well.
                foreach (var cv in custom.CustomValueList)
                {
                    cv.Selected = cv.Id == customValue.Id;
                    cv.NotifyPropertyChanged("Selected");
                    cv.NotifyPropertyChanged("SelectedBackground");
                    cv.NotifyPropertyChanged("SelectedText");
                }
            }
        }

        #endregion
    }
}
