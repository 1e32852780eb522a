using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ElneTro.UI.ViewModel;
using ElneTro.UI.View.Display;

namespace ElneTro.UI.View.Front
{
    /// <summary>
    /// Logique d'interaction pour Filter.xaml
    /// </summary>
    public partial class Filter : UserControl
    {
        #region private 

        /// <summary>
        /// Owning window; its resources and data context are shared with this control rather than
        /// copied into it.
        /// </summary>
        private readonly WindowMain _parent;
        /// <summary>
        /// Page that holds the selected menu and the composition scroll viewer that filtering
        /// resets to the top.
        /// </summary>
        private readonly CompositionPage _composition;
        private List<Category>? _categories;

        #endregion

        #region constructor

        public Filter(WindowMain parent, CompositionPage composition)
        {
            InitializeComponent();

            //init
            _parent = parent;
            _composition = composition;
            //on récupère les données de la page principale
            Resources = _parent.Resources;
            // Update casts this context to WindowContext, so the parent's data context must be
            // one.
            DataContext = _parent.DataContext;
        }

        #endregion

        /// <summary>
        /// Marks every product as visible, the unfiltered state. A null list throws, because of the
        /// null-forgiving operator.
        /// </summary>
        public static void InitProductList(List<Product>? productList)
        {
            foreach (var product in productList!)
            {
                product.Filtered = true;
                product.NotifyPropertyChanged("Filtered");
            }
        }

        /// <summary>
        /// Rempli la liste des catégories
        /// </summary>
        /// <param name="categoryList"></param>
        public void Update(List<Category>? categoryList )
        {
            // Kept because ClearFilter and StepFilter_Click loop over this list; a null list turns
            // ClearFilter into a no-op.
            _categories = categoryList;
            //appliquer le style
            if(_categories!= null && _categories.Count > 0)
            {
                var context = ((WindowContext)_parent.DataContext);
                context.Display.StyleAdapter(_categories, false);
            }

            // Six or fewer categories fit without scrolling. The arrows are hidden for a short
            // list and shown again for a longer one.
            if(_categories!= null && _categories.Count < 7)
            {
                arrowBottom.Visibility = Visibility.Hidden;
                arrowTop.Visibility = Visibility.Hidden;
            }
            else if (_categories != null)
            {
                arrowBottom.Visibility = Visibility.Visible;
                arrowTop.Visibility = Visibility.Visible;
            }

            Categories.ItemsSource = _categories;
        }

        /// <summary>
        /// Click sur supprimer le filtre
        /// </summary>
        private void StepFilterClear_Click(object sender, RoutedEventArgs e)
        {
            ClearFilter();
            _composition.ScrollViewerComposition.ScrollToTop();
        }

        /// <summary>
        /// Retour à aucun filter et on remet à la liste des produits tout les produits
        ///</summary>
        private void ClearFilter()
        {
            // When there are no categories, products are left as they are, even though this is
            // meant to show all of them.
            if (_categories != null)
            {
                foreach (var category in _categories)
                {
                    category.Filtered = false;
                    category.NotifyPropertyChanged("Filtered");
                }

                foreach (var product in _composition._menuSelected.ProductList)
                {
                    product.Filtered = true;
                    product.NotifyPropertyChanged("Filtered");
                }
            }
        }

        /// <summary>
        /// Click sur un bouton de filtre catégorie
        /// </summary>
        private void StepFilter_Click(object sender, RoutedEventArgs e)
        {
            // The button's Tag must hold its Category; the casts throw on any other sender or tag.
            Category? btn = ((Button)sender).Tag as Category;

            //retour à aucun filter
            if ((bool)btn!.Filtered!)
            {
                // A second click on the active category toggles the filter off.
                ClearFilter();
            }
            //on applique le filtre
            else
            {
                // Products whose default category matches are shown and all others are hidden.
                // Only CategoryDefault counts, so a product filed under several categories appears
                // under one only.
                foreach (var product in _composition._menuSelected.ProductList.Where(p => p.CategoryDefault == btn.Id))
                {
                    product.Filtered = true;
                    product.NotifyPropertyChanged("Filtered");
                }
                foreach (var product in _composition._menuSelected.ProductList.Where(p => !(p.CategoryDefault == btn.Id)))
                {
                    product.Filtered = false;
                    product.NotifyPropertyChanged("Filtered");
                }
                // Clearing every category before marking the clicked one keeps at most one
                // category filtered at a time.
                foreach (Category category in _categories!)
                {
                    category.Filtered = false;
                    category.NotifyPropertyChanged("Filtered");
                }
                    
                btn.Filtered = true;
                btn.NotifyPropertyChanged("Filtered");
            }
            // Filtered content moves around, so the list goes back to the top both when the filter
            // is applied and when it is removed.
            _composition.ScrollViewerComposition.ScrollToTop();
        }
       
    }
}
