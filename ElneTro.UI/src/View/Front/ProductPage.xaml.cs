/*
 * Shows the products of one category and routes each tapped product toward the cart. A tap goes
 * through a chain of checks: first the description when the parameters require it, then a
 * replacement popup, a required-customisation popup, the composition page for menus, or a direct
 * add. The page uses the main window's resources, data context and popups. In the constructor it
 * hooks its handlers onto the window's customisation and cart events, replacing whatever was
 * attached before. productSelected carries the product from the moment a popup opens until that
 * popup is confirmed.
 */
using ElneTro.UI.View.Display;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ElneTro.UI.View.Front;

/// <summary>
/// Logique d'interaction pour ProductPage
/// </summary>
public partial class ProductPage : UserControl
{
    /// <summary>
    /// Hosting window; this page drives its popups, cart list and event slots directly.
    /// </summary>
    private readonly WindowMain _parent;
    private readonly Common.Param _param;
    private readonly Service.Repository _repository = Service.Repository.Instance;
    /// <summary>
    /// Null when the page opens without a category; GetProducts then passes null to the repository,
    /// and AddToCart sets CategoryDefault to 0.
    /// </summary>
    private readonly ViewModel.Category _category;
    /// <summary>
    /// Product whose description or customisation popup is open; AddCustom and
    /// PopupDescButtonAddToCart_Click act on it after the popup returns.
    /// </summary>
    private ViewModel.Product productSelected { get; set; }
    /// <summary>
    /// Set to null by every branch of AddToCartProduct except the blocked one.
    /// </summary>
    private ViewModel.GroupedProduct GroupedProduct { get; set; }

    public ProductPage(WindowMain parent, Common.Param param, ViewModel.Category? category = null)
    {
        InitializeComponent();

        _param = param;
        _parent = parent;
        // Sharing the window's resources lets lookups such as "customWarning" and
        // "displayCompositionGridFull" resolve from this page.
        Resources = _parent.Resources;
        DataContext = _parent.DataContext;

        if (category != null) { _category = category;
            PageTitle.Text = _category.Name;

            // GESTION DE LA "DERNIERE" LIGNE
            if (_category.ProductList != null && _category.ProductList.Count > 0)
            {
                // Clears IsLast on every product and sets it only on the final one, so exactly one
                // row ends up marked whatever flags the list already had. Example: with three
                // products where the first was marked, only the third is marked afterwards.
                _category.ProductList.Where(p => p.IsLast == true).ToList().ForEach(x => { x.IsLast = false; });
                _category.ProductList.Last().IsLast = true;
            }
        }

        GetProducts();
        // Each slot is nulled before subscribing, so the window calls only this page's handlers,
        // and reopening the page does not stack a second subscription.
        _parent._eventCustomSelect = null;
        _parent._eventCustomSelect += UpdateCustom;
        _parent._eventCustomConfirm = null;
        _parent._eventCustomConfirm += AddCustom;
        _parent._eventUpdateCart = null;
        _parent._eventUpdateCart += UpdateCart;
    }

    private void GetProducts()
    {
        // The third argument to StyleAdapter is true only when the resource
        // displayCompositionGridFull exists and prints as "1".
        var products = _repository.GetProductFull(_category);
        ((WindowContext)_parent.DataContext).Display.StyleAdapter(products, false, Resources["displayCompositionGridFull"] != null && Resources["displayCompositionGridFull"].ToString() == "1");
        // UpdateCart casts ItemsSource back to List<Product>, so whatever is bound here must be a
        // List.
        productList.ItemsSource = products;
    }

    private void UpdateCart()
    {
        // Re-raises IsInCart on each listed product so their bindings refresh without reloading
        // the list.
        foreach (ViewModel.Product product in (List<ViewModel.Product>)productList.ItemsSource)
        {
            product.NotifyPropertyChanged("IsInCart");
        }
    }

