/*
 * Manages a product screen that filters products by category, sort order and search text, and
 * shows them in a frame as either a detail list or an image grid. The constructor fills both combo
 * boxes and opens the list view. Each filter change rebuilds whichever view the viewType field
 * names, using the current category, order and text. While a product or menu form fills the frame,
 * filter changes are ignored and the Navigated handler disables the three filter controls. Buttons
 * switch the view, open a product form, or open a custom form that receives the page it replaced.
 */
using ElneTro.UI.Service;
using ElneTro.UI.ViewModel;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ElneTro.UI.View.Display.Landscape.Management.ViewProduct
{
    /// <summary>
    /// Logique d'interaction pour PageProduct.xaml
    /// </summary>
    public partial class PageProduct : Page
    {
        /// <summary>
        /// Holds "detail" or "image". The filter handlers test only for "detail", so any other
        /// value rebuilds the grid. The value is also handed to the product form.
        /// </summary>
        public String viewType = "";

        public PageProduct()
        {
            InitializeComponent();
            List<Category> categories = new List<Category>();
            // The entry with Id 0 stands for no category filter and is selected at start. The
            // first list is built with a Category of Id 0 to match it.
            categories.Add(new Category() { Id = 0, Name = "Toutes les catégories" });
            categories.AddRange(new ServiceCategory().GetAll());
            cbxCategory.ItemsSource = categories;
            cbxCategory.DisplayMemberPath = "Name";
            cbxCategory.SelectedIndex = 0;
            // These are anonymous objects, so the pages receive the selected one as dynamic. Ids 0
            // to 3 pair with the labels Id, Nom, Prix croissant and Prix décroissant.
            List<object> orders = new List<object>();
            orders.Add(new { Id = 0, Name = "Id" });
            orders.Add(new { Id = 1, Name = "Nom" });
            orders.Add(new { Id = 2, Name = "Prix croissant" });
            orders.Add(new { Id = 3, Name = "Prix décroissant" });
            cbxOrder.ItemsSource = orders;
            cbxOrder.DisplayMemberPath = "Name";
            cbxOrder.SelectedIndex = 0;
            // The list is built from fixed values rather than from the combo boxes: category Id 0,
            // order Id 0 and empty search text. These equal the default selections set above.
            ViewFrame.Content = new PageProductList(ViewFrame, new Category() { Id = 0 }, new { Id = 0 }, String.Empty);
            // Set after the frame is filled, so later filter changes rebuild the list rather than
            // the grid.
            viewType = "detail";
        }

        private void BtnImage_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Category category = (Category)(cbxCategory.SelectedItem);
            // Declared dynamic because the items are the anonymous objects built in the
            // constructor.
            dynamic order = cbxOrder.SelectedItem;
            String searchText = tbxSearchBar.Text;
            ViewFrame.Content = new PageProductGrid(ViewFrame, category, order, searchText);
            viewType = "image";
        }

        private void BtnDetail_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Category category = (Category)(cbxCategory.SelectedItem);
            dynamic order = cbxOrder.SelectedItem;
            String searchText = tbxSearchBar.Text;
            ViewFrame.Content = new PageProductList(ViewFrame, category, order, searchText);
            viewType = "detail";
        }

        private void CbxCategory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // While a product or menu form is open, filter changes leave the frame alone, so the
            // form is not replaced.
            if (!(ViewFrame.Content is PageProductForm || ViewFrame.Content is PageProductMenuForm))
            {
                Category category = (Category)(cbxCategory.SelectedItem);
                dynamic order = cbxOrder.SelectedItem;
                String searchText = tbxSearchBar.Text;
                // All three filter handlers share this rebuild. Only viewType chooses list or
                // grid, and all three filters are read again from the controls rather than from
                // the event arguments.
                if (viewType == "detail")
                {
                    ViewFrame.Content = new PageProductList(ViewFrame, category, order, searchText);

                }
                else
                {
                    ViewFrame.Content = new PageProductGrid(ViewFrame, category, order, searchText);

                }
            }
        }

        private void CbxOrder_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!(ViewFrame.Content is PageProductForm || ViewFrame.Content is PageProductMenuForm))
            {
                Category category = (Category)(cbxCategory.SelectedItem);
                dynamic order = cbxOrder.SelectedItem;
                String searchText = tbxSearchBar.Text;
                if (viewType == "detail")
                {
                    ViewFrame.Content = new PageProductList(ViewFrame, category, order, searchText);

                }
                else
                {
                    ViewFrame.Content = new PageProductGrid(ViewFrame, category, order, searchText);

                }
            }
        }

        private void TbxSearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!(ViewFrame.Content is PageProductForm || ViewFrame.Content is PageProductMenuForm))
            {
                Category category = (Category)(cbxCategory.SelectedItem);
                dynamic order = cbxOrder.SelectedItem;
                String searchText = tbxSearchBar.Text;
                if (viewType == "detail")
                {
                    ViewFrame.Content = new PageProductList(ViewFrame, category, order, searchText);

                }
                else
                {
                    ViewFrame.Content = new PageProductGrid(ViewFrame, category, order, searchText);

                }
            }
        }

        private void BtnAjouter_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Category category = (Category)(cbxCategory.SelectedItem);
            dynamic order = cbxOrder.SelectedItem;
            String searchText = tbxSearchBar.Text;
            // The form gets 0 together with the current view type and filters, the same state the
            // filter handlers use.
            ViewFrame.Content = new PageProductForm(ViewFrame, 0, viewType, category, order, searchText);
        }

        public void CloseEdition()
        {
            // Leaves the frame empty. No list or grid is rebuilt here.
            ViewFrame.Content = null;
        }

        private void ViewFrame_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            // Runs after each frame navigation, so the filter controls follow whatever page the
            // frame now holds. This includes pages set by the child pages, which receive the
            // frame.
            if (ViewFrame.Content is PageProductForm || ViewFrame.Content is PageProductMenuForm)
            {
                cbxCategory.IsEnabled = false;
                cbxOrder.IsEnabled = false;
                tbxSearchBar.IsEnabled = false;
            }
            else
            {
                cbxCategory.IsEnabled = true;
                cbxOrder.IsEnabled = true;
                tbxSearchBar.IsEnabled = true;
            }
        }

        /// <summary>
        /// Open the touch screen keyboard.
        /// </summary>
        private void VirtualKeyboard_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The keyboard is started through the shell. If it is absent or cannot be started,
            // the click does nothing.
            try
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(@"C:\Program Files\Common Files\Microsoft Shared\Ink\TabTip.exe") { UseShellExecute = true });
            }
            catch (System.ComponentModel.Win32Exception)
            {
            }
        }

        private void CustomManagement_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Category category = (Category)(cbxCategory.SelectedItem);
            dynamic order = cbxOrder.SelectedItem;
            String searchText = tbxSearchBar.Text;
            // The page being replaced is captured before the assignment and passed to the custom
            // form along with the filters.
            var previousPage = ViewFrame.Content;
            ViewFrame.Content = new PageCustomForm(ViewFrame, previousPage, category, order, searchText);
        }
    }
}
