/*
 * Lets the user manage the suggested products linked to one product. The constructor keeps the
 * navigation context and fills three controls: the current suggestions, a category filter whose
 * first entry has Id 0 and means every category, and a product list whose items carry an
 * IsSelected flag. The add and delete handlers call ServiceProduct and then reload the lists from
 * the service. Back rebuilds the product form from the stored context.
 */
using ElneTro.UI.Service;
using ElneTro.UI.ViewModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace ElneTro.UI.View.Display.Landscape.Management.ViewProduct
{
    /// <summary>
    /// Logique d'interaction pour PageProductSuggestionForm.xaml
    /// </summary>
    public partial class PageProductSuggestionForm : Page
    {
        /// <summary>
        /// The parent frame and the previous frame name are kept so that Back can rebuild
        /// PageProductForm inside the same frame.
        /// </summary>
        public Frame _parentFrame;
        public string _lastFrame;

        private readonly Product _productSelected;
        private readonly Category _category;
        /// <summary>
        /// The order value is stored as object and cast to dynamic on Back, so the PageProductForm
        /// constructor overload is chosen at run time from its real type.
        /// </summary>
        private readonly object _order;
        private readonly string _search;
        public PageProductSuggestionForm(Frame parentFrame, string lastFrame, Product product, Category category, object order, string search)
        {
            InitializeComponent();

            _lastFrame = lastFrame;
            _parentFrame = parentFrame;
            _productSelected = product;
            _category = category;
            _order = order;
            _search = search;

            // Later handlers read the product Id back from DataContext.
            DataContext = product;
            pageTitle.Text = string.Format("Gestion des suggestions - {0}", product.Name);

            listViewSuggestion.ItemsSource = new ServiceProduct().GetSuggestionList(product.Id);

            // The Id 0 entry stands for no filter, and the handlers test for Id 0 to load the
            // unfiltered product list.
            var list = new List<Category> { new Category { Id = 0, Name = "-- Toutes les catégories --" } };
            list.AddRange(new ServiceCategory().GetAll());
            cbxCategory.ItemsSource = list;
            cbxCategory.DisplayMemberPath = "Name";
            cbxCategory.SelectedIndex = 0;

            listViewProduct.ItemsSource = new ServiceProduct().Get();
        }

        private void BtnProductBack_Click(object sender, RoutedEventArgs e)
        {
            // Passes back the category, order and search values received earlier, so the form can
            // return to its own previous state.
            _parentFrame.Content = new PageProductForm(_parentFrame, (DataContext as Product).Id, _lastFrame, _category, (dynamic)_order, _search);
        }

        private void CbxCategory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var category = cbxCategory.SelectedItem as Category;
            if (category.Id == 0)
            {
                listViewProduct.ItemsSource = new ServiceProduct().Get();
            }
            else
            {
                listViewProduct.ItemsSource = new ServiceProduct().GetByCategory(category.Id); ;
            }
        }

        private void BtnProductAdd_Click(object sender, RoutedEventArgs e)
        {
            // Assumes ItemsSource is a List<Product> and collects the Ids of the products whose
            // IsSelected flag is set.
            var listSuggestions = ((List<Product>)listViewProduct.ItemsSource).Where(l => l.IsSelected).Select(l => l.Id).ToList();
            var productId = _productSelected.Id;
            ServiceProduct serviceProduct = new ServiceProduct();
            serviceProduct.AddSuggestion(productId, listSuggestions);

            // Reloads the product list with the filter currently chosen in the combo box, then
            // refreshes the suggestions so the new links appear.
            var category = cbxCategory.SelectedItem as Category;
            if (category.Id == 0)
            {
                listViewProduct.ItemsSource = new ServiceProduct().Get();
            }
            else
            {
                listViewProduct.ItemsSource = new ServiceProduct().GetByCategory(category.Id); ;
            }

            listViewSuggestion.ItemsSource = new ServiceProduct().GetSuggestionList((DataContext as Product).Id);
        }

        private void BtnProductDelete_Click(object sender, RoutedEventArgs e)
        {
            if(MessageBox.Show("Etes vous sûr de vouloir supprimer cette suggestion ?", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                // Each row's delete button carries its suggested Product in Tag; if Tag holds
                // anything else, nothing is deleted.
                var suggestion = ((Button)sender).Tag as Product;

                if (suggestion != null)
                {
                    new ServiceProduct().DeleteSuggestion(_productSelected.Id, suggestion.Id);
                    listViewSuggestion.ItemsSource = new ServiceProduct().GetSuggestionList((DataContext as Product).Id);
                }
            }
        }
    }
}
