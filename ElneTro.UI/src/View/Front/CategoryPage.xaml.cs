/*
 * Shows the child categories of one category and keeps the shared breadcrumb in the window context
 * in step with navigation. Every move builds a fresh CategoryPage and hands it to the main window
 * through ChangePage. The breadcrumb list held in WindowContext is therefore what carries the path
 * from one page to the next. Tapping a category goes deeper, goes straight to a menu composition,
 * or opens the product list, depending on what the category contains. Back and breadcrumb buttons
 * rebuild the page for an earlier level.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ElneTro.Common;
using ElneTro.UI.Service;
using ElneTro.UI.View.Display;
using ElneTro.UI.ViewModel;

namespace ElneTro.UI.View.Front;

public partial class CategoryPage
{
    private readonly WindowMain _parent;
    private readonly Param _param;
    private readonly Repository _repository = Repository.Instance;
    private readonly Category _category;
    private readonly List<Category> _breadcrumb;

    public CategoryPage(WindowMain parent, Param param, Category category = null)
    {
        InitializeComponent();

        _param = param;
        _parent = parent;
        Resources = _parent.Resources;
        DataContext = _parent.DataContext;
        _category = category;

        // A null category leaves the title empty.
        PageTitle.Text = _category?.Name;

        GetCategories();

        // _breadcrumb is the same list object as the context's BreadCrumb, so the Clear and Add
        // below change the path that every later page sees.
        _breadcrumb = ((WindowContext)_parent.DataContext).BreadCrumb;

        if (category != null)
        {
            // If the new category is not a child of the last crumb, the path restarts: with crumbs
            // [Drinks] and a category whose parent is Food, the list is cleared before the
            // category is added.
            if (_breadcrumb.Count > 0 && _breadcrumb.Last().Id != category.CategoryParentId)
            {
                _breadcrumb.Clear();
            }

            // Skips the add when the crumb with this Id is already this category, so a page
            // rebuilt for an existing crumb does not duplicate it.
            if (_breadcrumb.Where(b => b.Id == category.Id).FirstOrDefault() != category)
            {
                _breadcrumb.Add(category);
            }

            categoryBreadCrumbList.ItemsSource = _breadcrumb;
        }

        // With no crumbs the whole breadcrumb bar is hidden. With exactly one crumb there is no
        // earlier level, so only the back button is hidden.
        if (_breadcrumb == null || _breadcrumb.Count == 0)
        {
            categoryBreadCrumb.Visibility = Visibility.Hidden;
        }
        else if (_breadcrumb.Count == 1)
        {
            backButton.Visibility = Visibility.Hidden;
        }
        else
        {
            backButton.Visibility = Visibility.Visible;
        }
    }

    private void GetCategories()
    {
        // Without a CategoryList the page cannot be built, so the main window is closed and the
        // application is shut down.
        if (_repository.CategoryList == null)
        {
            _parent.Close();
            Application.Current.Shutdown();
            return;
        }

        var items = _repository.GetCategoryFull(_category);
        ((WindowContext)_parent.DataContext).Display.StyleAdapter(items, Resources["displayCompositionGridFull"] != null && Resources["displayCompositionGridFull"].ToString() == "1");

        categoryList.ItemsSource = items;
    }

    private void CategoryChange(object sender, RoutedEventArgs e)
    {
        var target = ((Button)sender).Tag as Category;

        // Checks run in order: subcategories first; then a single valid menu product, which opens
        // its composition directly; then any products, which open the product list. A category
        // with none of these does nothing.
        if (target.CategoryChildList != null && target.CategoryChildList.Count > 0)
        {
            _parent.ChangePage(new CategoryPage(_parent, _param, target));
        }
        else if (target.ProductList.Count == 1 && target.ProductList.First().IsMenu && target.ProductList.First().Data.State == ProductState.Valid)
        {
            // The composition page receives a Clone() of the product rather than the instance held
            // in ProductList.
            var product = (Product)target.ProductList.First().Clone();

            _parent.ChangePage(new CompositionPage(_parent, _param, target, product, null, null, true));
        }
        else if (target.ProductList.Count > 0)
        {
            _parent.ChangePage(new ProductPage(_parent, _param, target));
        }
    }

    private void CategoryBreadCrumb_Click(object sender, RoutedEventArgs e)
    {
        var target = ((Button)sender).Tag as Category;

        ((WindowContext)_parent.DataContext).ChangeBreadCrumb(target);
        // The context's breadcrumb is updated first, because the new page's constructor reads and
        // extends that same list.
        _parent.ChangePage(new CategoryPage(_parent, _param, target));
    }

    private void BackToCategory(object sender, RoutedEventArgs e)
    {
        _parent.popupAllergen.Visibility = Visibility.Hidden;
        _parent.popupCustom.Visibility = Visibility.Hidden;
        _parent.popupLang.Visibility = Visibility.Hidden;
        _parent.popupDesc.Visibility = Visibility.Hidden;

        // At the first level, going back means the root page. Crumbs are cleared, the main
        // window's popups, modals and read-only cart are hidden, and the cart is shown again.
        if (_breadcrumb.Count == 1)
        {
            ((WindowContext)DataContext).BreadCrumb.Clear();
            _parent.ChangePage(new CategoryPage(_parent, _param));

            _parent.popupAllergen.Visibility = Visibility.Hidden;
            _parent.popupCustom.Visibility = Visibility.Hidden;
            _parent.popupLang.Visibility = Visibility.Hidden;
            _parent.popupDesc.Visibility = Visibility.Hidden;

            _parent.ModalBasicTrestle.Visibility = Visibility.Hidden;
            _parent.ModalDelivery.Visibility = Visibility.Hidden;
            _parent.ModalPayment.Visibility = Visibility.Hidden;
            _parent.ModalPaymentSuccess.Visibility = Visibility.Hidden;

            _parent.cartContent.Visibility = Visibility.Visible;
            _parent.cartActions.Visibility = Visibility.Visible;
            _parent.cartTitle.Visibility = Visibility.Visible;

            _parent.popupReplacement.Visibility = Visibility.Hidden;
            _parent.popupMenuConfirm.Visibility = Visibility.Hidden;

            _parent.cartReadOnly.Visibility = Visibility.Hidden;

            _parent.popupSuggestion.Visibility = Visibility.Collapsed;
            _parent.popupFrozen.Visibility = Visibility.Collapsed;
        }
        else
        {
            var context = (WindowContext)_parent.DataContext;
            // [^2] is the crumb before the current one, e.g. B in [A, B, C]. The new page is then
            // built for whatever Last() holds after ChangeBreadCrumb has run on the same shared
            // list.
            context.ChangeBreadCrumb(_breadcrumb[^2]);
            _parent.ChangePage(new CategoryPage(_parent, _param, _breadcrumb.Last()));
        }
    }

    private void BtnHome_Click(object sender, RoutedEventArgs e) => _parent.GoToHome();

    private void CategoryList_ScrollChanged(object sender, ScrollChangedEventArgs e)
    {
        // The scroll hint appears only when the scrolled content is taller than the page
        // container.
        if (e.OriginalSource is ScrollViewer { ExtentHeight: var ScrollViewerHeight } && ScrollViewerHeight > ((WindowContext)DataContext).Display.PageContainer.Height)
        {
            scrollImage.Visibility = Visibility.Visible;

            // A DARK_MODE of "1" hides the black hint image; any other value hides the white one.
            if (!string.IsNullOrEmpty(_param.DARK_MODE) && !string.IsNullOrEmpty(_param.DARK_MODE) && _param.DARK_MODE == "1")
            {
                scrollImageBlack.Visibility = Visibility.Hidden;
            }
            else
            {
                scrollImageWhite.Visibility = Visibility.Hidden;
            }
        }
        else
        {
            scrollImage.Visibility = Visibility.Hidden;
        }
    }
}
