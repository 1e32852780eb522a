/*
 * Runs a step-by-step composition screen for a menu product. The product's Menu list is a sequence
 * of steps, each with its own product list; the user picks quantities per step, moves forward and
 * back, and finally adds the composed product to the parent window's cart. The constructor takes
 * over shared controls and event fields on WindowMain, so this page receives the next, previous,
 * cancel, add-to-cart and custom-option callbacks. Each quantity change goes through
 * MenuItemAction, which checks per-product and per-step limits, recomputes extra prices through
 * GetExtraPrice and the two ExtraPriceCalcul methods, and refreshes labels. Steps can carry JSON
 * conditions, checked by CheckStepCondition, that hide or skip them. StepEnd gathers the
 * selections, enforces the minimum of extra-priced items, and either shows a summary popup or
 * calls MenuAdd.
 */
using Newtonsoft.Json;
using ElneTro.Common;
using ElneTro.UI.Service;
using ElneTro.UI.View.Display;
using ElneTro.UI.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Menu = ElneTro.UI.ViewModel.Menu;

namespace ElneTro.UI.View.Front
{
    /// <summary>
    /// Logique d'interaction pour Composition.xaml
    /// </summary>
    public partial class CompositionPage : UserControl
    {
        /// <summary>
        /// Settings object. Its string flags COMPOSITION_DYNAMIC_PRICE, AUTO_MENU_STEPS,
        /// DISPLAY_RESUME, HOME_RETURN, FLAGSHIP_PRODUCT_PAGE and DARK_MODE are each compared with
        /// "1" to switch behaviour on.
        /// </summary>
        private readonly ElneTro.Common.Param _param;
        /// <summary>
        /// Host window. This page writes to many of its controls and event fields, so changes made
        /// here remain visible after the page is replaced.
        /// </summary>
        private readonly WindowMain _parent;
        /// <summary>
        /// Category the product was opened from. Null hides the previous button on the first step
        /// and changes where MenuAdd and StepPrevious navigate.
        /// </summary>
        private readonly Category _category;
        /// <summary>
        /// The menu product being composed. Its Menu list supplies the steps, and its ProductList,
        /// Amount and LinkReference are updated as selections change.
        /// </summary>
        private readonly Product _product;
        /// <summary>
        /// Steps in display order. Next and previous are found with SkipWhile and TakeWhile on Id,
        /// so list order decides the step sequence.
        /// </summary>
        private readonly List<ViewModel.Menu> _menuList;
        /// <summary>
        /// Current step. Every per-step calculation (limits, extra prices, labels) reads it, so it
        /// must point at the right step before those methods run.
        /// </summary>
        public ViewModel.Menu _menuSelected;
        /// <summary>
        /// Products composed earlier in a chain of linked products. MenuAdd appends this page's
        /// product and hands the list to the next page; on the final add every entry gets the same
        /// LinkReference.
        /// </summary>
        private List<Product> _linkedProductList;
        /// <summary>
        /// Becomes true about half a second after construction, set by a background task; until
        /// then MenuItemAdd ignores taps.
        /// </summary>
        private bool isReady;
        /// <summary>
        /// Product whose custom options are being edited in the parent's custom popup; AddCustom
        /// and UpdateCustom both act on it.
        /// </summary>
        private Product productSelected;
        /// <summary>
        /// Category filter shown in the parent's left menu; MenuFilterLoad fills it with the
        /// categories of the current step's products.
        /// </summary>
        private Filter CategoryFilter { get; set; }
        /// <summary>
        /// Order matters here. The product's price and quantity are reset, an edited product's
        /// earlier choices are applied, the first step is selected, and then controls and handlers
        /// are bound. Throws when the product has no steps. productEdit restores earlier choices,
        /// linkedProductList carries the earlier products of a linked chain, and directLink opens
        /// the replacement popup first when the product has replacements.
        /// </summary>
        public CompositionPage(WindowMain parent, ElneTro.Common.Param param, Category category, Product product, Product productEdit = null, List<Product> linkedProductList = null, bool? directLink = false)
        {
            this.InitializeComponent();
            this._param = param;
            this._parent = parent;
            this._category = category;
            this._product = product;
            this._linkedProductList = linkedProductList;

            // Shares the window's resource dictionary, so lookups such as "notEnoughProducts" and
            // "customWarning" on this page resolve.
            Resources = _parent.Resources;

            // Swaps the bottom bar from cart actions to composition actions; MenuAdd and
            // StepPrevious swap them back.
            _parent.cartActions.Visibility = Visibility.Collapsed;
            _parent.compositionActions.Visibility = Visibility.Visible;
            // A resource reference rather than a fixed text, so the label follows the window's
            // "next" resource.
            _parent.compositionStepNextText.SetResourceReference(TextBlock.TextProperty, "next");

            PageTitle.Text = category == null ? product.Name : product.Name ?? string.Empty;

            _menuList = product.Menu;

            // Starting state of the composed product: PriceExtra takes the base Price, quantity is
            // 1, and AmountFormat is the Amount text followed by a euro sign.
            _product.PriceExtra = _product.Price;
            _product.Quantity = 1;
            _product.AmountFormat = _product.Amount.ToString() + "€";
            _product.NotifyPropertyChanged("AmountFormat");

            // When editing, the quantities stored in productEdit.ProductList are copied onto the
            // matching step products by Id.
            if (productEdit != null)
            {
                MenuLoad(productEdit.ProductList);
            }

            // A menu product without steps cannot be composed; the exception message carries the
            // product Id.
            if (_menuList == null || _menuList.Count == 0)
            {
                throw new Exception($"NO_STEP_ON_THIS_PRODUCT_{product.Id}");
            }

            // Single-choice steps (MaxQuantity 1) hide the plus and minus controls, because
            // MenuItemAdd treats a second tap on the same product as a deselect.
            _menuList.Where(m => m.MaxQuantity == 1).SelectMany(x => x.ProductList).ToList().ForEach(x => x.HideQuantityAction = true);

            // Composition always starts on the first step in list order.
            _menuSelected = _menuList.First();

            //filter
            CategoryFilter = new Filter(_parent, this);
            // The filter is placed in the window's left menu; MenuFilterLoad then fills it for the
            // first step.
            _parent.LoadLeftMenu(CategoryFilter);
            MenuFilterLoad();

            // MenuStepUpdate touches UI elements, so the background task hands it to the
            // dispatcher. It runs on the UI thread once that thread is free, which is after the
            // constructor returns at the earliest.
            Task.Run(() =>
            {
                Dispatcher.Invoke(() =>
                {
                    MenuStepUpdate();
                });
            });

            // Computes DisplayExtraPrice for each product of the first step, so the extra-price
            // badges are right before the list is shown.
            foreach (Product product1 in _menuSelected.ProductList)
                CheckProductExtraPrice(_menuSelected, product1);

            // Binding order: the step list, then tile styling for the first step's products, then
            // the product list itself.
            stepList.ItemsSource = _menuList;
            StyleAdapter(_menuSelected.ProductList);
            productList.ItemsSource = _menuSelected.ProductList;
            // Without a category there is no earlier page to go back to from the first step, so
            // the previous button is hidden.
            if (_category == null)
                _parent.compositionStepPrevious.Visibility = Visibility.Hidden;
            else
                _parent.compositionStepPrevious.Visibility = Visibility.Visible;
            NoThanksInit();

            // The window's context is reused; ProductList_ScrollChanged casts it to WindowContext
            // to read display sizes.
            this.DataContext = _parent.DataContext;

            // The window's buttons and event fields are shared by every composition page. The
            // event fields set to null below drop handlers left by an earlier page, so only this
            // page's handlers run. ResetEvent is called on the two shared buttons before their
            // Click handler is attached.
            WindowMain.ResetEvent(_parent.menuCancelButton, Button.ClickEvent);
            _parent.menuCancelButton.Click += MenuCancel;

            WindowMain.ResetEvent(_parent.menuAddToCartButton, Button.ClickEvent);
            _parent.menuAddToCartButton.Click += MenuAdd;

            // Assigning null before += discards any handler that an earlier page subscribed.
            _parent._eventCustomSelect = null;
            _parent._eventCustomSelect += UpdateCustom;

            _parent._eventCustomConfirm = null;
            _parent._eventCustomConfirm += AddCustom;

            _parent._eventCompositionNext = null;
            _parent._eventCompositionNext += StepNext;

            _parent._eventCompositionPrevious = null;
            _parent._eventCompositionPrevious += StepPrevious;

            // Choosing a linked product runs MenuAdd with it, which carries this product into the
            // chain and opens a new CompositionPage for the linked one.
            if (_parent._eventCustomMenuLinkedProduct != null)
            {
                _parent._eventCustomMenuLinkedProduct = null;
            }

            _parent._eventCustomMenuLinkedProduct += (Product linkedProduct) =>
            {
                MenuAdd(linkedProduct);
            };

            // The running amount panel is shown only when COMPOSITION_DYNAMIC_PRICE is "1".
            if (!string.IsNullOrEmpty(_param.COMPOSITION_DYNAMIC_PRICE))
            {
                if (_param.COMPOSITION_DYNAMIC_PRICE == "1")
                {
                    compositionAmountStackPanel.Visibility = Visibility.Visible;
                }
            }
            // compositionPrice binds to the composed product, whose Amount and AmountFormat are
            // refreshed by UpdateCurrentProductAsync.
            compositionPrice.DataContext = _product;

            // With directLink true and replacements defined, the replacement popup opens over the
            // page. It lists the replacements next to the product itself. A choice reaches
            // AddToCartProduct only when it is Valid or a booking.
            if (directLink.HasValue && directLink.Value)
            {
                if (product.HasReplacement && _parent.popupReplacement.Visibility != Visibility.Visible)
                {
                    _parent.replacementList.ItemsSource = product.ReplacementList;
                    _parent.replacementDefault.ItemsSource = new List<Product>() { product };

                    _parent._eventAddToCart = (Product p) =>
                    {
                        if (p.Data.State == ProductState.Valid || p.IsBooking)
                        {
                            AddToCartProduct(p);
                        }
                    };

                    _parent.popupReplacement.Visibility = Visibility.Visible;
                }
            }

            // Enables taps after a 500 ms delay. The flag is written from a pool thread and read
            // by MenuItemAdd on the UI thread.
            Task.Run(() =>
            {
                Thread.Sleep(500);
                isReady = true;
            });
        }

