using ElneTro.UI.Service;
using ElneTro.UI.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ElneTro.UI.View.Display.Landscape.Management.ViewCategory
{
    /// <summary>
    /// Logique d'interaction pour PageCategoryForm.xaml
    /// </summary>
    /// <remarks>
    /// Edits a new category (id 0) or a stored one through ServiceCategory.Add or Update, then
    /// goes back to the whole category list.
    /// </remarks>
    public partial class PageCategoryForm : Page
    {
        private readonly Frame _frame;
        private readonly Category _category;

        /// <summary>
        /// viewType is the list's display mode; the category list only has "detail".
        /// </summary>
        public PageCategoryForm(Frame frame, int categoryId, string viewType)
        {
            InitializeComponent();
            _frame = frame;

            _category = categoryId == 0 ? new Category { State = CategoryState.Valid } : new ServiceCategory().Get(categoryId);

            // Id 0 is the "no parent" entry; the category itself cannot be its own parent.
            List<Category> parents = new List<Category> { new Category { Id = 0, Name = "-- Aucune --" } };
            parents.AddRange(new ServiceCategory().GetAll().Where(c => c.Id != categoryId));
            cbxCategoryParent.ItemsSource = parents;
            cbxCategoryParent.SelectedValue = _category.CategoryParent == null ? 0 : _category.CategoryParent.Id;

            DataContext = _category;
            pageTitle.Text = categoryId == 0 ? "Nouvelle catégorie" : string.Format("Catégorie - {0}", _category.Name);
        }

        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            _frame.Content = new PageCategoryList(_frame, String.Empty);
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(_category.Name))
            {
                MessageBox.Show("Merci de donner un nom à la catégorie.");
                return;
            }

            int parentId = cbxCategoryParent.SelectedValue == null ? 0 : (int)cbxCategoryParent.SelectedValue;
            _category.CategoryParent = parentId == 0 ? null : new Category { Id = parentId };

            ServiceCategory service = new ServiceCategory();
            if (_category.Id == 0)
            {
                service.Add(_category);
            }
            else
            {
                service.Update(_category);
            }

            MessageBox.Show("La catégorie a bien été enregistrée.");
            _frame.Content = new PageCategoryList(_frame, String.Empty);
        }
    }
}