    /// <summary>
    /// AJOUT AU PANIER VIA LA POPUP PERSONALISATION
    /// </summary>
    private void AddCustom()
    {
        // Any exception from the steps below is shown in a message box instead of leaving the
        // handler.
        try
        {
            // Looks for the first required customisation with no selected value. If one exists,
            // its name is formatted into the warning and the popup stays open; for example, a
            // required "Sauce" with nothing picked shows that name and adds nothing.
            ViewModel.Custom customWarning = productSelected.CustomList.Where(c => c.IsRequired && !c.CustomValueList.Where(cv => cv.Selected).Any()).FirstOrDefault();
            if (customWarning != null)
            {
                _parent.customWarning.Text = string.Format(Resources["customWarning"].ToString(), customWarning.Name);
                _parent.customWarning.Visibility = Visibility.Visible;
                return;
            }

            if (productSelected.CustomList == null || productSelected.CustomList.Count == 0)
            {
                return;
            }

            // The clone is taken before the selections on productSelected are reset, and the extra
            // price below is summed from the clone's customisations.
            var product = (ViewModel.Product)productSelected.Clone();

            // REINIT DES VALEURS
            foreach (var custom in productSelected.CustomList)
            {
                foreach (var val in custom.CustomValueList)
                {
                    val.Selected = false;
                    val.NotifyPropertyChanged("Selected");
                }
            }
            productSelected.NotifyPropertyChanged("CustomList");

            // Sums the PriceExtra of every selected value across all customisations. Example: a
            // 5.00 base with values at 0.50 and 1.00 selected becomes 6.50; with nothing selected
            // the sum is 0 and the price stays as it is.
            decimal? priceExtra = product.CustomList.Select(x => x.CustomValueList.Where(cv => cv.Selected).Sum(cv => cv.PriceExtra)).Sum();
            if (priceExtra > 0)
            {
                product.Price += priceExtra.Value;
            }

            // Non-menu products are added to the cart, and the last cart line is scrolled into
            // view. Menus instead open the composition page with the priced clone.
            if (product.IsMenu == false)
            {
                _parent.cart.AddProduct(product);
                _parent.CartProduct.Items.MoveCurrentToLast();
                _parent.CartProduct.ScrollIntoView(_parent.CartProduct.Items.CurrentItem);
            }
            else
            {
                _parent.CartProduct.Items.MoveCurrentToLast();
                _parent.CartProduct.ScrollIntoView(_parent.CartProduct.Items.CurrentItem);
                _parent.ChangePage(new CompositionPage(_parent, _param, _category, product));
            }

            _parent.popupCustom.Visibility = Visibility.Hidden;
            if (_parent.popupReplacement.Visibility == Visibility)
            {
                _parent.popupReplacement.Visibility = Visibility.Collapsed;
                // Dropping the callback stops a pending replacement choice from re-entering
                // AddToCartProduct.
                _parent._eventAddToCart = null;
            }
            _parent.customWarning.Visibility = Visibility.Collapsed;
        }
        catch (Exception ex) { MessageBox.Show(ex.Message); }
    }

    private void AddToCart(object sender, RoutedEventArgs e)
    {
        // The button's Tag carries the product it represents.
        var product = (sender as Button).Tag as ViewModel.Product;

        if (_category != null)
        {
            product.CategoryDefault = _category.Id;
        }
        else
        {
            // On a ajouter un produit au panier sans avoir cliquer sur une categorie
            product.CategoryDefault = 0;
        }

        // Only valid, in-stock products go further, or booking products whatever their state;
        // anything else is ignored. When PRODUCTS_DESC_REQUIRED is "1" and a description exists,
        // the description popup opens first, and its add button later resumes through
        // PopupDescButtonAddToCart_Click.
        if ((product.Data.State == ViewModel.ProductState.Valid && product.IsOutOfStock == false) || product.IsBooking == true) 
        {
            // CHECK DES DESC
            if (!String.IsNullOrEmpty(product.Description) && 
                !String.IsNullOrEmpty(_param.PRODUCTS_DESC_REQUIRED) && 
                _param.PRODUCTS_DESC_REQUIRED == "1")
            {
                productSelected = product;
                ShowDescription(product);
                return;
            }
            AddToCartProduct(product);
        }
    }

