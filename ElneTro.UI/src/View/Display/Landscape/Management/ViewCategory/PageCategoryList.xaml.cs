/*
 * Lists the categories that match a search string and lets the user act on them one at a time or
 * as a group. The constructor fills the group-action combo with anonymous items that carry a Ref
 * number. It then loads the matching categories through ServiceCategory into an
 * ObservableCollection bound to ListCategory. Every handler casts ItemsSource back to that
 * collection type, so the binding must keep it. Group actions read the IsSelected flags that are
 * set by the row checkboxes or by check-all, call the service with the chosen ids, and then repeat
 * the change on the in-memory items so the list updates without reloading.
 */
using Microsoft.CSharp.RuntimeBinder;
using ElneTro.UI.ViewModel;
using ElneTro.UI.Service;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;

namespace ElneTro.UI.View.Display.Landscape.Management.ViewCategory
{
    /// <summary>
    /// Interaction logic for PageCategoryList.xaml
    /// </summary>
    public partial class PageCategoryList : Page
    {
        /// <summary>
        /// Frame whose Content is replaced to navigate to the category form.
        /// </summary>
        private Frame _frame;
        private string _search;
        public PageCategoryList(Frame frame, string search)
        {
            InitializeComponent();
            _frame = frame;
            _search = search;

            // BtnAppliquer_Click switches on Ref, where 1 deletes, 2 activates and 3 deactivates;
            // Text is the label shown through DisplayMemberPath.
            List<object> ListAction = new List<object>
            {
                new {Ref = 1, Text = "Suppression"},
                new {Ref = 2, Text = "Activation"},
                new {Ref = 3, Text = "Désactivation"}
            };
            cbxGroupAction.ItemsSource = ListAction;
            cbxGroupAction.DisplayMemberPath = "Text";

            ServiceCategory serviceCategory = new ServiceCategory();
            // An ObservableCollection is used so that the Remove calls in the handlers update the
            // bound list straight away.
            var ListCat = new System.Collections.ObjectModel.ObservableCollection<Category>(serviceCategory.GetAllBySearch(search));
            ListCategory.ItemsSource = ListCat;
        }

        /* APPLIQUER ACTION GROUPE */

        private void BtnAppliquer_Click(object sender, RoutedEventArgs e)
        {
            var appliquerListCat = ListCategory.ItemsSource as System.Collections.ObjectModel.ObservableCollection<Category>;
            List<int> ListIdCatToApply = appliquerListCat.Where(c => c.IsSelected).Select(c => c.Id).ToList();
            // The combo items are anonymous types, so dynamic is needed to read Ref; with no
            // selection selectedId becomes 0 and the default branch runs.
            var selectedAction = cbxGroupAction.SelectedItem as dynamic;
            int selectedId = selectedAction != null ? selectedAction.Ref : 0;

            switch (selectedId)
            {
                case 1: // Supprimer
                    // The count in the prompt is the number of ticked categories, and it may be
                    // zero; answering Yes still calls the service with that list.
                    if (MessageBox.Show($"Etes vous sûr de vouloir supprimer ces {ListIdCatToApply.Count()} catégories ?", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        ServiceCategory serviceCategory = new ServiceCategory();
                        // After the service deletes them, each id is looked up in the bound
                        // collection and removed so its row disappears.
                        serviceCategory.Delete(ListIdCatToApply);
                        foreach (int categoryId in ListIdCatToApply)
                        {
                            appliquerListCat.Remove(appliquerListCat.Where(c => c.Id == categoryId).FirstOrDefault());
                        }
                    }
                    break;
                case 2: // Activer
                    if (MessageBox.Show($"Etes vous sûr de vouloir activer ces {ListIdCatToApply.Count()} categories ?", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        ServiceCategory serviceCategory = new ServiceCategory();
                        serviceCategory.UpdateState(ListIdCatToApply, CategoryState.Valid);
                        foreach (int categoryId in ListIdCatToApply)
                        {
                            Category catToUpdate = appliquerListCat.Where(p => p.Id == categoryId).FirstOrDefault();
                            // State is updated locally, and StateButton is notified so the row's
                            // button binding refreshes without a reload.
                            catToUpdate.State = CategoryState.Valid;
                            catToUpdate.NotifyPropertyChanged("StateButton");
                        }
                    }
                    break;
                case 3: // Désactiver
                    if (MessageBox.Show($"Etes vous sûr de vouloir désactiver ces {ListIdCatToApply.Count()} categories ?", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        ServiceCategory serviceCategory = new ServiceCategory();
                        // The deactivate case passes state 0 to the service and assigns the same 0
                        // to each item, mirroring the activate case.
                        serviceCategory.UpdateState(ListIdCatToApply, 0);
                        foreach (int categoryId in ListIdCatToApply)
                        {
                            Category catToUpdate = appliquerListCat.Where(p => p.Id == categoryId).FirstOrDefault();
                            catToUpdate.State = 0;
                            catToUpdate.NotifyPropertyChanged("StateButton");
                        }
                    }
                    break;
                default:
                    MessageBox.Show("Aucune action sélectionnée.");
                    break;
            }
        }


        /* BOUTTON DANS LE XAML */

        private void BtnUpdate_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            // Each row button carries its Category in Tag, which the XAML sets.
            Category category = btn.Tag as Category;
            // Navigates by replacing the frame content with the form in "detail" mode for this
            // category's id.
            _frame.Content = new PageCategoryForm(_frame, category.Id, "detail");
        }

        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            Category categorySelected = btn.Tag as Category;
            if (MessageBox.Show(string.Format("Etes vous sûr de vouloir supprimer la catégorie \"{0}\" ?", categorySelected.Name), "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                ServiceCategory _serviceCategory = new ServiceCategory();
                _serviceCategory.Delete(categorySelected.Id);
                var categories = ListCategory.ItemsSource as System.Collections.ObjectModel.ObservableCollection<Category>;
                // The item is found again by Id in the bound collection before Remove is called.
                categories.Remove(categories.Where(c => c.Id == categorySelected.Id).FirstOrDefault());
            }
        }

        private void BtnSwitchState_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            Category categorySelected = btn.Tag as Category;
            ServiceCategory _serviceCategory = new ServiceCategory();
            // SwitchState returns the category's new state, which is copied onto the item before
            // the button binding is notified.
            categorySelected.State = _serviceCategory.SwitchState(categorySelected.Id);
            categorySelected.NotifyPropertyChanged("StateButton");

        }

        /* CHECK ALL */

        private void ChbxCheckAll_Checked(object sender, RoutedEventArgs e)
        {
            var checkedListCat = ListCategory.ItemsSource as System.Collections.ObjectModel.ObservableCollection<Category>;
            foreach (var v in checkedListCat)
            {
                v.IsSelected = true;
                // IsSelected is set directly, so the change notification is raised by hand for the
                // row checkboxes to follow.
                v.NotifyPropertyChanged("IsSelected");
            }
        }

        private void ChbxCheckAll_Unchecked(object sender, RoutedEventArgs e)
        {
            var unCheckedListCat = ListCategory.ItemsSource as System.Collections.ObjectModel.ObservableCollection<Category>;
            foreach (var v in unCheckedListCat)
            {
                v.IsSelected = false;
                v.NotifyPropertyChanged("IsSelected");
            }
        }
    }
}
