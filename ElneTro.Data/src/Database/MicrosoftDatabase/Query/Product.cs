using ElneTro.Data.DAO;
using ElneTro.Data.Query;
using System.Data;

namespace ElneTro.Data.Database.MicrosoftDatabase.Query
{
    public class Product : IProduct
    {
        /// <summary>
        /// Every method shares this context. Tracked entities and pending changes therefore cross
        /// method calls, and each SaveChanges commits all of them.
        /// </summary>
        private readonly DatabaseContext _ctx;
        public Product(DatabaseContext context)
        {
            _ctx = context;
        }

        /// <summary>
        /// Obtient un produit par son identifiant
        /// </summary>
        /// <param name="id">Identifiant du produit</param>
        /// <returns>Entité produit</returns>
        public DAO.Product Get(int id)
        {
            // FirstOrDefault returns null when no product has this id, and callers must handle
            // that null.
            return _ctx.Product.Where(p => p.Id == id)
                .FirstOrDefault();
        }

        /// <summary>
        /// Obtient un produit par sa réference
        /// </summary>
        /// <param name="reference">Reference du produit</param>
        /// <returns>Entité du produit</returns>
        public DAO.Product Get(string reference)
        {
            // Reference is not enforced as unique here. If several rows share it, an arbitrary one
            // of them is returned.
            return _ctx.Product.Where(p => p.Reference == reference)
                .FirstOrDefault();
        }

        /// <summary>
        /// Obtient la liste de tous les produits
        /// </summary>
        /// <returns>Liste de produits</returns>
        public List<DAO.Product> GetAll()
        {
            return _ctx.Product
                .ToList();
        }


        public List<DAO.Product> GetAllActive()
        {
            // Only State 1 counts as active. Any other state value is excluded.
            return _ctx.Product.Where(p => p.State == 1)
                .ToList();
        }

        /// <summary>
        /// Obtient la liste des produit menu
        /// </summary>
        public List<DAO.Product> GetWithMenu()
        {
            // IsMenu == true and IsMenu != true split the table into two lists. If IsMenu is
            // nullable, rows where it is null land only in GetWithoutMenu.
            return _ctx.Product.Where(p => p.IsMenu == true)
                .OrderBy(p => p.Name)
                .ToList();
        }

        /// <summary>
        /// Obtient la liste des produits qui ne sont pas menu
        /// </summary>
        public List<DAO.Product> GetWithoutMenu()
        {
            return _ctx.Product.Where(p => p.IsMenu != true)
                .OrderBy(p => p.Name)
                .ToList();
        }

        /// <summary>
        /// Obtient la liste des produits  par catégorie
        /// </summary>
        /// <param name="categoryId">Identifiant de la catégorie</param>
        public List<DAO.Product> GetByCategory(int categoryId)
        {
            // Products are ordered by Position first, and Name only breaks ties between equal
            // positions.
            return _ctx.Product.Where(p => p.ProductCategoryList.Any(c => c.CategoryId == categoryId))
                .OrderBy(p => p.Position)
                .ThenBy(p => p.Name)
                .ToList();
        }

        /// <summary>
        /// Obtient la liste des produits de type produit et non menus
        /// </summary>
        /// <param name="categoryId">Identifiant de la catégorie</param>
        public List<DAO.Product> GetByCategoryWithoutMenu(int categoryId)
        {
            return _ctx.Product.Where(p => p.IsMenu != true && p.ProductCategoryList.Any(c => c.CategoryId == categoryId))
                .OrderBy(p => p.Name)
                .ToList();
        }


