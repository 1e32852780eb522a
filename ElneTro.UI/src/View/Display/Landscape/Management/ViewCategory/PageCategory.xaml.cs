using System;
using System.Windows;
using System.Windows.Controls;

namespace ElneTro.UI.View.Display.Landscape.Management.ViewCategory
{
    /// <summary>
    /// Logique d'interaction pour PageCategory.xaml
    /// </summary>
    /// <remarks>
    /// Hosts the category list, filtered by the search text, and the category form in one frame.
    /// </remarks>
    public partial class PageCategory : Page
    {
        public PageCategory()
        {
            InitializeComponent();
            CategoryFrame.Content = new PageCategoryList(CategoryFrame, String.Empty);
        }

        /// <summary>
        /// An open form is never replaced by typing in the search bar.
        /// </summary>
        private void TbxSearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!(CategoryFrame.Content is PageCategoryForm))
            {
                CategoryFrame.Content = new PageCategoryList(CategoryFrame, tbxSearchBar.Text);
            }
        }

        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            CategoryFrame.Content = new PageCategoryForm(CategoryFrame, 0, "detail");
        }
    }
}