        /// <summary>
        /// Marks the current step as selected and shows its title, then walks every step to set
        /// Hidden and Index. A step with a MenuCondition is hidden when CheckStepCondition fails,
        /// and Index counts only visible steps. Example: steps A, B (condition fails) and C get
        /// indices 1, 1 and 2. CheckStepCondition also resets a failing step's products to their
        /// default quantities, so calling this can change selections.
        /// </summary>
        private void MenuStepUpdate()
        {
            _menuSelected.Selected = true;
            _menuSelected.NotifyPropertyChanged("Selected");
            stepTitle.Text = _menuSelected.Title;

            int index = 0;
            foreach (ViewModel.Menu menu in _menuList)
            {
                if (!string.IsNullOrEmpty(menu.MenuCondition))
                {
                    if (!CheckStepCondition(menu))
                    {
                        menu.Hidden = true;
                    }
                    else
                    {
                        menu.Hidden = false;
                        index++;
                    }
                }
                else
                {
                    menu.Hidden = false;
                    index++;
                }

                menu.Index = index;
                menu.NotifyPropertyChanged("Hidden");
                menu.NotifyPropertyChanged("Index");
            }
        }

        /// <summary>
        /// Restores an earlier composition. Each saved product is matched by Id across all steps
        /// (the first match wins), marked selected and given the saved quantity. Then every step is
        /// made current in turn so GetExtraPrice, which reads _menuSelected, prices that step's
        /// products; the loop leaves _menuSelected on the last step, and the constructor resets it
        /// afterwards. Finally, products missing from the saved list are cleared to zero.
        /// </summary>
        private void MenuLoad(List<Product> productList)
        {
            foreach (Product product in productList)
            {
                Product selectedProduct = _menuList.SelectMany(m => m.ProductList).Where(p => p.Id == product.Id).FirstOrDefault();

                if (selectedProduct != null)
                {
                    selectedProduct.MenuSelected = true;
                    selectedProduct.IsSelected = true;
                    selectedProduct.Quantity = product.Quantity;
                }
            }

            foreach (ViewModel.Menu menu in _menuList)
            {
                // GetExtraPrice reads _menuSelected, so it must point at the step whose products
                // are being priced.
                _menuSelected = menu;

                foreach (Product product in menu.ProductList)
                {
                    product.PriceExtraTotal = GetExtraPrice(product, menu.ExtraQuantity);
                }
            }

            // A null MenuDefaultQuantity makes the >= 0 test false, so such products keep whatever
            // state they had.
            foreach (Product product in _menuList.SelectMany(m => m.ProductList).Where(p => !productList.Select(sp => sp.Id).Contains(p.Id) && p.MenuDefaultQuantity >= 0).ToList())
            {
                product.MenuSelected = false;
                product.IsSelected = false;
                product.Quantity = 0;
            }
        }

        /// <summary>
        /// Applies a quantity change (+1 or -1 from the callers) to a product of the current step.
        /// Returns false without changing anything when decreasing at or below MenuMinQuantity,
        /// increasing at or above MenuMaxQuantity, or increasing when the step total already
        /// reaches MaxQuantity; zero or null limits are not checked. Example: a step with
        /// MaxQuantity 2 and quantities 1 and 1 refuses any +1. On success it updates the quantity
        /// and prices, marks the product selected, may advance the step, and refreshes flags and
        /// the next label.
        /// </summary>
        private bool MenuItemAction(Product product, int quantity)
        {
            if (product.MenuMinQuantity != null)
            {
                if (product.MenuMinQuantity > 0)
                {
                    if (product.Quantity <= product.MenuMinQuantity && quantity < 0)
                    {
                        return false;
                    }
                }
            }

            if (product.MenuMaxQuantity != null)
            {
                if (product.MenuMaxQuantity > 0)
                {
                    if (product.Quantity >= product.MenuMaxQuantity && quantity > 0)
                    {
                        return false;
                    }
                }
            }

            // The step limit counts every product of the step, including this one.
            if (_menuSelected.MaxQuantity > 0)
            {
                if (_menuSelected.ProductList.Sum(p => p.Quantity) >= _menuSelected.MaxQuantity && quantity > 0)
                {
                    return false;
                }
            }

            // The quantity changes before pricing, because GetExtraPrice works from the new
            // quantities.
            product.Quantity += quantity;
            product.PriceExtraTotal = GetExtraPrice(product, _menuSelected.ExtraQuantity);

            product.NotifyPropertyChanged("Quantity");
            product.NotifyPropertyChanged("PriceExtraFormat");
            product.NotifyPropertyChanged("PriceToAddFormat");
            product.NotifyPropertyChanged("StateMenu");

            // The product stays selected even after a decrease; MenuItemLess clears the flags once
            // the quantity falls below 1.
            product.IsSelected = true;
            product.MenuSelected = true;

            product.NotifyPropertyChanged("MenuSelected");
            product.NotifyPropertyChanged("IsSelected");

            // AutoNextStep may switch _menuSelected. In that case the loop and NoThanksInit below
            // act on the new step.
            AutoNextStep();

            foreach (Product oProduct in _menuSelected.ProductList)
            {
                oProduct.NotifyPropertyChanged("QuantityMaxReach");
                CheckProductExtraPrice(_menuSelected, oProduct);
            }

            NoThanksInit();

            return true;
        }

