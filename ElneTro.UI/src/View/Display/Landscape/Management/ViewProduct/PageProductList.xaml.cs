/*
 * Lists the products of one category, filtered by an optional order and search text, and lets the
 * user edit, toggle, delete or apply a group action to checked rows. The constructor loads the
 * rows once through ServiceProduct into an ObservableCollection bound to ListProduct. Each handler
 * writes through a new ServiceProduct first, then changes that same collection or its items in
 * place, raising NotifyPropertyChanged so bound rows refresh without a reload.
 */
using ElneTro.UI.Service;
using ElneTro.UI.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ElneTro.UI.View.Display.Landscape.Management.ViewProduct
{
    /// <summary>
    /// Logique d'interaction pour PageProductList.xaml
    /// </summary>
    public partial class PageProductList : Page
    {
        /// <summary>
        /// These four fields keep the constructor arguments unchanged; only BtnUpdate_Click reads
        /// them, handing them on to PageProductForm.
        /// </summary>
        Frame _frame = null;
        Category _category = null;
        dynamic _order = null;
        string _search = null;
        public PageProductList(Frame frame, Category category = null, dynamic order = null, string search = null)
        {
            InitializeComponent();
            _frame = frame;
            _category = category;
            _order = order;
            _search = search;

            // Ref is the value BtnAppliquer_Click switches on (1 deletes, 2 activates, 3
            // deactivates), and Text is what the combo box shows through DisplayMemberPath.
            List<dynamic> actions = new List<dynamic> { new { Ref = 1, Text = "Suppression" },  new { Ref = 2, Text = "Activation" }, new { Ref = 3, Text = "Désactivation" } };
            cbxGroupAction.ItemsSource = actions;
            cbxGroupAction.DisplayMemberPath = "Text";
            ServiceProduct service = new ServiceProduct();
            // When no order is given, 0 is passed instead of an order Id; the ObservableCollection
            // wrapper lets later Remove calls update the list view directly.
            ListProduct.ItemsSource = new System.Collections.ObjectModel.ObservableCollection<Product>(service.GetAllByCategory(category.Id, (order != null) ? order.Id : 0, search));
        }

        private void BtnUpdate_Click(object sender, RoutedEventArgs e)
        {
            // Each row button carries its Product in Tag, so the handler acts on that row's item.
            Product product = (sender as Button).Tag as Product;
            _frame.Content = new PageProductForm(_frame, product.Id, "detail", _category, _order, _search);
        }

        private void BtnSwitchState_Click(object sender, RoutedEventArgs e)
        {
            Product product = (sender as Button).Tag as Product;
            // SwitchState returns the new state, which is stored on the item; raising "Data" makes
            // bindings on Data reread State.
            product.Data.State = new ServiceProduct().SwitchState(product.Id);
            product.NotifyPropertyChanged("Data");
        }

        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            Product productSelected = (sender as Button).Tag as Product;
            // Nothing is deleted unless the user answers Yes.
            if (MessageBox.Show($"Etes vous sûr de vouloir supprimer le produit \"{productSelected.Name}\" ?", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                new ServiceProduct().Delete(productSelected.Id);
                var _products = ListProduct.ItemsSource as System.Collections.ObjectModel.ObservableCollection<Product>;
                // The row is found again by Id in the bound collection and removed, so the list
                // shrinks without reloading.
                _products.Remove(_products.Where(p => p.Id == productSelected.Id).FirstOrDefault());
            }
        }

        private void ChbxCheckAll_Checked(object sender, RoutedEventArgs e)
        {
            // Sets IsSelected on every row and raises the change for each, so every row checkbox
            // follows the header box.
            foreach (var product in ListProduct.ItemsSource)
            {
                (product as Product).IsSelected = true;
                (product as Product).NotifyPropertyChanged("IsSelected");
            }
        }

        private void BtnAppliquer_Click(object sender, RoutedEventArgs e)
        {
            var _products = ListProduct.ItemsSource as System.Collections.ObjectModel.ObservableCollection<Product>;

            // The checked Ids are collected once, so the count in the message, the service call
            // and the loop all use the same set; an empty set still reaches the confirmation.
            List<int> id = _products.Where(p => p.IsSelected == true).Select(p => p.Id).ToList();

            // With nothing chosen in the combo box the action is 0, which falls through to the
            // default message.
            int action = cbxGroupAction.SelectedItem == null ? 0 : ((dynamic)cbxGroupAction.SelectedItem).Ref;

            switch (action)
            {
                case 1:
                    if (MessageBox.Show($"Etes vous sûr de vouloir supprimer ces {id.Count()} produits ?", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        new ServiceProduct().Delete(id);
                        // After the service delete, each Id is removed from the collection; Id
                        // matching finds the item even though only Ids were kept.
                        foreach (var productId in id)
                        {
                            _products.Remove(_products.Where(p => p.Id == productId).FirstOrDefault());
                        }
                    }
                    break;
                case 2:
                    if (MessageBox.Show($"Etes vous sûr de vouloir activer ces {id.Count()} produits ?", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        // The state is written through the service before the rows are updated.
                        // Raising Data refreshes the button label without reloading the list.
                        new ServiceProduct().UpdateState(id, ProductState.Valid);
                        foreach (var productId in id)
                        {
                            var product = _products.Where(p => p.Id == productId).FirstOrDefault(); 
                            product.Data.State = ProductState.Valid; 
                            product.NotifyPropertyChanged("Data");
                        }
                    }
                    break;
                case 3:
                    if (MessageBox.Show($"Etes vous sûr de vouloir désactiver ces {id.Count()} produits ?", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        // Same pattern as activation, with 0 as the state written both through the
                        // service and onto each matching item.
                        new ServiceProduct().UpdateState(id, 0);
                        foreach (var productId in id)
                        {
                            var product = _products.Where(p => p.Id == productId).FirstOrDefault();
                            product.Data.State = 0;
                            product.NotifyPropertyChanged("Data");
                        }
                    }
                    break;
                default:
                    MessageBox.Show("Aucune action sélectionnée.");
                    break;
            }
        }

        /// <summary>
        /// Mirrors ChbxCheckAll_Checked, clearing IsSelected on every row and raising the change
        /// for each.
        /// </summary>
        private void ChbxCheckAll_Unchecked(object sender, RoutedEventArgs e)
        {
            foreach (var product in ListProduct.ItemsSource)
            {
                (product as Product).IsSelected = false;
                (product as Product).NotifyPropertyChanged("IsSelected");
            }
        }
    }
}
