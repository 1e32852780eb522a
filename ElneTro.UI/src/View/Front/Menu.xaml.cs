using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ElneTro.Common;
using ElneTro.UI.ViewModel;
using ElneTro.UI.View.Display;
using ElneTro.UI.Service;
using System.Windows.Media.TextFormatting;

namespace ElneTro.UI.View.Front
{


    /// <summary>
    /// Logique d'interaction pour Menu.xaml
    /// </summary>
    public partial class Menu : UserControl
    {
        #region private 

        private readonly WindowMain _parent;
        /// <summary>
        /// Shared repository instance; GetCategories reads the category tree from it.
        /// </summary>
        private readonly Repository _repository = Repository.Instance;
        private readonly Param _param;
        private List<Category> _categories;
        private readonly Category _category;
        /// <summary>
        /// Breadcrumb list held by the window context, so entries persist across Menu instances.
        /// </summary>
        private readonly List<Category> _breadcrumb;

        #endregion

        #region constructor

        public Menu(WindowMain parent, Param param, Category category = null, Category currentCategory = null,  bool isMenuBack = false)
        {
            InitializeComponent();

            //init
            _param = param;
            _parent = parent;

            //récupère du style du parent
            Resources = _parent.Resources;

            //init des catégories
            _category = category;
            // Must run before selection, which reads _categories. GetCategoryFull must not return
            // null here, since Count is read right after.
            GetCategories();
            //on scroll en haut de la liste des catégories et on force le premier accueil
            if(_categories != null && _categories.Count > 0)
            {
                // With no target category, the first one is selected and opened so the page never
                // shows without a selection.
                if(currentCategory == null)
                {
                    _categories.First().IsSelected = true;
                    _categories.First().NotifyPropertyChanged("IsSelected");
                    ChangePage(_categories.First());
                }
                else
                {
                    // Coming back from a deeper page reselects the category that was open. If it
                    // no longer exists, this falls back to the first category.
                    var retour = _categories.Where(x => x.Id == currentCategory.Id).FirstOrDefault();
                    if(retour != null)
                    {
                        retour.IsSelected = true;
                        retour.NotifyPropertyChanged("IsSelected");
                        // isMenuBack is only passed on this path; ChangePage does not read it in
                        // the shown code.
                        ChangePage(retour, isMenuBack);
                    }
                    else
                    {
                        _categories.First().IsSelected = true;
                        _categories.First().NotifyPropertyChanged("IsSelected");
                        ChangePage(_categories.First());
                    }
                }
            }

            //flèche affichage catégories
            if(_categories!= null && _categories.Count < 7)
            {
                arrowBottom.Visibility = Visibility.Hidden;
                arrowTop.Visibility = Visibility.Hidden;
            }

            //on récupère les données de la page principale---------
            DataContext = _parent.DataContext;

            //dans le cas du retour page précédente on ne veut pas rajouter les informations de la page 
            _breadcrumb = (((WindowContext)_parent.DataContext).BreadCrumb);
            //on empeche de rajouter à la liste un doublon
            if(category != null && _breadcrumb.Where(b => b.Id == category.Id).FirstOrDefault() != category)
                _breadcrumb.Add(category);

        }


        #endregion

        #region methods

        /// <summary>
        /// Récupère les catégories
        /// </summary>
        private void GetCategories()
        {
            // Any resource whose text is "1" hides category names; a missing key or any other
            // value leaves them shown.
            bool ishidden = (Resources["displayHideCategoryName"] != null && Resources["displayHideCategoryName"]!.ToString() == "1") ? true : false;
            if (_repository.CategoryList == null)
            {
                // Without categories the kiosk cannot run, so the application shuts down.
                _parent.Close();
                System.Windows.Application.Current.Shutdown();
                return;
            }
            _categories = _repository.GetCategoryFull(_category);
            foreach (var category in _categories)
            {
                category.IsSelected = false;
                category.CategoryStyle.Hidden = ishidden;
            }
            categoryList.ItemsSource = _categories;
        }

        /// <summary>
        /// Click sur une catégorie
        /// </summary>
        private void CategoryChange(object sender, RoutedEventArgs e)
        {
            Category? btn = ((Button)sender).Tag as Category;
            // At most one category is expected to be selected; the first selected one is cleared
            // before the clicked one is marked.
            Category? currentSelected = _categories.Where(x => x.IsSelected == true).FirstOrDefault();

            //on désélection l'ancienne sélection menu
            if(currentSelected != null)
            {
                currentSelected.IsSelected = false;
                currentSelected.NotifyPropertyChanged("IsSelected");
            }
            //on sélection la nouvelle catégorie
            btn.IsSelected = true;
            btn.NotifyPropertyChanged("IsSelected");

            //change la page selon les données
            ChangePage(btn);

        }

        /// <summary>
        /// Change la page pour afficher les sous catégories ou les produits
        /// </summary>
        private void ChangePage(Category category, bool isMenuBack = false)
        {
            //on va vers les sous catégories
            if (category.CategoryChildList != null && category.CategoryChildList.Count > 0)
            {
                _parent.ChangePage(new CategoryPage(_parent, _param, category));
            }
            //on va vers les produits
            else if (category.ProductList.Count > 0)
            {
                _parent.ChangePage(new ProductPage(_parent, _param, category));
            }
        }

        #endregion

    }
}