        /// <summary>
        /// Returns the extra charge for the product's current Quantity within a step.
        /// productCountIndex is the running total of step items up to and including this product,
        /// as built by GetExtraPrice. stepExtraQuantity is the step's free allowance, and
        /// MenuExtraQuantity is the product's own allowance. The first matching branch picks how
        /// many units are charged at PriceExtra, less productExtraCount. Comparisons with a null
        /// nullable are false, so null limits skip those branches.
        /// </summary>
        private static decimal ExtraPriceCalcul(Product product, int productCountIndex, int? stepExtraQuantity)
        {
            // productExtraCount equals MenuDefaultQuantity once Quantity reaches it, otherwise 0.
            // When the default is null the test is false, so .Value is never read.
            int productExtraCount = product.Quantity >= product.MenuDefaultQuantity ? product.MenuDefaultQuantity.Value : 0;
            decimal extraProductPrice;

            // Worked example: Quantity 3, default 0, product allowance 1, step allowance 2, index
            // 3, PriceExtra 0.5. This branch fails (3 <= 1 is false), the next fails (0 > 2), and
            // the third fails (2 <= 1). The fourth matches, giving (3 - 2 - 0) × 0.5 = 0.5.
            if (productCountIndex > stepExtraQuantity && product.Quantity <= product.MenuExtraQuantity && stepExtraQuantity > product.MenuExtraQuantity)
            {
                extraProductPrice = (product.Quantity - productExtraCount) * product.PriceExtra;
            }
            else if (productCountIndex - product.Quantity > stepExtraQuantity)
            {
                extraProductPrice = (product.Quantity - productExtraCount) * product.PriceExtra;
            }
            else if (productCountIndex > stepExtraQuantity && stepExtraQuantity <= product.MenuExtraQuantity && productCountIndex > stepExtraQuantity)
            {
                extraProductPrice = (productCountIndex - stepExtraQuantity.Value - productExtraCount) * product.PriceExtra;
            }
            else if (productCountIndex > stepExtraQuantity && product.Quantity > product.MenuExtraQuantity && productCountIndex > stepExtraQuantity)
            {
                extraProductPrice = (productCountIndex - stepExtraQuantity.Value - productExtraCount) * product.PriceExtra;
            }
            else if (productCountIndex <= product.MenuExtraQuantity)
            {
                extraProductPrice = 0;
            }
            else
            {
                if (product.Quantity < product.MenuExtraQuantity && product.Quantity > stepExtraQuantity)
                {
                    extraProductPrice = (product.Quantity - stepExtraQuantity.Value - productExtraCount) * product.PriceExtra;
                }
                else if (stepExtraQuantity > product.MenuExtraQuantity)
                {
                    extraProductPrice = (product.Quantity - product.MenuExtraQuantity.Value - productExtraCount) * product.PriceExtra;
                }
                else
                {
                    extraProductPrice = (product.Quantity - stepExtraQuantity.GetValueOrDefault() - productExtraCount) * product.PriceExtra;
                }
            }

            // Selected custom values add their PriceExtra once per unit, e.g. two units with a 0.3
            // option add 0.6. With no selected values the sum is 0.
            extraProductPrice += product.Quantity * product.CustomList.Select(x => x.CustomValueList.Where(cv => cv.Selected).Sum(cv => cv.PriceExtra)).Sum().Value;

            return extraProductPrice;
        }

        /// <summary>
        /// Uses the same branches as ExtraPriceCalcul, evaluated as if Quantity were one higher
        /// while productCountIndex is passed unchanged. The result is the charge the product would
        /// carry after one more tap, which GetExtraPrice stores in PriceToAdd. In the second test,
        /// productCountIndex - Quantity + 1 is evaluated left to right as (index - Quantity) + 1.
        /// </summary>
        private static decimal ExtraPriceCalculNext(Product product, int productCountIndex, int? stepExtraQuantity)
        {
            int productExtraCount = product.Quantity + 1 >= product.MenuDefaultQuantity ? product.MenuDefaultQuantity.Value : 0;
            decimal extraProductPrice;

            if (productCountIndex > stepExtraQuantity && product.Quantity + 1 <= product.MenuExtraQuantity && stepExtraQuantity > product.MenuExtraQuantity)
            {
                extraProductPrice = (product.Quantity + 1 - productExtraCount) * product.PriceExtra;
            }
            else if (productCountIndex - product.Quantity + 1 > stepExtraQuantity)
            {
                extraProductPrice = (product.Quantity + 1 - productExtraCount) * product.PriceExtra;
            }
            else if (productCountIndex > stepExtraQuantity && stepExtraQuantity <= product.MenuExtraQuantity && productCountIndex > stepExtraQuantity)
            {
                extraProductPrice = (productCountIndex - stepExtraQuantity.Value - productExtraCount) * product.PriceExtra;
            }
            else if (productCountIndex > stepExtraQuantity && product.Quantity + 1 > product.MenuExtraQuantity && productCountIndex > stepExtraQuantity)
            {
                extraProductPrice = (productCountIndex - stepExtraQuantity.Value - productExtraCount) * product.PriceExtra;
            }
            else if (productCountIndex <= product.MenuExtraQuantity)
            {
                extraProductPrice = 0;
            }
            else
            {
                if (product.Quantity + 1 < product.MenuExtraQuantity && product.Quantity + 1 > stepExtraQuantity)
                {
                    extraProductPrice = (product.Quantity + 1 - stepExtraQuantity.Value - productExtraCount) * product.PriceExtra;
                }
                else if (stepExtraQuantity > product.MenuExtraQuantity)
                {
                    extraProductPrice = (product.Quantity + 1 - product.MenuExtraQuantity.Value - productExtraCount) * product.PriceExtra;
                }
                else
                {
                    extraProductPrice = (product.Quantity + 1 - stepExtraQuantity.GetValueOrDefault() - productExtraCount) * product.PriceExtra;
                }
            }
            // Custom options are counted for Quantity + 1 units.
            extraProductPrice += (product.Quantity + 1) * product.CustomList.Select(x => x.CustomValueList.Where(cv => cv.Selected).Sum(cv => cv.PriceExtra)).Sum().Value;

            return extraProductPrice;
        }

