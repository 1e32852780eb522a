/*
 * Lets the user manage the replacement products of one product, which is both the page's
 * DataContext and _productSelected. The constructor loads that product's replacement list, the
 * categories with an "all categories" entry of Id 0, and the full product list. The combo box
 * filters the product list by category. Adding sends the ids of ticked products to
 * ServiceProduct.AddReplacement, and deleting asks for confirmation before removing one
 * replacement pair. Both then reload the lists from the service. Back reopens PageProductForm with
 * the category, order and search values the page received.
 */
namespace ElneTro.UI.View.Display.Landscape.Management.ViewProduct
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using ElneTro.UI.Service;
    using ElneTro.UI.ViewModel;

    /// <summary>
    /// Interaction logic for PageProductReplacementForm.xaml
    /// </summary>
    public partial class PageProductReplacementForm : Page
    {
        public Frame _parentFrame;
        public string _lastFrame;

        /// <summary>
        /// Product whose replacements are edited; its Id is the first key in AddReplacement and
        /// DeleteReplacement.
        /// </summary>
        private readonly Product _productSelected;
        private readonly Category _category;
        /// <summary>
        /// Passed back unchanged to PageProductForm on Back; this page never reads it.
        /// </summary>
        private readonly dynamic _order;
        private readonly string _search;

        public PageProductReplacementForm(Frame parentFrame, string lastFrame, Product product, Category category,
            object order, string search)
        {
            this.InitializeComponent();

            this._lastFrame = lastFrame;
            this._parentFrame = parentFrame;
            this._productSelected = product;
            this._category = category;
            this._order = order;
            this._search = search;

            this.DataContext = product;

            this.pageTitle.Text = $"Gestion des remplacements - {product.Name}";

            this.listViewReplacement.ItemsSource = new ServiceProduct().GetReplacementList(product.Id);

            List<Category> categories = new List<Category>() { new Category { Id = 0, Name = "-- Toutes les catégories --" } };
            categories.AddRange(new ServiceCategory().GetAll());

            this.cbxCategory.ItemsSource = categories;
            this.cbxCategory.DisplayMemberPath = "Name";

            this.cbxCategory.SelectedIndex = 0;
            // Unfiltered list, matching the "all categories" entry selected just above.
            this.listViewProduct.ItemsSource = new ServiceProduct().Get();
        }

        private void BtnProductBack_Click(object sender, RoutedEventArgs e) => this._parentFrame.Content = new PageProductForm(this._parentFrame, (this.DataContext as Product).Id, this._lastFrame, this._category, this._order, this._search);

        private void CbxCategory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Category category = this.cbxCategory.SelectedItem as Category;
            
            // Id 0 is the "all categories" entry; any other id filters by that category.
            if (category.Id == 0)
            {
                this.listViewProduct.ItemsSource = new ServiceProduct().Get();
                return;
            }

            this.listViewProduct.ItemsSource = new ServiceProduct().GetByCategory(category.Id);
        }

 
        private void BtnProductAdd_Click(object sender, RoutedEventArgs e)
        {
            // Only the ids of ticked rows are sent; the cast needs ItemsSource to be a
            // List<Product>.
            List<int> listSelectedProducts = ((List<Product>)this.listViewProduct.ItemsSource).Where(l => l.IsSelected).Select(l => l.Id).ToList();
            int id = this._productSelected.Id;

            ServiceProduct serviceProduct = new ServiceProduct();
            serviceProduct.AddReplacement(id, listSelectedProducts);

            // The product list is reloaded under the current category filter, then the replacement
            // list is reloaded so new entries show.
            Category category = this.cbxCategory.SelectedItem as Category;
            if (category.Id == 0)
            {
                this.listViewProduct.ItemsSource = new ServiceProduct().Get();
            }
            else
            {
                this.listViewProduct.ItemsSource = new ServiceProduct().GetByCategory(category.Id);
            }
         
            this.listViewReplacement.ItemsSource = new ServiceProduct().GetReplacementList((this.DataContext as Product).Id);
        }

        private void BtnProductDelete_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Etes vous sûr de vouloir supprimer ce remplacement ?", "Confirmation", MessageBoxButton.YesNo);

            if (result == MessageBoxResult.Yes)
            {
                // The delete button's Tag holds the replacement product; a missing Tag makes the
                // confirmed delete do nothing.
                Product product = (sender as Button).Tag as Product;

                if (product != null)
                {
                    // A replacement is removed by the pair of edited product id and replacement
                    // product id.
                    new ServiceProduct().DeleteReplacement(this._productSelected.Id, product.Id);

                    this.listViewReplacement.ItemsSource = new ServiceProduct().GetReplacementList((this.DataContext as Product).Id);
                }
            }
        }
    }
}
