/*
 * Shows the products of one category in a grid, filtered by search text and sorted by an optional
 * order, and opens the product form for the row whose edit button is clicked.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using ElneTro.UI.Service;
using ElneTro.UI.ViewModel;

namespace ElneTro.UI.View.Display.Landscape.Management.ViewProduct
{
    /// <summary>
    /// Logique d'interaction pour pageProductGrid.xaml
    /// </summary>
    public partial class PageProductGrid : Page
    {
        private Frame _frame;
        private Category _category;
        private string _search;
        private dynamic _order;

        public PageProductGrid(Frame frame, Category category = null, dynamic order = null, string search = null)
        {
            InitializeComponent();

            ServiceProduct serviceProduct = new ServiceProduct();

            // A null order is sent as id 0.
            this.ProductList.ItemsSource = serviceProduct.GetAllByCategory(category.Id, order == null ? 0 : order.Id, search);

            // Kept so the edit handler can pass the same frame, category, order and search to the
            // form.
            this._frame = frame;
            this._category = category;
            this._order = order;
            this._search = search;
        }

        private void BtnUpdate_Click(object sender, RoutedEventArgs e)
        {
            // Each button's Tag holds the product of its row.
            Product p = (sender as Button).Tag as Product;

            _frame.Content = new PageProductForm(typeof(PageProductGrid), _frame, p.Id, "image", _category, _order, _search);
        }
    }
}