        /// <summary>
        /// Prices selectedProduct within _menuSelected and returns its new PriceExtraTotal. Along
        /// the way it also sets its PriceToAdd and refreshes the prices of the other selected
        /// products. There are four modes: both allowances set, only the step allowance, only the
        /// product allowance, and neither, which returns 0. The running totals add the other
        /// selected products in list order first and selectedProduct last.
        /// </summary>
        private decimal GetExtraPrice(Product selectedProduct, int? stepExtraQuantity)
        {
            int productCount = 0;
            if (stepExtraQuantity != null)
            {

                if (selectedProduct.MenuExtraQuantity != null)
                {
                    // Each other selected product is repriced with the running total up to and
                    // including itself.
                    foreach (Product product in _menuSelected.ProductList.Where(p => p.Quantity > 0 && p.IsSelected && p.Id != selectedProduct.Id).ToList())
                    {
                        productCount += product.Quantity;
                        product.PriceExtraTotal = ExtraPriceCalcul(product, productCount, stepExtraQuantity);
                        product.PriceToAdd = ExtraPriceCalculNext(product, productCount, stepExtraQuantity);

                        product.NotifyPropertyChanged("Quantity");
                        product.NotifyPropertyChanged("PriceExtraFormat");
                        product.NotifyPropertyChanged("PriceToAddFormat");
                        product.NotifyPropertyChanged("StateMenu");
                    }

                    // selectedProduct is counted last, so its index is the whole step total.
                    productCount += selectedProduct.Quantity;

                    selectedProduct.PriceToAdd = ExtraPriceCalculNext(selectedProduct, productCount, stepExtraQuantity);

                    return ExtraPriceCalcul(selectedProduct, productCount, stepExtraQuantity);
                }
            }

            // Reached when the step allowance is set but the product allowance is null.
            if (stepExtraQuantity != null)
            {
                foreach (Product product in _menuSelected.ProductList.Where(p => p.Quantity > 0 && p.IsSelected && p.Id != selectedProduct.Id).ToList())
                {
                    productCount += product.Quantity;

                    // Example with allowance 2 and other products of quantities 1 then 2: the
                    // totals are 1, which is free, and 3, which charges all 2 units at PriceExtra
                    // because 3 > 2.
                    if (productCount == stepExtraQuantity)
                    {
                        product.PriceExtraTotal = 0;
                        product.PriceToAdd = 0;
                    }
                    else
                    {
                        product.PriceExtraTotal = productCount > stepExtraQuantity ? product.Quantity * product.PriceExtra : 0;
                        product.PriceToAdd = productCount > stepExtraQuantity ? product.Quantity * product.PriceExtra : 0;
                    }

                    product.NotifyPropertyChanged("Quantity");
                    product.NotifyPropertyChanged("PriceExtraFormat");
                    product.NotifyPropertyChanged("PriceToAddFormat");
                    product.NotifyPropertyChanged("StateMenu");
                }

                productCount += selectedProduct.Quantity;

                // If the other products alone exceed the allowance, every unit of selectedProduct
                // is charged; otherwise only the units past it. Example: allowance 2, others total
                // 1, selected quantity 2, so the total is 3. PriceToAdd is (3 + 1 - 2) = 2 ×
                // PriceExtra and the return value is 1 × PriceExtra.
                selectedProduct.PriceToAdd = productCount - selectedProduct.Quantity + 1 > stepExtraQuantity
                    ? (selectedProduct.Quantity + 1) * selectedProduct.PriceExtra
                    : (productCount + 1 - stepExtraQuantity) < 0
                        ? 0
                        : (productCount + 1 - stepExtraQuantity).Value * selectedProduct.PriceExtra;

                return productCount - selectedProduct.Quantity > stepExtraQuantity
                    ? selectedProduct.Quantity * selectedProduct.PriceExtra
                    : (productCount - stepExtraQuantity) < 0 ? 0 : (productCount - stepExtraQuantity).Value * selectedProduct.PriceExtra;
            }

            // Only the product allowance is set. Units above MenuExtraQuantity are charged at
            // PriceExtra plus the selected options. Example: allowance 1, quantity 3, PriceExtra
            // 0.5, option 0.2 gives (3 - 1) × 0.7 = 1.4, with PriceToAdd (4 - 1) × 0.7 = 2.1.
            if (selectedProduct.MenuExtraQuantity != null)
            {
                productCount += selectedProduct.Quantity;
                selectedProduct.PriceToAdd = selectedProduct.Quantity + 1 > selectedProduct.MenuExtraQuantity
                    ? ((selectedProduct.Quantity + 1 - selectedProduct.MenuExtraQuantity) * (selectedProduct.PriceExtra + selectedProduct.CustomList.Select(x => x.CustomValueList.Where(cv => cv.Selected).Sum(cv => cv.PriceExtra)).Sum().Value)).Value
                    : 0;

                return selectedProduct.Quantity > selectedProduct.MenuExtraQuantity
                    ? ((selectedProduct.Quantity - selectedProduct.MenuExtraQuantity) * (selectedProduct.PriceExtra + selectedProduct.CustomList.Select(x => x.CustomValueList.Where(cv => cv.Selected).Sum(cv => cv.PriceExtra)).Sum().Value)).Value
                    : 0;
            }

            // With neither allowance set, nothing extra is charged.
            productCount += selectedProduct.Quantity;

            return 0;
        }

        /// <summary>
        /// Click handler for a product tile. It is ignored during the first half second; after that
        /// it adds the product taken from the button Tag and refreshes the composed product's list
        /// and amount.
        /// </summary>
        private void MenuItemAdd(object sender, RoutedEventArgs e)
        {
            if (!isReady)
            {
                return;
            }

            Product product = (sender as Button).Tag as Product;

            MenuItemAdd(product);

            UpdateCurrentProductAsync();
        }

        /// <summary>
        /// Skips products that are neither Valid nor bookings. A product with required customs
        /// opens the custom popup instead of being added while that popup is closed; AddCustom
        /// calls back here while the popup is still open, so the else branch then runs. In
        /// single-choice steps the tap clears the other products and toggles this one: at quantity
        /// 1 it returns to 0, otherwise it is added through MenuItemAction.
        /// </summary>
        private void MenuItemAdd(Product product)
        {
            if (product.Data.State != ProductState.Valid && !product.IsBooking)
            {
                return;
            }

            if (product.HasRequiredCustom && this._parent.popupCustom.Visibility != Visibility.Visible)
            {
                productSelected = product;

                foreach (Custom custom in productSelected.CustomList)
                {
                    // Options start unselected each time the popup opens, so an earlier choice is
                    // not carried over.
                    custom.CustomValueList.ForEach(v => v.Selected = false);
                }

                _parent.customWarning.Visibility = Visibility.Collapsed;
                _parent.popupCustom.Visibility = Visibility.Visible;

                _parent.customContent.ItemsSource = new ObservableCollection<Custom>(productSelected.CustomList);
            }
            else
            {
                if (_menuSelected.MaxQuantity == 1)
                {
                    // Annule les sélections des autres produits pour les menus à choix unique
                    _menuSelected.ProductList.Where(p => p.Id != product.Id).ToList().ForEach(p =>
                    {
                        p.Quantity = 0;
                        p.IsSelected = false;
                        p.MenuSelected = false;
                        p.PriceExtraTotal = 0;

                        p.NotifyPropertyChanged("Quantity");
                        p.NotifyPropertyChanged("PriceExtraFormat");
                        p.NotifyPropertyChanged("StateMenu");
                        p.NotifyPropertyChanged("PriceToAddFormat");
                        p.NotifyPropertyChanged("MenuSelected");
                        p.NotifyPropertyChanged("IsSelected");

                    });

                    // A second tap on the chosen product deselects it directly, without
                    // MenuItemAction, so no auto-advance or step repricing happens.
                    if (product.Quantity == 1)
                    {
                        product.Quantity = 0;
                        product.IsSelected = false;
                        product.MenuSelected = false;
                        product.PriceExtraTotal = 0;
                        product.NotifyPropertyChanged("Quantity");
                        product.NotifyPropertyChanged("PriceExtraFormat");
                        product.NotifyPropertyChanged("PriceToAddFormat");
                        product.NotifyPropertyChanged("StateMenu");
                        return;
                    }

                    if (MenuItemAction(product, 1))
                    {
                        product.IsSelected = true;
                        product.MenuSelected = true;
                        product.NotifyPropertyChanged("MenuSelected");
                        product.NotifyPropertyChanged("IsSelected");
                    }
                }
                else
                {
                    MenuItemAction(product, 1);
                }
            }
        }

        /// <summary>
        /// Plus button. Handled stops the routed click from bubbling to enclosing elements. It adds
        /// one through MenuItemAction, which can refuse at the limits, without the isReady and
        /// product-state checks of MenuItemAdd.
        /// </summary>
        private void MenuItemMore(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Product product = (sender as Button).Tag as Product;
            MenuItemAction(product, 1);

            UpdateCurrentProductAsync();
        }

        /// <summary>
        /// When AUTO_MENU_STEPS is "1" and the step total reaches a positive MaxQuantity, it moves
        /// on through StepNext. StepNext still validates the step and may show the missing-items
        /// popup instead.
        /// </summary>
        private void AutoNextStep()
        {
            //automatique
            int productCount = _menuSelected.ProductList.Sum(p => p.Quantity);
            if (this._param.AUTO_MENU_STEPS == "1")
            {
                if (_menuSelected.MaxQuantity > 0 && productCount >= _menuSelected.MaxQuantity)
                {
                    StepNext();
                }
            }
        }

        /// <summary>
        /// Minus button. It removes one through MenuItemAction and unselects the product when the
        /// quantity falls below 1. A refused decrease, at MenuMinQuantity, changes nothing.
        /// </summary>
        private void MenuItemLess(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Product product = (sender as Button).Tag as Product;

            if (MenuItemAction(product, -1) && product.Quantity < 1)
            {
                product.IsSelected = false;
                product.MenuSelected = false;

                product.NotifyPropertyChanged("MenuSelected");
                product.NotifyPropertyChanged("IsSelected");
            }

            UpdateCurrentProductAsync();
            NoThanksInit();
        }

        /// <summary>
        /// Rebuilds the composed product's ProductList from all steps and refreshes its Amount
        /// display. The body contains no await, so it runs synchronously on the caller's thread.
        /// </summary>
        private async Task UpdateCurrentProductAsync()
        {
            _product.ProductList = GetProductList();
            _product.NotifyPropertyChanged("ProductList");
            _product.NotifyPropertyChanged("Amount");
            _product.AmountFormat = _product.Amount.ToString() + "€";
            _product.NotifyPropertyChanged("AmountFormat");
        }

