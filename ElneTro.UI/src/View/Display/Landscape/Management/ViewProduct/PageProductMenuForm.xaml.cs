/*
 * Lets the user manage the menu steps of one product, shown as the page's DataContext, and fill
 * them with products picked from a list that a category combo box can filter. The constructor
 * loads the product's steps, the category list and the products returned by GetWithoutMenu.
 * Selecting a step, or focusing a text box inside one, stores it in _menuSelected and shows the
 * add button labelled with that step's title. Each add, update or delete calls ServiceMenu and
 * then reloads the step list from the service rather than editing it in place. Back rebuilds
 * PageProductForm with the values the page received.
 */
namespace ElneTro.UI.View.Display.Landscape.Management.ViewProduct
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using ElneTro.UI.Service;
    using ElneTro.UI.ViewModel;
    using Menu = ElneTro.UI.ViewModel.Menu;

    /// <summary>
    /// Interaction logic for PageProductMenuForm.xaml
    /// </summary>
    public partial class PageProductMenuForm : Page
    {
        public Frame _parentFrame;
        public string _lastFrame;

        /// <summary>
        /// Step that ticked products are added to; null until a step is chosen, and cleared only
        /// when that step is deleted.
        /// </summary>
        private Menu _menuSelected;

        private readonly Category _category;
        /// <summary>
        /// Passed back unchanged to PageProductForm on Back; this page never reads it.
        /// </summary>
        private readonly dynamic _order;
        private readonly string _search;

        public PageProductMenuForm(Frame parentFrame, string lastFrame, Product product,
            Category category, object order, string search)
        {
            this.InitializeComponent();

            this._lastFrame = lastFrame;
            this._parentFrame = parentFrame;
            this._category = category;
            this._order = order;
            this._search = search;
            
            this.DataContext = product;

            this.pageTitle.Text = $"Gestion du menu - {product.Name}";

            this.listViewMenu.ItemsSource = new ServiceMenu().Get(product.Id);

            // The Id 0 entry stands for "all categories"; the combo handler and
            // BtnProductAdd_Click test for Id 0 to pick the unfiltered query.
            List<Category> categories = new List<Category>() { new Category { Id = 0, Name = "-- Toutes les catégories --" } };
            categories.AddRange(new ServiceCategory().GetAll());

            this.cbxCategory.ItemsSource = categories;
            this.cbxCategory.DisplayMemberPath = "Name";

            // Index 0 is the "all categories" entry, so the unfiltered list loaded next matches
            // the combo.
            this.cbxCategory.SelectedIndex = 0;
            this.listViewProduct.ItemsSource = new ServiceProduct().GetWithoutMenu();
            // Stays hidden until a step is chosen, because products can only be added to a step.
            this.btnProductAdd.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Reopens the product form for the same product id, passing category, order and search
        /// back unchanged.
        /// </summary>
        private void BtnProductBack_Click(object sender, RoutedEventArgs e) => this._parentFrame.Content = new PageProductForm(this._parentFrame, (this.DataContext as Product).Id, this._lastFrame, this._category, this._order, this._search);

        private void CbxCategory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Category category = this.cbxCategory.SelectedItem as Category;

            // Id 0 is the "all categories" entry added in the constructor; any other id filters by
            // that category.
            if (category.Id == 0)
            {
                this.listViewProduct.ItemsSource = new ServiceProduct().GetWithoutMenu();
                return;
            }

            this.listViewProduct.ItemsSource = new ServiceProduct().GetByCategoryWithoutMenu(category.Id);
        }

        private void BtnMenuAdd_Click(object sender, RoutedEventArgs e)
        {
            // An empty title adds nothing and shows no message.
            if (!string.IsNullOrEmpty(this.menuTitle.Text))
            {
                // The new step belongs to the product being edited and starts with no products.
                Menu menu = new Menu
                {
                    Title = this.menuTitle.Text,
                    Product = (Product)this.DataContext,
                    ProductList = new List<Product>()
                };

                menu = new ServiceMenu().Add(menu);

                this.menuTitle.Text = string.Empty;
                // The step list is reloaded from the service so the new step appears.
                this.listViewMenu.ItemsSource = new ServiceMenu().Get((this.DataContext as Product).Id);
            }
        }

        private void BtnMenuDelete_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Etes vous sûr de vouloir supprimer cette étape du menu ?", "Confirmation", MessageBoxButton.YesNo);

            if (result == MessageBoxResult.Yes)
            {
                // The delete button's Tag holds the step id.
                int id = System.Convert.ToInt32((sender as Button).Tag);
                new ServiceMenu().Delete(id);

                // If the deleted step was the one chosen for additions, the choice is cleared and
                // the add button hidden.
                if (this._menuSelected != null && this._menuSelected.Id == id)
                {
                    this._menuSelected = null;
                    this.btnProductAdd.Visibility = Visibility.Hidden;
                }

                this.listViewMenu.ItemsSource = new ServiceMenu().Get((this.DataContext as Product).Id);
            }
        }

        private void BtnMenuUpdate_Click(object sender, RoutedEventArgs e)
        {
            // The update button's Tag carries the row's Menu object, which is passed as is to
            // Update.
            new ServiceMenu().Update((sender as Button).Tag as Menu);

            this.listViewMenu.ItemsSource = new ServiceMenu().Get((this.DataContext as Product).Id);

            MessageBox.Show("L'étape de menu a bien été mise à jour.");
        }

        private void BtnProductAdd_Click(object sender, RoutedEventArgs e)
        {
            // The cast needs ItemsSource to be a List<Product>; the ticked rows are found through
            // IsSelected.
            List<Product> listSelectedProducts = ((List<Product>)this.listViewProduct.ItemsSource).Where(l => l.IsSelected).ToList();

            // Nothing happens unless at least one product is ticked and a step is chosen.
            if (listSelectedProducts.Count > 0 && this._menuSelected != null)
            {
                // The id is kept so the same step can be found again after the list is reloaded.
                int id = this._menuSelected.Id;

                ServiceMenu serviceMenu = new ServiceMenu();
                serviceMenu.AddProduct(id, listSelectedProducts);

                // The product list is reloaded under the current category filter, with the same Id
                // 0 rule as the combo handler.
                Category category = this.cbxCategory.SelectedItem as Category;

                if (category.Id == 0)
                {
                    this.listViewProduct.ItemsSource = new ServiceProduct().GetWithoutMenu();
                }
                else 
                {
                    this.listViewProduct.ItemsSource = new ServiceProduct().GetByCategoryWithoutMenu(category.Id);
                }

                this.listViewMenu.ItemsSource = new ServiceMenu().Get((this.DataContext as Product).Id);
                // The step is found by Id in the reloaded list and selected again. Selecting it
                // runs ListViewMenu_SelectionChanged, which stores it in _menuSelected again and
                // sets the add button's label.
                this.listViewMenu.SelectedValue = (this.listViewMenu.ItemsSource as List<Menu>).Where(m => m.Id == id).FirstOrDefault();
            }
        }

        private void ListViewMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When the selection is cleared but a step was chosen before, the button stays visible
            // and still targets that step.
            if (this.listViewMenu.SelectedValue is Menu)
            {
                this._menuSelected = this.listViewMenu.SelectedValue as Menu;

                this.btnProductAdd.Content = $"Ajouter à l'étape \"{this._menuSelected.Title}\"";
                this.btnProductAdd.Visibility = Visibility.Visible;
            }
            else if (this._menuSelected == null) this.btnProductAdd.Visibility = Visibility.Hidden;
        }

        private void BtnProductDelete_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Etes vous sûr de vouloir supprimer ce produit de cette étape du menu ?", "Confirmation", MessageBoxButton.YesNo);

            if (result == MessageBoxResult.Yes)
            {
                Product product = (sender as Button).Tag as Product;

                if (product != null)
                {
                    // The step comes from the product row's MenuId, not from _menuSelected, so
                    // removal works whichever step is selected.
                    new ServiceMenu().DeleteProduct(product.MenuId, product.Id);

                    this.listViewMenu.ItemsSource = new ServiceMenu().Get((this.DataContext as Product).Id);
                }
            }
        }

        /// <summary>
        /// Focusing a text box inside a step row selects that step. Setting the add button here
        /// repeats ListViewMenu_SelectionChanged, so the button also follows focus.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            Menu menu = (sender as TextBox).Tag as Menu;
            this.listViewMenu.SelectedValue = menu;

            if (menu != null)
            {
                this._menuSelected = this.listViewMenu.SelectedValue as Menu;

                this.btnProductAdd.Content = $"Ajouter à l'étape \"{this._menuSelected.Title}\"";
                this.btnProductAdd.Visibility = Visibility.Visible;
            }
            else if (this._menuSelected == null) this.btnProductAdd.Visibility = Visibility.Hidden;
        }
    }
}
