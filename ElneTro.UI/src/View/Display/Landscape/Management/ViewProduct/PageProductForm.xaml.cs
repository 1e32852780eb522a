using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ElneTro.UI.Service;
using ElneTro.UI.ViewModel;

namespace ElneTro.UI.View.Display.Landscape.Management.ViewProduct
{
    /// <summary>
    /// Logique d'interaction pour PageProductForm.xaml
    /// </summary>
    /// <remarks>
    /// Edits a new product (id 0) or a stored one through ServiceProduct.Add or Update. The list
    /// or grid it came from is rebuilt on the way back with the same category, order and search;
    /// the menu steps, replacements and suggestions of a stored product open in the same frame
    /// and come back here.
    /// </remarks>
    public partial class PageProductForm : Page
    {
        private readonly Type _returnPage;
        private readonly Frame _frame;
        private readonly string _viewType;
        private readonly Category _category;
        private readonly object _order;
        private readonly string _search;
        private readonly Product _product;

        /// <summary>
        /// viewType "image" returns to the grid, any other to the list.
        /// </summary>
        public PageProductForm(Frame frame, int productId, string viewType, Category category, object order, string search)
            : this(viewType == "image" ? typeof(PageProductGrid) : typeof(PageProductList), frame, productId, viewType, category, order, search)
        {
        }

        public PageProductForm(Type returnPage, Frame frame, int productId, string viewType, Category category, object order, string search)
        {
            InitializeComponent();

            _returnPage = returnPage;
            _frame = frame;
            _viewType = viewType;
            _category = category;
            _order = order;
            _search = search;

            // Add reads both tax rates and the state, so a new product starts with them.
            _product = productId == 0
                ? new Product { Tax = new Tax(), TakeAwayTax = new Tax(), CategoryList = new List<Category>(), Data = new ProductData { State = ProductState.Valid } }
                : new ServiceProduct().Get(productId);

            List<Category> categories = new ServiceCategory().GetAll();
            foreach (Category c in categories)
            {
                c.IsSelected = _product.CategoryList.Any(pc => pc.Id == c.Id);
            }
            listViewCategory.ItemsSource = categories;
            cbxCategoryDefault.ItemsSource = categories;

            DataContext = _product;
            pageTitle.Text = productId == 0 ? "Nouveau produit" : string.Format("Produit - {0}", _product.Name);

            productLinks.IsEnabled = productId != 0;
            btnMenu.Visibility = _product.IsMenu ? Visibility.Visible : Visibility.Collapsed;
        }

        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            if (_returnPage == typeof(PageProductGrid))
            {
                _frame.Content = new PageProductGrid(_frame, _category, _order, _search);
            }
            else
            {
                _frame.Content = new PageProductList(_frame, _category, _order, _search);
            }
        }

        /// <summary>
        /// The ticked categories become the product's categories. The form is then opened again on
        /// the stored product, so a new one reaches its menu steps, replacements and suggestions.
        /// </summary>
        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(_product.Name))
            {
                MessageBox.Show("Merci de donner un nom au produit.");
                return;
            }

            _product.CategoryList = ((List<Category>)listViewCategory.ItemsSource).Where(c => c.IsSelected).ToList();

            ServiceProduct service = new ServiceProduct();
            if (_product.Id == 0)
            {
                service.Add(_product);
            }
            else
            {
                service.Update(_product);
            }

            MessageBox.Show("Le produit a bien été enregistré.");
            _frame.Content = new PageProductForm(_returnPage, _frame, _product.Id, _viewType, _category, _order, _search);
        }

        private void BtnMenu_Click(object sender, RoutedEventArgs e)
        {
            _frame.Content = new PageProductMenuForm(_frame, _viewType, _product, _category, _order, _search);
        }

        private void BtnReplacement_Click(object sender, RoutedEventArgs e)
        {
            _frame.Content = new PageProductReplacementForm(_frame, _viewType, _product, _category, _order, _search);
        }

        private void BtnSuggestion_Click(object sender, RoutedEventArgs e)
        {
            _frame.Content = new PageProductSuggestionForm(_frame, _viewType, _product, _category, _order, _search);
        }

        /// <summary>
        /// The options page comes back to this form as it is.
        /// </summary>
        private void BtnCustom_Click(object sender, RoutedEventArgs e)
        {
            _frame.Content = new PageCustomForm(_frame, this, _category, _order, _search);
        }
    }
}