        /// <summary>
        /// Collects, across every step, the products the user selected plus unselected products
        /// whose quantity is below a positive MenuDefaultQuantity. Example: an unselected product
        /// with default 1 and quantity 0 is included; one with default 0 is not.
        /// </summary>
        private List<Product> GetProductList()
        {
            List<Product> productList = _menuList.SelectMany(m => m.ProductList.Where(p =>
            {
                if (!p.MenuSelected)
                {
                    return p.MenuDefaultQuantity > 0 && p.Quantity < p.MenuDefaultQuantity;
                }
                else
                {
                    return true;
                }
            }
            )
            ).ToList();
            return productList;
        }

        /// <summary>
        /// With a linked product, this product is appended to the chain and a fresh CompositionPage
        /// opens for a clone of the linked product; nothing is added to the cart yet. Without one,
        /// a new reference is given to every chained product and to this one, each is added to the
        /// cart, the cart scrolls to its last line, and the window navigates.
        /// </summary>
        private void MenuAdd(Product linkedProduct = null)
        {
            compositionAmountStackPanel.Visibility = Visibility.Collapsed;
            // ProductList is rebuilt so that the product carried forward or added holds the final
            // choices.
            _product.ProductList = GetProductList();

            if (linkedProduct != null)
            {
                if (_linkedProductList == null)
                {
                    _linkedProductList = new List<Product>();
                }

                _linkedProductList.Add(_product);

                _parent.cartActions.Visibility = Visibility.Visible;
                _parent.compositionActions.Visibility = Visibility.Collapsed;
                _parent.popupMenuConfirm.Visibility = Visibility.Hidden;

                // The new page composes a clone of the chosen product, which takes this product's
                // LinkReference.
                linkedProduct = (Product)linkedProduct.Clone();
                linkedProduct.LinkReference = _product.LinkReference;

                _parent.contentPage.Content = new CompositionPage(_parent, this._param, _category, linkedProduct, null, _linkedProductList);
            }
            else
            {
                // The first 8 characters of a GUID string, shared by every product of one chain.
                string reference = Guid.NewGuid().ToString().Substring(0, 8);

                if (_linkedProductList != null)
                {
                    foreach (Product oProduct in _linkedProductList)
                    {
                        oProduct.LinkReference = reference;
                        _parent.cart.AddMenu(oProduct);
                    }
                }

                _product.LinkReference = reference;
                _parent.cart.AddMenu(_product);
                _parent.CartProduct.Items.MoveCurrentToLast();
                _parent.CartProduct.ScrollIntoView(_parent.CartProduct.Items.CurrentItem);

                _parent.cartActions.Visibility = Visibility.Visible;
                _parent.compositionActions.Visibility = Visibility.Collapsed;
                _parent.popupMenuConfirm.Visibility = Visibility.Hidden;

                // Navigation after adding: home when HOME_RETURN is "1". Otherwise the left menu
                // is reset, using the category when it has more than one product; a category
                // holding a single product goes home instead.
                if (!string.IsNullOrEmpty(_param.HOME_RETURN) && _param.HOME_RETURN == "1")
                {
                    _parent.GoToHome();
                }
                else
                {
                    if (_category == null && _param.FLAGSHIP_PRODUCT_PAGE == "1")
                    {
                        _parent.ResetLeftMenu();
                    }
                    else if (_category == null)
                    {
                        _parent.ResetLeftMenu();
                    }
                    else if (_category != null && _category.ProductList.Count == 1)
                        _parent.GoToHome();
                    else
                        _parent.ResetLeftMenu(_category);
                }
            }
        }

        /// <summary>
        /// Add-to-cart button of the confirm popup; adds without a linked product.
        /// </summary>
        private void MenuAdd(object sender, RoutedEventArgs e)
        {
            MenuAdd(null);
        }