        /// <summary>
        /// Mets a jour le stock d'un produit
        /// </summary>
        /// <param name="model">Entité du produit</param>
        public void UpdateStock(DAO.Product model)
        {
            // This only persists changes already made to tracked entities. The caller must have
            // changed the stock on an entity loaded from this same context, because the model
            // argument itself is never read.
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Obtient la liste de produit par categorie et recherche
        /// </summary>
        /// <param name="categoryId">Identifiant de la catégorie</param>
        /// <param name="orderId">Ordre de tri</param>
        /// <param name="productSearch">Recherche</param>
        /// <returns>Liste de produits</returns>
        public List<DAO.Product> GetAllByCategory(int categoryId, int orderId, string productSearch)
        {
            var list = _ctx.Product.Select(p => p);
            // A categoryId of 0 or below means "all categories" rather than a lookup of that id.
            if (categoryId > 0)
            {
                list = list.Where(p => p.ProductCategoryList.Any(c => c.CategoryId == categoryId));
            }
            // A null or empty search applies no name or reference filter. With categoryId 0 and no
            // search, every product is returned.
            if (!string.IsNullOrEmpty(productSearch))
            {
                // The search matches a substring of either Name or Reference. Case sensitivity
                // follows the database collation, since the filter runs in SQL.
                list = list.Where(p => p.Name.Contains(productSearch) || p.Reference.Contains(productSearch));
            }
            // Any orderId other than 1, 2 or 3 leaves the query unordered, exactly as 0 does, so
            // the database decides the row order.
            switch (orderId)
            {
                case 0:
                    break;
                case 1:
                    list = list.OrderBy(p => p.Name);
                    break;
                case 2:
                    list = list.OrderBy(p => p.Price);
                    break;
                case 3:
                    list = list.OrderByDescending(p => p.Price);
                    break;
            }
            return list.ToList();
        }

        /// <summary>
        /// Obtient la liste de tous les produits qui on des allergènes
        /// </summary>
        public List<DAO.Product> GetAllergen()
        {
            // The Count > 0 test is translated into an existence subquery, so products with no
            // allergen rows are left out without loading the lists.
            return _ctx.Product.Where(p => p.ProductAllergenList.Count > 0)
                .ToList();
        }

        /// <summary>
        /// Supprime un produit
        /// </summary>
        /// <param name="id">Identifiant du produit</param>
        public void Delete(int id)
        { 
            var product = Get(id);
            if (product == null)
            {
                return;
            }

            //Deleting the product from productcategory table
            _ctx.ProductCategory.RemoveRange(GetProductCategoryList(id));

            // The product is loaded once at the start. An id with no product row returns before
            // any removal is queued.
            if (product.IsMenu) // if the product is a menu
            {
                //Deleting the concerning menuProduct
                _ctx.MenuProduct.RemoveRange(GetMenuProductList(id));
                
                //Deleting the concerning menu
                _ctx.Menu.RemoveRange(new Menu(_ctx).GetByProduct(id));
                
            }
            else // if the product isn't a menu
            {
                // Deleting the concerning menu in menu products products
                _ctx.MenuProduct.RemoveRange(GetMenuProductList(id));
            }

            // Deleting the product in product table
            _ctx.Product.Remove(product);
            // Every removal queued above is sent in this single SaveChanges call. The link rows
            // and the product are therefore committed together or, if the save throws, not at all.
            _ctx.SaveChanges();
        }


        /// <summary>
        /// Retourne la liste des products category
        /// </summary>
        /// <param name="productId">Id du produit</param>
        public List<DAO.ProductCategory> GetProductCategoryList(int productId)
        {
            return _ctx.ProductCategory.Where(pc => pc.ProductId == productId)
                .ToList();
        }

        /// <summary>
        /// Retourne la liste  menu produits
        /// </summary>
        /// <param name="productId">Id du produit</param>
        public List<DAO.MenuProduct> GetMenuProductList(int productId)
        {
            return _ctx.MenuProduct.Where(mp => mp.ProductId == productId)
                .ToList();
        }

        /// <summary>
        /// Crée un produit
        /// </summary>
        /// <param name="model">Entité produit</param>
        public void Create(DAO.Product model)
        {
            _ctx.Product.Add(model);
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Ajoute la liaison entre un produit et  une catégorie
        /// </summary>
        /// <param name="productId">Identifiant du produit</param>
        /// <param name="categoryId">Idnetifiant de la catégorie</param>
        public void CreateProductCategory(int productId, int categoryId)
        {
            // Both ends are loaded through this same context, so the new link references tracked
            // entities. A missing product or category leaves that navigation null.
            _ctx.ProductCategory.Add(new DAO.ProductCategory
            {
                Product = Get(productId),
                Category = new Data.Database.MicrosoftDatabase.Query.Category(_ctx).Get(categoryId)
            });
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Ajoute la liaison entre un produit et des catégories
        /// </summary>
        /// <param name="modelList">Liste des entités des liaisons</param>
        public void CreateProductCategory(List<DAO.ProductCategory> modelList)
        {
            _ctx.ProductCategory.AddRange(modelList);
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Ajoute un allèrgène a un produit
        /// </summary>
        /// <param name="model">Entité du produit</param>
        /// <param name="allergenId">Identifiant de l'allergène</param>
        public void AddAllergen(DAO.Product model, int allergenId)
        {
            // model.ProductAllergenList must already be loaded or initialised, otherwise Add
            // throws. The allergen is fetched through the shared context so that it is tracked
            // alongside the product.
            model.ProductAllergenList.Add(new ProductAllergen 
            {
                Allergen = new ElneTro.Data.Database.MicrosoftDatabase.Query.Allergen(_ctx).Get(allergenId),
                Product = model
            });
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Met a jour un produit 
        /// </summary>
        /// <param name="model">Entité du produit</param>
        public void Update(DAO.Product model)
        {
            // Same rule as UpdateStock: model is not attached or read here. Only edits made to an
            // entity tracked by this context are saved, and any other pending change in the
            // context is saved with them.
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Obtient la liste des produits de remplacement d'un produit
        /// </summary>
        /// <param name="productId">Identifiant du produit</param>
        public List<ReplacementProduct> GetReplacementList(int productId)
        {
            return _ctx.ReplacementProduct.Where(rp => rp.ProductId == productId)
                .ToList();
        }

        /// <summary>
        /// Ajoute un produit de remplacement a un produit
        /// </summary>
        /// <param name="entity">Entité du produit de remplacement</param>
        public void CreateReplacementProduct(ReplacementProduct entity)
        {
            _ctx.ReplacementProduct.Add(entity);
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Determine si un provduit de remplacement existe déjà
        /// </summary>
        /// <param name="productId">Indentifiant du produit</param>
        /// <param name="replacementId">Identifiant du produit de remplacement</param>
        public bool ReplacementProductExists(int productId, int replacementId)
        {
           // Returns true when at least one row exists for the pair. Duplicates are not prevented
           // at the database level by this code.
           return _ctx.ReplacementProduct.Where(rp => rp.ProductId == productId && rp.ReplacementId == replacementId)
                .FirstOrDefault() != null;
        }

        /// <summary>
        /// Supprime un produit de remplacement 
        /// </summary>
        /// <param name="productId">Identifiant du produit</param>
        /// <param name="replacementId">Identifiant du produit de remplacement</param>
        public void DeleteReplacement(int productId, int replacementId)
        {
            // The existence check makes deleting a missing pair a no-op instead of an error.
            // SaveChanges still runs either way and commits any other pending change in the
            // context.
            if (ReplacementProductExists(productId, replacementId))
            {
                _ctx.ReplacementProduct.Remove(_ctx.ReplacementProduct.Where(rp => rp.ProductId == productId && rp.ReplacementId == replacementId).FirstOrDefault());
            }
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Obtient la liste des produits de suggestion d'un produit
        /// </summary>
        /// <param name="productId">Identifiant du produit</param>
        public List<SuggestionProduct> GetSuggestionList(int productId)
        {
            return _ctx.SuggestionProduct.Where(sp => sp.ProductId == productId)
                .ToList();
        }

        /// <summary>
        /// Ajoute un produit de suggestion a un produit
        /// </summary>
        /// <param name="entity">Entité du produit de suggestion</param>
        public void CreateSuggestionProduct(SuggestionProduct entity)
        {
            _ctx.SuggestionProduct.Add(entity);
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Determine si un provduit de suggestion existe déjà
        /// </summary>
        /// <param name="productId">Indentifiant du produit</param>
        /// <param name="suggestionId">Identifiant du produit de suggestion</param>
        public bool SuggestionProductExists(int productId, int suggestionId)
        {
            return _ctx.SuggestionProduct.Where(sp => sp.ProductId == productId && sp.SuggestionId == suggestionId)
                 .FirstOrDefault() != null;
        }

        /// <summary>
        /// Suprimme un entrée de suggestion produit
        /// </summary>
        /// <param name="productId">Idenitifiant du produit</param>
        /// <param name="suggestionId">Identifiant du produit de suggestion</param>
        public void DeleteSuggestion(int productId, int suggestionId)
        {
            // As in DeleteReplacement, a missing pair is ignored, and the save still flushes
            // whatever else the context is tracking.
            if (SuggestionProductExists(productId, suggestionId))
            {
                _ctx.SuggestionProduct.Remove(_ctx.SuggestionProduct.Where(rp => rp.ProductId == productId && rp.SuggestionId == suggestionId).FirstOrDefault());
            }
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Obtient la liste des produits liés d'un produit
        /// </summary>
        /// <param name="productId">Identifiant du produit</param>
        public List<LinkedProduct> GetLinkedList(int productId)
        {
            return _ctx.LinkedProduct.Where(lp => lp.ProductId == productId)
                .ToList();
        }

        /// <summary>
        /// Obtient la liste de tous les produits de remplacement
        /// </summary>
        public List<ReplacementProduct> GetAllReplacement()
        {
            // The list is sorted by product and then by replacement, so all replacements of one
            // product are grouped together.
            return _ctx.ReplacementProduct.OrderBy(rp => rp.ProductId)
                .ThenBy(rp => rp.ReplacementId)
                .ToList();
        }

        /// <summary>
        /// Obtient la liste des allergènes d'un produit
        /// </summary>
        /// <param name="productId">Identifiant du produit</param>
        public List<ProductAllergen> GetProductAllergenList(int productId)
        {
            return _ctx.ProductAllergen.Where(pa => pa.Product_Id == productId)
                .ToList();
        }

        /// <summary>
        /// Obtient la liste des produits custom d'un produit
        /// </summary>
        /// <param name="productId">Identifiant du produit</param>
        public List<CustomProduct> GetCustomProductList(int productId)
        {
            return _ctx.CustomProduct.Where(cp => cp.Product_Id == productId).ToList();
        }

        /// <summary>
        /// Crée un produit custom
        /// </summary>
        /// <param name="entity">Entité du produit custom</param>
        public void CreateCustomProduct(CustomProduct entity)
        {
            _ctx.CustomProduct.Add(entity);
            _ctx.SaveChanges();
        }

    }
}
