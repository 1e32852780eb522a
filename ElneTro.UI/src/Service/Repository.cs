/*
 * The kiosk's cache of the active catalogue, built once and then merged in the background: every
 * Merge reads the categories and products the database stamped after the previous one (through
 * IDataManager.Repository), maps them with ServiceCategory, ServiceProduct, ServiceCustom and
 * ServiceMenu, and rebuilds the tree the screens read. Readers get whole lists that a merge
 * replaces, never changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElneTro.Common;
using ElneTro.UI.ViewModel;

namespace ElneTro.UI.Service
{
    public class Repository : AService, IDisposable
    {
        private static Repository _instance;
        private static readonly object _locker = new object();

        /// <summary>
        /// Built on first use, and again after Dispose.
        /// </summary>
        public static Repository Instance
        {
            get
            {
                lock (_locker)
                {
                    if (_instance == null)
                    {
                        _instance = new Repository();
                    }
                    return _instance;
                }
            }
        }

        private readonly object _mergeLocker = new object();
        private DateTime _lastUpdate = DateTime.MinValue;
        private Dictionary<int, Category> _categoryDictionary = new Dictionary<int, Category>();
        private Dictionary<int, Product> _productDictionary = new Dictionary<int, Product>();

        private Repository()
        {
            Merge();
        }

        /// <summary>
        /// Every active category (State 1), flat and by Position, each with its active products,
        /// its active sub-categories (null for a leaf) and its style.
        /// </summary>
        public List<Category> CategoryList { get; private set; }

        /// <summary>
        /// Every category whatever its state, flat.
        /// </summary>
        public List<Category> CategoryBaseList { get; private set; }

        /// <summary>
        /// The sub-categories of a category, or the top categories when it is null.
        /// </summary>
        public List<Category> GetCategoryFull(Category category)
        {
            int? parentId = category?.Id;
            return CategoryList.Where(c => c.CategoryParentId == parentId).ToList();
        }

        /// <summary>
        /// The products of a category, or the flagship products when it is null.
        /// </summary>
        public List<Product> GetProductFull(Category category)
        {
            if (category == null)
            {
                return _productDictionary.Values.Where(p => p.IsFlagship == true && p.Data.State != 0).OrderBy(p => p.Position).ToList();
            }

            return CategoryList.Where(c => c.Id == category.Id).Select(c => c.ProductList).FirstOrDefault() ?? new List<Product>();
        }

        public Product GetProduct(int id)
        {
            return _productDictionary.TryGetValue(id, out Product product) ? product : null;
        }

        /// <summary>
        /// By Reference; null when no product has it.
        /// </summary>
        public Product GetProduct(string externalId)
        {
            return _productDictionary.Values.Where(p => p.Reference == externalId).FirstOrDefault();
        }

        /// <summary>
        /// One entry per reference, null where no product has it.
        /// </summary>
        public List<Product> GetProduct(string[] externalIdList)
        {
            return externalIdList.Select(GetProduct).ToList();
        }

        public List<Product> GetSuggestionList(int productId)
        {
            return _db.Repository.GetSuggestionId(productId).Select(GetProduct).Where(p => p != null).ToList();
        }

        /// <summary>
        /// Every product linked to a composed product, the required ones included.
        /// </summary>
        public List<Product> GetLinkedProduct(List<LinkedProduct> linkedProductList)
        {
            return (linkedProductList ?? new List<LinkedProduct>()).Select(l => GetProduct(l.LinkedId)).Where(p => p != null).ToList();
        }

        /// <summary>
        /// The linked products that must be taken (Required 1).
        /// </summary>
        public List<Product> GetLinkedProductRequired(List<LinkedProduct> linkedProductList)
        {
            return GetLinkedProduct(linkedProductList?.Where(l => l.Required == 1).ToList());
        }

        public DateTime GetCurrentDate()
        {
            return _db.Repository.GetCurrentDate();
        }

        /// <summary>
        /// The MAINTENANCE setting, read again at each call: config.ini's [general] maintenance
        /// when set, as ServiceParameter.Merge lays it, else the stored one.
        /// </summary>
        public bool MaintenanceIsActive()
        {
            string maintenance = LocalConfig.Instance.Data["general"]["maintenance"];
            return (!string.IsNullOrEmpty(maintenance) ? maintenance : new ServiceParameter().Get("MAINTENANCE").Value) == "1";
        }

        /// <summary>
        /// Takes in what changed since the last merge. Plain products are mapped before the menus,
        /// whose steps hold copies of them.
        /// </summary>
        public void Merge()
        {
            lock (_mergeLocker)
            {
                DateTime current = _db.Repository.GetCurrentDate();
                List<Data.DAO.Category> categoryDAOList = _db.Repository.GetCategoryList(_lastUpdate);
                List<Data.DAO.Product> productDAOList = _db.Repository.GetProductList(_lastUpdate);
                _lastUpdate = current;

                if (CategoryList != null && categoryDAOList.Count == 0 && productDAOList.Count == 0)
                {
                    return;
                }

                var categoryDictionary = new Dictionary<int, Category>(_categoryDictionary);
                var serviceCategory = new ServiceCategory();
                foreach (var categoryDAO in categoryDAOList)
                {
                    Category category = serviceCategory.Get(categoryDAO.Id);
                    category.CategoryParentId = categoryDAO.CategoryParentId;
                    categoryDictionary[category.Id] = category;
                }

                var productDictionary = new Dictionary<int, Product>(_productDictionary);
                var serviceProduct = new ServiceProduct();
                Dictionary<int, Custom> customDictionary = new ServiceCustom().Get().ToDictionary(c => c.Id);
                foreach (var productDAO in productDAOList)
                {
                    Product product = serviceProduct.Get(productDAO.Id);
                    product.Data.Name = product.Name;
                    product.Data.Description = product.Description;
                    product.Data.Resume = product.Resume;
                    product.HasSuggestion = productDAO.HasSuggestion == true;
                    product.HasReplacement = productDAO.HasReplacement == true;
                    product.ReplacementList = product.HasReplacement ? serviceProduct.GetReplacementList(product.Id) : null;
                    product.IsGroup = productDAO.IsGroup;
                    product.GroupedProductLimit = productDAO.GroupedProductLimit;
                    product.CustomList = product.CustomList.Select(c => customDictionary.TryGetValue(c.Id, out Custom custom) ? (Custom)custom.Clone() : c).ToList();
                    product.LinkedProductList = _db.Product.GetLinkedList(product.Id).Select(l => new LinkedProduct { LinkedId = l.LinkedId, Required = l.Required }).ToList();
                    productDictionary[product.Id] = product;
                }

                // A replacement is the catalogue's own product, with its state, so the popup can add it.
                foreach (var product in productDictionary.Values.Where(p => p.ReplacementList != null))
                {
                    product.ReplacementList = product.ReplacementList.Select(r => productDictionary.TryGetValue(r.Id, out Product c) ? c : r).ToList();
                }

                var serviceMenu = new ServiceMenu();
                foreach (var product in productDictionary.Values.Where(p => p.IsMenu))
                {
                    product.Menu = serviceMenu.Get(product.Id).OrderBy(m => m.Position).ToList();
                    foreach (var menu in product.Menu)
                    {
                        menu.Product = product;
                        menu.ProductList = menu.ProductList.Where(p => productDictionary.ContainsKey(p.Id)).Select(p => MenuProduct(productDictionary[p.Id], p)).ToList();
                    }
                }

                foreach (var category in categoryDictionary.Values)
                {
                    category.ProductList = productDictionary.Values
                        .Where(p => p.Data.State != 0 && p.CategoryList.Any(c => c.Id == category.Id))
                        .OrderBy(p => p.Position).ToList();
                    List<Category> childList = categoryDictionary.Values.Where(c => c.State == CategoryState.Valid && c.CategoryParentId == category.Id).OrderBy(c => c.Position).ToList();
                    category.CategoryChildList = childList.Count > 0 ? childList : null;
                }

                _categoryDictionary = categoryDictionary;
                _productDictionary = productDictionary;
                CategoryBaseList = categoryDictionary.Values.ToList();
                CategoryList = categoryDictionary.Values.Where(c => c.State == CategoryState.Valid).OrderBy(c => c.Position).ToList();
            }
        }

        /// <summary>
        /// A copy of the catalogue product with what the menu step sets for it.
        /// </summary>
        private static Product MenuProduct(Product product, Product menuProduct)
        {
            var copy = (Product)product.Clone();
            copy.MenuId = menuProduct.MenuId;
            copy.PriceExtra = menuProduct.PriceExtra;
            copy.MenuDefaultQuantity = menuProduct.MenuDefaultQuantity;
            copy.Quantity = menuProduct.MenuDefaultQuantity ?? 0;
            copy.MenuMinQuantity = menuProduct.MenuMinQuantity;
            copy.MenuExtraQuantity = menuProduct.MenuExtraQuantity;
            copy.MenuMaxQuantity = menuProduct.MenuMaxQuantity;
            return copy;
        }

        /// <summary>
        /// Lets the next Instance build the cache again, then drops the cached images.
        /// </summary>
        public void Dispose()
        {
            lock (_locker)
            {
                _instance = null;
            }
            foreach (var product in _productDictionary.Values)
            {
                product.Dispose();
            }
        }
    }
}