        /// <summary>
        /// Closes the confirm popup and returns to the first step, keeping the quantities chosen so
        /// far. The step list, filter, tiles and next label are rebuilt as on entry, and
        /// MenuStepUpdate may reset steps whose conditions now fail.
        /// </summary>
        private void MenuCancel(object sender, RoutedEventArgs e)
        {
            _menuSelected.Selected = false;
            _menuSelected.NotifyPropertyChanged("Selected");
            _menuSelected = _menuList.First();

            MenuStepUpdate();

            _parent.compositionStepNextText.SetResourceReference(TextBlock.TextProperty, "next");

            MenuFilterLoad();
            StyleAdapter(_menuSelected.ProductList);
            productList.ItemsSource = _menuSelected.ProductList;
            NoThanksInit();

            _parent.popupMenuConfirm.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Sets the next button text. It shows "finish" on the last step in the list. Otherwise it
        /// shows "next" when the step has a minimum, a product with a minimum or any quantity, and
        /// "compositionNoThanks" when it has none, so an untouched optional step offers a skip.
        /// SkipWhile followed by FirstOrDefault yields the current step itself.
        /// </summary>
        private void NoThanksInit()
        {
            if (_menuList.SkipWhile(x => x.Id != _menuSelected.Id).FirstOrDefault() == _menuList.Last())
            {
                _parent.compositionStepNextText.SetResourceReference(TextBlock.TextProperty, "finish");
            }
            else
            {
                if (_menuSelected.MinQuantity > 0 || _menuSelected.ProductList.Where(p => p.MenuMinQuantity > 0 || p.Quantity > 0).Any())
                    _parent.compositionStepNextText.SetResourceReference(TextBlock.TextProperty, "next");
                else
                    _parent.compositionStepNextText.SetResourceReference(TextBlock.TextProperty, "compositionNoThanks");
            }
        }

        /// <summary>
        /// Clears every selected product of the step, then advances. StepNext still validates, so a
        /// step with minimums reopens the missing-items popup.
        /// </summary>
        private void NoThanks_Click(object sender, RoutedEventArgs e)
        {
            foreach (Product p in _menuSelected.ProductList.Where(p => p.IsSelected && p.Quantity > 0).ToList())
            {
                p.IsSelected = false;
                p.Quantity = 0;
                p.PriceExtraTotal = 0;
                p.MenuSelected = false;
                p.NotifyPropertyChanged("IsSelected");
                p.NotifyPropertyChanged("Quantity");
                p.NotifyPropertyChanged("PriceExtraFormat");
                p.NotifyPropertyChanged("PriceToAddFormat");
                p.NotifyPropertyChanged("MenuSelected");
                p.NotifyPropertyChanged("StateMenu");
            }

            StepNext();
        }

        /// <summary>
        /// Checks per-product minimums first, then the step minimum, then the step maximum, where a
        /// MaxQuantity of 0 means no limit. Only the first failing kind is written to
        /// missingProducts, and the popup is shown. A null step minimum or maximum fails no
        /// comparison.
        /// </summary>
        private bool StepIsValid(ViewModel.Menu menu)
        {
            List<Product> emptyProduct = new List<Product>();
            var isValid = true;

            foreach (Product p in menu.ProductList)
            {
                if (p.MenuMinQuantity > 0 && p.Quantity < p.MenuMinQuantity)
                {
                    emptyProduct.Add(p);
                }
            }

            int productCount = menu.ProductList.Sum(p => p.Quantity);

            if (emptyProduct.Count > 0)
            {
                // Example: a product with minimum 2 and quantity 0 gives "2x " followed by its
                // name, and entries are joined with commas.
                _parent.missingProducts.Text = string.Join(", ", emptyProduct.Select(p => (p.MenuMinQuantity - p.Quantity)?.ToString() + "x " + p.Name).ToList());
                isValid = false;
            }
            else
            {
                if (productCount < menu.MinQuantity)
                {
                    // Example: MinQuantity 3 with 1 chosen gives "2" followed by the
                    // notEnoughProducts resource text.
                    _parent.missingProducts.Text = String.Format("{0} {1}", (menu.MinQuantity - productCount)?.ToString(), (string)Resources["notEnoughProducts"]);
                    isValid = false;
                }
                else
                {
                    if (productCount > menu.MaxQuantity)
                    {
                        if (menu.MaxQuantity != 0)
                        {
                            _parent.missingProducts.Text = String.Format("{0} {1}", (productCount - menu.MaxQuantity)?.ToString(), (string)Resources["tooManyProducts"]);
                            isValid = false;
                        }
                    }
                }
            }

            if (!isValid)
            {
                _parent.popupCompositionMenuMinQuantity.Visibility = Visibility.Visible;
                return false;
            }

            return true;
        }

        private void StepNext(object sender, RoutedEventArgs e)
        {
            StepNext();
        }

        /// <summary>
        /// After validation, finds the next step in list order, skipping any whose condition fails,
        /// and ends the composition when none remain. It then switches _menuSelected, refreshes
        /// step visibility, filter, tiles and labels, and scrolls to the top. Checking conditions
        /// also resets a skipped step's products (see CheckStepCondition).
        /// </summary>
        private void StepNext()
        {
            ViewModel.Menu nextMenu;
            if (StepIsValid(_menuSelected))
            {
                nextMenu = GetNextMenu(_menuSelected.Id);

                if (nextMenu == null)
                {
                    StepEnd();
                    return;
                }
                else
                {
                    if (!string.IsNullOrEmpty(nextMenu.MenuCondition))
                    {
                        bool stepConditionMet = CheckStepCondition(nextMenu);
                        // The loop stops when a step passes, has no condition, or the list runs
                        // out.
                        while (!stepConditionMet && nextMenu != null)
                        {
                            nextMenu = GetNextMenu(nextMenu.Id);

                            if (nextMenu != null && !string.IsNullOrEmpty(nextMenu.MenuCondition))
                            {
                                stepConditionMet = CheckStepCondition(nextMenu);
                            }
                            else
                            {
                                stepConditionMet = true;
                            }
                        }

                        if (nextMenu == null)
                        {
                            StepEnd();
                            return;
                        }
                    }
                }
            }
            else
            {
                return;
            }

            _menuSelected.Selected = false;
            _menuSelected.NotifyPropertyChanged("Selected");

            // NoThanksInit below sets the label again using the same last-step test.
            if (nextMenu == _menuList.Last())
            {
                _parent.compositionStepNextText.SetResourceReference(TextBlock.TextProperty, "finish");
            }

            _menuSelected = nextMenu;
            _menuSelected.Selected = true;
            _menuSelected.NotifyPropertyChanged("Selected");

            MenuStepUpdate();
            _parent.compositionStepPrevious.Visibility = Visibility.Visible;
            MenuFilterLoad();
            StyleAdapter(nextMenu.ProductList);
            productList.ItemsSource = nextMenu.ProductList;

            NoThanksInit();

            ScrollViewerComposition.ScrollToTop();
        }

        /// <summary>
        /// Returns the step after menuId in list order, or null at the end or when the Id is
        /// absent. As a side effect it refreshes the extra-price flags of that step's products.
        /// </summary>
        private ViewModel.Menu GetNextMenu(int menuId)
        {
            ViewModel.Menu nextMenu = _menuList
                .SkipWhile(x => x.Id != menuId)
                .Skip(1)
                .FirstOrDefault();

            if (nextMenu != null)
            {
                foreach (Product oProduct in nextMenu.ProductList)
                {
                    CheckProductExtraPrice(nextMenu, oProduct);
                }
            }

            return nextMenu;
        }

        /// <summary>
        /// Builds the summary using the same rule as GetProductList and loads suggested and
        /// required linked products from Repository. It then enforces the product's
        /// MinExtraQuantity: example, a minimum of 2 with one extra-priced product shows a popup
        /// asking for 1 more and stops. Required linked products hide the add button and show the
        /// required text. Finally it either shows the confirm popup (DISPLAY_RESUME "1") or adds
        /// straight away.
        /// </summary>
        private void StepEnd()
        {
            List<Product> productList = _menuList.SelectMany(m => m.ProductList.Where(p =>
            {
                if (!p.MenuSelected)
                {
                    return p.MenuDefaultQuantity > 0 && p.Quantity < p.MenuDefaultQuantity;
                }
                else
                {
                    return true;
                }
            }
            )
            ).ToList();
            _parent.productConfirmList.ItemsSource = productList;

            List<Product> suggestProductList = Repository.Instance.GetLinkedProduct(_product.LinkedProductList);

            _parent.linkedProductList.ItemsSource = suggestProductList;

            List<Product> requiredlinkedProduct = Repository.Instance.GetLinkedProductRequired(_product.LinkedProductList);

            // Counts summary products that carry an extra charge; a null ExcludeFromComposition
            // counts as not excluded.
            int extraProductSelectedCount = productList.Where(p => p.PriceExtraTotal > 0 && p.ExcludeFromComposition != true).ToList().Count;

            if (_product.MinExtraQuantity != null && _product.MinExtraQuantity > extraProductSelectedCount)
            {
                _parent.missingExtraQuantity.Text = string.Format(this._parent.Resources["compositionMissingExtraQuantity"].ToString(), _product.MinExtraQuantity - extraProductSelectedCount);

                _parent.popupCompositionMenuMinExtraQuantity.Visibility = Visibility.Visible;

                return;
            }

            if (requiredlinkedProduct.Count > 0)
            {
                _parent.linkedProduct.Visibility = Visibility.Visible;
                _parent.textblockSuggestion.Text = this._parent.Resources[("compositionRequiredLinkedProduct")].ToString();
                _parent.menuAddToCartButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                if (suggestProductList.Count > 0)
                {
                    _parent.linkedProduct.Visibility = Visibility.Visible;
                    _parent.menuAddToCartButton.Visibility = Visibility.Visible;
                }
                else
                {
                    _parent.menuAddToCartButton.Visibility = Visibility.Visible;
                    _parent.linkedProduct.Visibility = Visibility.Collapsed;
                }
            }

            _parent.menuConfirmTitle.Text = _product.Name;
            // menuConfirmInfo appears only when nothing at all was chosen.
            _parent.menuConfirmInfo.Visibility = productList.Count > 0 ? Visibility.Collapsed : Visibility.Visible;

            if (this._param.DISPLAY_RESUME == "1")
            {
                _parent.popupMenuConfirm.Visibility = Visibility.Visible;
            }
            else
            {
                MenuAdd();
            }
        }

        /// <summary>
        /// Parses the step's MenuCondition JSON and counts the conditions that are met.
        /// "productQuantity" needs a product with the given Reference in the referenced step at a
        /// quantity of at least Value; "stepQuantity" needs that step's total to reach Value. One
        /// met condition is enough. Unknown types and steps that cannot be found count as unmet.
        /// When none is met, the step's products are unselected and reset to their default quantity
        /// with no extra price.
        /// </summary>
        private bool CheckStepCondition(ViewModel.Menu menu)
        {
            int conditionvalid = 0;

            List<MenuCondition> conditions = JsonConvert.DeserializeObject<List<MenuCondition>>(menu.MenuCondition);

            foreach (MenuCondition condition in conditions)
            {
                ViewModel.Menu selectedMenu = _menuList.Where(s => s.Id == condition.Menu).FirstOrDefault();

                switch (condition.Type)
                {
                    case "productQuantity":

                        if (selectedMenu != null)
                        {
                            // Value is converted with Convert.ToInt16 before comparing, both here
                            // and in the stepQuantity case.
                            Product product = selectedMenu.ProductList.Where(p => p.Reference == condition.ProductReference && p.Quantity >= Convert.ToInt16(condition.Value)).FirstOrDefault();

                            if (product != null)
                            {
                                conditionvalid = conditionvalid + 1;
                            }
                        }

                        break;

                    case "stepQuantity":

                        if (selectedMenu != null)
                        {
                            if (selectedMenu.ProductList.Sum(p => p.Quantity) >= Convert.ToInt16(condition.Value))
                            {
                                conditionvalid = conditionvalid + 1;
                            }
                        }
                        break;
                }
            }

            if (conditionvalid == 0)
            {
                foreach (Product oProduct in menu.ProductList)
                {
                    oProduct.MenuSelected = false;
                    oProduct.IsSelected = false;
                    // A null MenuDefaultQuantity resets the product to 0.
                    oProduct.Quantity = oProduct.MenuDefaultQuantity.HasValue ? oProduct.MenuDefaultQuantity.Value : 0;
                    oProduct.PriceExtraTotal = 0;
                }
            }

            return conditionvalid == 0 ? false : true;

        }

        private void StepPrevious(object sender, RoutedEventArgs e)
        {
            StepPrevious();
        }

        /// <summary>
        /// Moves to the step before the current one. From the first step it leaves the page: popups
        /// close, the left menu is reset for the category, and the bottom bar switches back. If the
        /// previous step's condition fails, that step becomes current and the method recurses, so
        /// hidden steps are skipped backwards; reaching the front from a hidden step leaves the
        /// page.
        /// </summary>
        private void StepPrevious()
        {
            ViewModel.Menu previousMenu = _menuList.TakeWhile(x => x.Id != _menuSelected.Id).LastOrDefault();

            if (previousMenu == null)
            {
                // Closes this page's amount panel and popups so none of them stays over the view
                // shown next.
                compositionAmountStackPanel.Visibility = Visibility.Collapsed;

                _parent.popupAllergen.Visibility = Visibility.Hidden;
                _parent.popupCustom.Visibility = Visibility.Hidden;
                _parent.popupLang.Visibility = Visibility.Hidden;

                if (_category == null)
                    _parent.ResetLeftMenu();
                else if (_category.ProductList.Count == 1)
                    _parent.ResetLeftMenu(_category, true);
                else
                    _parent.ResetLeftMenu(_category);

                _parent.cartActions.Visibility = Visibility.Visible;
                _parent.compositionActions.Visibility = Visibility.Collapsed;
            }
            else
            {
                if (previousMenu != null)
                {
                    if (!string.IsNullOrEmpty(previousMenu.MenuCondition))
                    {
                        if (!CheckStepCondition(previousMenu))
                        {
                            previousMenu = _menuList.Where(m => m.Id == previousMenu.Id).OrderByDescending(m => m.Position).LastOrDefault();
                            _menuSelected.Selected = false;
                            _menuSelected.NotifyPropertyChanged("Selected");

                            previousMenu.Selected = true;
                            _menuSelected = previousMenu;

                            MenuStepUpdate();
                            StepPrevious();

                            return;
                        }
                    }
                }

                _parent.compositionStepPrevious.Visibility = Visibility.Visible;
                _menuSelected.Selected = false;
                _menuSelected.NotifyPropertyChanged("Selected");

                previousMenu.Selected = true;
                _menuSelected = previousMenu;

                MenuStepUpdate();

                _parent.compositionStepNextText.SetResourceReference(TextBlock.TextProperty, "next");

                // A step with no products keeps the tiles and filter of the step just left.
                if (previousMenu.ProductList != null && previousMenu.ProductList.Count > 0)
                {
                    MenuFilterLoad();
                    StyleAdapter(previousMenu.ProductList);
                    productList.ItemsSource = previousMenu.ProductList;
                    NoThanksInit();

                    ScrollViewerComposition.ScrollToTop();
                }
            }
        }

        /// <summary>
        /// Shows the scroll hint when the content is taller than the configured CompositionScroll
        /// height. In dark mode (DARK_MODE "1") the black image is collapsed, otherwise the white
        /// one.
        /// </summary>
        private void ProductList_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ScrollViewer scrollViewer = e.OriginalSource as ScrollViewer;

            if (scrollViewer != null && scrollViewer.ExtentHeight > (DataContext as WindowContext).Display.CompositionScroll.Height)
            {
                scrollImage.Visibility = Visibility.Visible;
                if (!string.IsNullOrEmpty(this._param.DARK_MODE) && !string.IsNullOrEmpty(this._param.DARK_MODE) &&
                     this._param.DARK_MODE == "1")
                {
                    scrollImageBlack.Visibility = Visibility.Collapsed;
                }
                else
                {
                    scrollImageWhite.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                scrollImage.Visibility = Visibility.Collapsed;

            }
        }

        /// <summary>
        /// Opens the description popup for the tile's product; Handled keeps the click from
        /// bubbling.
        /// </summary>
        private void DescButtonShow_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Product product = (sender as Button).Tag as Product;

            _parent.popupDescProduct.ItemsSource = new List<Product> { product };

            _parent.description.Text = product.Description;
            _parent.popupDesc.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Opens the custom-options popup for a product with all options cleared. Confirming goes
        /// through AddCustom, which also adds one unit.
        /// </summary>
        private void CustomButtonShow_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            productSelected = (sender as Button).Tag as Product;

            foreach (Custom custom in productSelected.CustomList)
            {
                custom.CustomValueList.ForEach(v => v.Selected = false);
            }

            _parent.customWarning.Visibility = Visibility.Collapsed;
            _parent.popupCustom.Visibility = Visibility.Visible;
            _parent.customContent.ItemsSource = new ObservableCollection<Custom>(productSelected.CustomList);

        }