    private void AddToCartProduct(ViewModel.Product product)
    {
        var productTmp = (ViewModel.Product)product.Clone();

        // The branches are tried in order and the first match wins. This one blocks a product that
        // is not valid or is out of stock, unless it is a booking, and only closes the popups.
        if ((product.Data.State != ViewModel.ProductState.Valid && product.IsBooking == false) || (product.IsOutOfStock && product.IsBooking == false))
        {
            _parent.popupReplacement.Visibility = Visibility.Hidden;
            _parent.popupGroupedProduct.Visibility = Visibility.Hidden;
            return;
        }
        else if (product.HasReplacement == true && _parent.popupReplacement.Visibility != Visibility.Visible && product.IsGroup != true)
        {
            // This branch runs only while the replacement popup is not visible, so a replacement
            // chosen from it re-enters this method and falls through to the later branches. The
            // default copy has HasReplacement false, so it cannot match this branch again.
            GroupedProduct = null; 

            product.UpdateReplacements();
            _parent.replacementList.ItemsSource = product.ReplacementList;
            productTmp.HasReplacement = false;
            _parent.replacementDefault.ItemsSource = new List<ViewModel.Product> { productTmp };
            // The window calls this with the chosen product; the callback re-enters only for valid
            // or booking products.
            _parent._eventAddToCart = (replacement) => {
                if (replacement.Data.State == ViewModel.ProductState.Valid || replacement.IsBooking == true)
                {
                    AddToCartProduct(replacement);

                }
            };
            _parent.replacementScrollViewer.ScrollToLeftEnd();
            _parent.popupReplacement.Visibility = Visibility.Visible;
            _parent.popupGroupedProduct.Visibility = Visibility.Hidden;
        }
        else if (product.HasRequiredCustom == true)
        {
            GroupedProduct = null;
            // Stored so that AddCustom and UpdateCustom work on this product while the
            // customisation popup is open.
            productSelected = product;
            _parent.customContent.ItemsSource = new ObservableCollection<ViewModel.Custom>(productSelected.CustomList);
            _parent.customWarning.Visibility = Visibility.Collapsed;
            _parent.popupCustom.Visibility = Visibility.Visible;
            _parent.popupReplacement.Visibility = Visibility.Hidden;
            _parent.popupGroupedProduct.Visibility = Visibility.Hidden;
        }
        else if (product.IsMenu && product.Menu != null && product.Menu.Count > 0)
        {
            ViewModel.Product productMenu = (ViewModel.Product)product.Clone();
            // Customisation handlers are detached before switching to the composition page, so the
            // window stops routing those events to this page.
            _parent._eventCustomSelect -= UpdateCustom;
            _parent._eventCustomConfirm -= AddCustom;
            _parent.popupReplacement.Visibility = Visibility.Hidden;
            _parent.popupGroupedProduct.Visibility = Visibility.Hidden;
            _parent.ChangePage(new CompositionPage(_parent, _param, _category, productMenu));
            GroupedProduct = null;
        }
        else
        {
            _parent.popupReplacement.Visibility = Visibility.Hidden;
            _parent.popupGroupedProduct.Visibility = Visibility.Hidden;

            ViewModel.Product productCopy = (ViewModel.Product)product.Clone();
            // The cart receives the result of Clone, not the listed product itself.
            _parent.cart.AddProduct(productCopy);
            _parent.CartProduct.Items.MoveCurrentToLast();
            _parent.CartProduct.ScrollIntoView(_parent.CartProduct.Items.CurrentItem);
            GroupedProduct = null;
        }
        // Runs after every branch; ShowDescription attaches the handler again whenever it is
        // needed.
        _parent.PopupDescButtonAddToCart.Click -= PopupDescButtonAddToCart_Click;
        product.NotifyPropertyChanged("IsInCart");
    }

    private void CustomButtonShow_Click(object sender, RoutedEventArgs e)
    {
        // Marking the click handled keeps it from bubbling to parent elements.
        e.Handled = true;
        productSelected = (sender as Button).Tag as ViewModel.Product;
        _parent.customWarning.Visibility = Visibility.Collapsed;
        _parent.popupCustom.Visibility = Visibility.Visible;

        // REINIT DES VALEURS
        foreach (var custom in productSelected.CustomList)
        {
            custom.CustomValueList.ForEach(v => { v.Selected = false; });
        }
        // UpdateCustom casts this ItemsSource back to ObservableCollection<Custom>, so it has to
        // be bound with that type.
        _parent.customContent.ItemsSource = new ObservableCollection<ViewModel.Custom>(productSelected.CustomList);
    }

    private void DescButtonShow_Click(object sender, RoutedEventArgs e)
    {
        // Opens the description only when descriptions are not required; when they are, AddToCart
        // opens it instead.
        if (String.IsNullOrEmpty(_param.PRODUCTS_DESC_REQUIRED) || _param.PRODUCTS_DESC_REQUIRED == "0")
        {
            e.Handled = true;
            productSelected = (sender as Button).Tag as ViewModel.Product;
            ShowDescription(productSelected);
        }
    }