        /// <summary>
        /// Confirm handler of the custom popup. If a required custom has no selected value, it
        /// shows the warning with that custom's name and keeps the popup open. Otherwise it adds
        /// the product through MenuItemAdd, recomputes its PriceExtraTotal with ExtraPriceCalcul
        /// using its own quantity as the running total, refreshes the composed product and closes
        /// the popup. Any exception is shown in a message box.
        /// </summary>
        private void AddCustom()
        {
            try
            {
                Custom oCustom = productSelected.CustomList.Where(c => c.IsRequired && !c.CustomValueList.Where(cv => cv.Selected).Any()).FirstOrDefault();
                if (oCustom != null)
                {
                    string format = Resources["customWarning"].ToString();
                    _parent.customWarning.Text = string.Format(format, oCustom.Name);
                    _parent.customWarning.Visibility = Visibility.Visible;
                }
                else
                {
                    MenuItemAdd(productSelected);

                    productSelected.PriceExtraTotal = ExtraPriceCalcul(productSelected, productSelected.Quantity, _menuSelected.ExtraQuantity);

                    UpdateCurrentProductAsync();

                    productSelected.NotifyPropertyChanged("PriceExtraTotal");
                    productSelected.NotifyPropertyChanged("Quantity");
                    productSelected.NotifyPropertyChanged("PriceExtraFormat");
                    productSelected.NotifyPropertyChanged("PriceToAddFormat");
                    productSelected.NotifyPropertyChanged("StateMenu");

                    _parent.popupCustom.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Selection handler for a custom value. It finds the value's Custom in the popup's list by
        /// value Id. A Multiple custom toggles that value; any other type selects it and unselects
        /// its siblings. The product's name with options is refreshed unless the replacement popup
        /// is open.
        /// </summary>
        private void UpdateCustom(CustomValue customValue)
        {
            Custom oCustom = ((_parent.customContent.ItemsSource as ObservableCollection<Custom>).Where(x => x.CustomValueList.Any(cv => cv.Id == customValue.Id)).FirstOrDefault());

            if (oCustom.Type == CustomType.Multiple)
            {
                CustomValue oCustomValue = oCustom.CustomValueList.Where(cv => cv.Id == customValue.Id).FirstOrDefault();

                oCustomValue.Selected = !oCustomValue.Selected;
                oCustomValue.NotifyPropertyChanged("Selected");

                oCustomValue.NotifyPropertyChanged("SelectedBackground");
                oCustomValue.NotifyPropertyChanged("SelectedText");
            }
            else
            {
                foreach (CustomValue oCustomValue in oCustom.CustomValueList)
                {
                    oCustomValue.Selected = oCustomValue.Id == customValue.Id;
                    oCustomValue.NotifyPropertyChanged("Selected");

                    oCustomValue.NotifyPropertyChanged("SelectedBackground");
                    oCustomValue.NotifyPropertyChanged("SelectedText");
                }
            }

            if (_parent.popupReplacement.Visibility != Visibility.Visible)
            {
                productSelected.NotifyPropertyChanged("NameWithCustom");
            }
        }

        /// <summary>
        /// Shows the frozen-product information popup; Handled keeps the tile from also reacting.
        /// </summary>
        private void Frozen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            _parent.popupFrozen.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Shows the restricted-product popup; Handled stops the click from bubbling further.
        /// </summary>
        private void Restricted_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            _parent.popupRestricted.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Flags a product as QuantityMaxReach when its own MenuMaxQuantity is reached or the step
        /// total reaches MaxQuantity; zero or null limits never trigger. Example: with MaxQuantity
        /// 3 and quantities 2 and 1, every product of the step is flagged.
        /// </summary>
        private static void CheckProductMaxReach(ViewModel.Menu menu)
        {
            int menuQuantity = menu.ProductList.Sum(p => p.Quantity);

            foreach (Product oProduct in menu.ProductList)
            {
                if ((oProduct.MenuMaxQuantity > 0 && oProduct.Quantity >= oProduct.MenuMaxQuantity) || (menu.MaxQuantity > 0 && menuQuantity >= menu.MaxQuantity))
                {
                    oProduct.QuantityMaxReach = true;
                }
                else
                {
                    oProduct.QuantityMaxReach = false;
                }

                oProduct.NotifyPropertyChanged("QuantityMaxReach");
            }
        }

        /// <summary>
        /// Refreshes the max flags for the whole step, then shows the product's extra price only
        /// when all of these hold: not at max, minimum met, quantity at or above its own allowance,
        /// its MinExtraQuantity and the step allowance (null allowances count as 0), and a non-zero
        /// PriceExtra. A null MinExtraQuantity makes that comparison false, which hides the price.
        /// Because it is called per product, CheckProductMaxReach reruns for each one.
        /// </summary>
        private static void CheckProductExtraPrice(ViewModel.Menu menu, Product product)
        {
            CheckProductMaxReach(menu);

            if (!product.QuantityMaxReach)
            {
                product.DisplayExtraPrice = (product.MenuMinQuantity == null || product.MenuMinQuantity <= product.Quantity) && product.Quantity >= (product.MenuExtraQuantity ?? 0) && product.Quantity >= product.MinExtraQuantity && product.Quantity >= (menu.ExtraQuantity ?? 0) && product.PriceExtra != 0;
            }
            else
            {
                product.DisplayExtraPrice = false;
            }

            product.NotifyPropertyChanged("DisplayExtraPrice");

            // DisplayExtraPrice was assigned just above, so reading .Value here cannot fail.
            if(product.DisplayExtraPrice.Value)
            {
                product.NotifyPropertyChanged("PriceExtraDisplayFormat");
            }
        }

        /// <summary>
        /// Handles a product chosen in the replacement popup. Invalid or out-of-stock non-booking
        /// products only close the popup. A product with replacements reopens the popup with a
        /// clone marked HasReplacement false as the default, so picking that default skips this
        /// branch. Required customs open the custom popup, a menu product opens a new
        /// CompositionPage for a clone, and any other product is cloned into the cart before going
        /// home.
        /// </summary>
        private void AddToCartProduct(Product product)
        {
            Product p = (Product)product.Clone();

            if ((product.Data.State != ProductState.Valid && !product.IsBooking) || (product.IsOutOfStock && !product.IsBooking))
            {
                _parent.popupReplacement.Visibility = Visibility.Hidden;
                return;
            }

            if (product.HasReplacement && _parent.popupReplacement.Visibility != Visibility.Visible)
            {
                _parent.replacementList.ItemsSource = product.ReplacementList;
                p.HasReplacement = false;
                _parent.replacementDefault.ItemsSource = new List<Product>() { p };

                _parent._eventAddToCart = (Product p) =>
                {
                    if (p.Data.State == ProductState.Valid || p.IsBooking)
                    {
                        AddToCartProduct(p);
                    }

                };
                _parent.popupReplacement.Visibility = Visibility.Visible;
            }
            else if (product.HasRequiredCustom)
            {
                productSelected = product;
                _parent.customContent.ItemsSource = new ObservableCollection<Custom>(productSelected.CustomList);
                _parent.customWarning.Visibility = Visibility.Collapsed;
                _parent.popupCustom.Visibility = Visibility.Visible;
                _parent.popupReplacement.Visibility = Visibility.Hidden;
            }
            else if (product.IsMenu && product.Menu != null && product.Menu.Count > 0)
            {
                _parent.popupReplacement.Visibility = Visibility.Hidden;
                Product oProduct = (Product)product.Clone();
                // The custom handlers are removed before the new page is built; its constructor
                // assigns its own.
                _parent._eventCustomSelect -= UpdateCustom;
                _parent._eventCustomConfirm -= AddCustom;

                _parent.ChangePage(new CompositionPage(_parent, this._param, _category, oProduct));
            }
            else
            {
                _parent.popupReplacement.Visibility = Visibility.Hidden;
                Product cartProduct = (Product)product.Clone();
                _parent.cart.AddProduct(cartProduct);

                _parent.CartProduct.Items.MoveCurrentToLast();
                _parent.CartProduct.ScrollIntoView(_parent.CartProduct.Items.CurrentItem);

                _parent.GoToHome();
            }
        }

        /// <summary>
        /// Toggles the left filter menu based on its current visibility.
        /// </summary>
        private void MenuToggle_Click(object sender, RoutedEventArgs e)
        {
            if (this._parent.LeftMenuContainer.Visibility == Visibility.Visible)
            {
                MenuFilterHide();
            }
            else
            {
                MenuFilterShow();
            }
        }

        /// <summary>
        /// Shows the left filter and narrows the product grid to the ProductContent width.
        /// StyleAdapter reads the same visibility, so step changes call this before StyleAdapter.
        /// </summary>
        private void MenuFilterShow()
        {
            this._parent.LeftMenuContainer.Visibility = Visibility.Visible;
            this.GridProducts.Width = (this._parent.DataContext as WindowContext).Display.ProductContent.Width;
            ScrollViewerComposition.ScrollToTop();
        }

        /// <summary>
        /// Hides the left filter and widens the product grid to the full Content width.
        /// </summary>
        private void MenuFilterHide()
        {
            this._parent.LeftMenuContainer.Visibility = Visibility.Collapsed;
            this.GridProducts.Width = (this._parent.DataContext as WindowContext).Display.Content.Width;
            ScrollViewerComposition.ScrollToTop();
        }

        /// <summary>
        /// Lets the window's display settings style the tiles, passing whether the filter is hidden
        /// and whether displayCompositionGridFull is "1". When compositionActionBarTop exists, its
        /// value goes through Convert.ToInt16 and becomes every tile's QuantityControlPosition.
        /// </summary>
        private void StyleAdapter(List<Product> productList)
        {
            (this._parent.DataContext as WindowContext).Display.StyleAdapter(productList,
                this._parent.LeftMenuContainer.Visibility != Visibility.Visible,
                (this.Resources["displayCompositionGridFull"] != null) && this.Resources["displayCompositionGridFull"].ToString() == "1");

            if (this.Resources["compositionActionBarTop"] != null)
            {
                productList.ForEach(x => x.ProductStyle.QuantityControlPosition = Convert.ToInt16(this.Resources["compositionActionBarTop"]));
            }

        }

        /// <summary>
        /// Shows or hides the category filter according to the step's Filter flag, where 1 shows
        /// it. A filtered step offers the distinct CategoryDefault values of its products that
        /// match a base category with a positive Id, each reset to unfiltered. The filter update is
        /// queued through the dispatcher. Otherwise the filter is updated with null.
        /// </summary>
        private void MenuFilterLoad()
        {
            // Every step starts with all its products shown, before its tiles are made.
            Filter.InitProductList(_menuSelected.ProductList);
            if (_menuSelected.Filter == 1)
            {
                MenuFilterShow();
                this.HideMenuButton.Visibility = Visibility.Visible;

                Task.Run(() =>
                {
                    Dispatcher.Invoke(() =>
                    {
                        var categoryIdList = _menuSelected.ProductList.Select(p => p.CategoryDefault).Distinct();

                        List<Category> categoryFilterList = Repository.Instance.CategoryBaseList.Where(c => categoryIdList.Any(x => x == c.Id) && c.Id > 0).ToList();
                        categoryFilterList.ForEach(x => x.Filtered = false);

                        this.CategoryFilter.Update(categoryFilterList);
                    });
                });
            }
            else
            {
                MenuFilterHide();
                this.HideMenuButton.Visibility = Visibility.Collapsed;

                Task.Run(() =>
                {
                    Dispatcher.Invoke(() =>
                    {
                        this.CategoryFilter.Update(null);
                    });
                });
            }
        }
    }
}