    private void ShowDescription(ViewModel.Product product)
    {
        _parent.popupDescProduct.ItemsSource = new List<ViewModel.Product> { product };
        // Content containing "!DOCTYPE html" is rendered in the web browser popup from
        // Data.Description; anything else is shown as plain text.
        if (!String.IsNullOrEmpty(product.Description) && product.Description.Contains("!DOCTYPE html"))
        {
            _parent.descProductHtml.Text = product.Data.Name;
            _parent.webBrowser.NavigateToString(product.Data.Description);
            _parent.popupDescHtml.Visibility = Visibility.Visible;
        }
        else
        {
            _parent.description.Text = product.Data.Description;
            _parent.popupDesc.Visibility = Visibility.Visible;
        }
        // Removing before adding keeps exactly one subscription, however many times the popup
        // opens.
        _parent.PopupDescButtonAddToCart.Click -= PopupDescButtonAddToCart_Click;
        _parent.PopupDescButtonAddToCart.Click += PopupDescButtonAddToCart_Click;
    }

    private void PopupDescButtonAddToCart_Click(object sender, RoutedEventArgs e)
    {
        _parent.popupDesc.Visibility = Visibility.Hidden;
        _parent.popupDescHtml.Visibility = Visibility.Collapsed;
        // Resumes the add flow with the product whose description was shown.
        AddToCartProduct(productSelected);
    }

    /// <summary>
    /// SELECTION DE LA VALEUR DEPUIS LA POPUP PERSONALISATION
    /// </summary>
    /// <param name="customValue"></param>
    private void UpdateCustom(ViewModel.CustomValue customValue)
    {
        // Finds the customisation that owns the tapped value by matching its Id.
        ViewModel.Custom custom = (_parent.customContent.ItemsSource as ObservableCollection<ViewModel.Custom>).Where(x => x.CustomValueList.Any(cv => cv.Id == customValue.Id)).FirstOrDefault();
        // Multiple-type customisations toggle only the tapped value. The others keep exactly one
        // selection: for example, with values A, B and C and A selected, tapping C leaves only C
        // selected. All three properties are raised so every binding refreshes.
        if (custom.Type == ViewModel.CustomType.Multiple)
        {
            ViewModel.CustomValue valueSelected = custom.CustomValueList.Where(cv => cv.Id == customValue.Id).FirstOrDefault();
            valueSelected.Selected = !valueSelected.Selected;
            valueSelected.NotifyPropertyChanged("Selected");
            valueSelected.NotifyPropertyChanged("SelectedBackground");
            valueSelected.NotifyPropertyChanged("SelectedText");
        }
        else
        {
            foreach (var value in custom.CustomValueList)
            {
                value.Selected = value.Id == customValue.Id;
                value.NotifyPropertyChanged("Selected");
                value.NotifyPropertyChanged("SelectedBackground");
                value.NotifyPropertyChanged("SelectedText");
            }
        }
    }

    private void Frozen_Click(object sender, RoutedEventArgs e)
    {
        // Handled so the click does not also reach parent elements; it only opens the information
        // popup.
        e.Handled = true;
        _parent.popupFrozen.Visibility = Visibility.Visible;
    }

    private void Restricted_Click(object sender, RoutedEventArgs e)
    {
        e.Handled = true;
        _parent.popupRestricted.Visibility = Visibility.Visible;
    }
    /// <summary>
    /// Listener du scroll pour positionnr le scroll down
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ProductList_ScrollChanged(object sender, ScrollChangedEventArgs e)
    {
        // The scroll hint shows only when the content is taller than the container height from
        // Display. In dark mode the black image is collapsed, otherwise the white one, and the
        // other variant is left as it is.
        if (e.OriginalSource is ScrollViewer scrollViewer && scrollViewer.ExtentHeight > 
                ((WindowContext)DataContext).Display.ProductPageContainer.Height)
        {
            scrollImage.Visibility = Visibility.Visible;
            if(
                !String.IsNullOrEmpty(_param.DARK_MODE) && 
                !String.IsNullOrEmpty(_param.DARK_MODE)&& 
                _param.DARK_MODE == "1")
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

    private void MenuToggle_Click(object sender, RoutedEventArgs e)
    {
        // Toggles the left menu. The product grid's width switches between ProductContent width
        // while the menu is shown and Content width while it is hidden.
        if(_parent.LeftMenuContainer.Visibility == Visibility.Visible)
        {
            MenuFilterHide();
        }
        else
        {
            MenuFilterShow();
        }
    }

    private void MenuFilterShow()
    {
        _parent.LeftMenuContainer.Visibility = Visibility.Visible;
        GridProducts.Width = ((WindowContext)_parent.DataContext).Display.ProductContent.Width;
    }

    private void MenuFilterHide()
    {
        _parent.LeftMenuContainer.Visibility = Visibility.Collapsed;
        GridProducts.Width = ((WindowContext)_parent.DataContext).Display.Content.Width;
    }
}
