using System;
using System.Collections.Generic;
using System.Linq;
using ElneTro.Data.DAO;
using ElneTro.Data.Query;

namespace ElneTro.Data.Database.SQLite.Query;

/// <summary>
/// Reads and writes products and their link rows through one shared context. Each write method ends
/// with SaveChanges, so every call commits on its own.
/// </summary>
public class Product : IProduct
{
    /// <summary>
    /// Every query, helper object and save in this class goes through this context, so entities it
    /// returns stay tracked by it.
    /// </summary>
    private readonly DatabaseContext _ctx;

    public Product(DatabaseContext context)
    {
        _ctx = context;
    }

    public DAO.Product Get(int id)
    {
        // FirstOrDefault gives null when no product has this id.
        return _ctx.Product.Where(p => p.Id == id).FirstOrDefault();
    }

    public DAO.Product Get(string reference)
    {
        // References are not checked for uniqueness here; with duplicates, the first row the query
        // returns wins, and no order is set.
        return _ctx.Product.Where(p => p.Reference == reference).FirstOrDefault();
    }

    public List<DAO.Product> GetAll()
    {
        return _ctx.Product.ToList();
    }

    public List<DAO.Product> GetAllActive()
    {
        // Keeps only products whose State is exactly 1; any other value is left out.
        return _ctx.Product.Where(p => p.State == 1).ToList();
    }

    public List<DAO.Product> GetWithMenu()
    {
        return _ctx.Product.Where(p => p.IsMenu == true).OrderBy(p => p.Name).ToList();
    }

    public List<DAO.Product> GetWithoutMenu()
    {
        return _ctx.Product.Where(p => p.IsMenu != true).OrderBy(p => p.Name).ToList();
    }

    public List<DAO.Product> GetByCategory(int categoryId)
    {
        // Products are sorted by Position, and products with the same Position are sorted by Name.
        return _ctx.Product.Where(p => p.ProductCategoryList.Any(c => c.CategoryId == categoryId)).OrderBy(p => p.Position).ThenBy(p => p.Name).ToList();
    }

    public List<DAO.Product> GetByCategoryWithoutMenu(int categoryId)
    {
        return _ctx.Product.Where(p => p.IsMenu != true && p.ProductCategoryList.Any(c => c.CategoryId == categoryId)).OrderBy(p => p.Name).ToList();
    }

    public void UpdateStock(DAO.Product model)
    {
        // Saves every pending change the context tracks. Edits to a product loaded through this
        // context are written here, whichever model is passed.
        _ctx.SaveChanges();
    }

    /// <param name="orderId">allowed values = [0: none, 1: name, 2: price, 3: price(descending)]</param>
    public List<DAO.Product> GetAllByCategory(int categoryId, int orderId, string productSearch)
    {
        // Starts from an unfiltered query so the optional filters and sort below can be stacked
        // before a single ToList runs it.
        IQueryable<DAO.Product> tmp = _ctx.Product.Select(p => p);

        // A categoryId of 0 or less turns off the category filter.
        if (categoryId > 0)
        {
            tmp = tmp.Where(p => p.ProductCategoryList.Any(c => c.CategoryId == categoryId));
        }

        // A null or empty search skips the filter. Otherwise a product matches if its Name or
        // Reference contains the text.
        if (!String.IsNullOrEmpty(productSearch))
        {
            tmp = tmp.Where(p => p.Name.Contains(productSearch) || p.Reference.Contains(productSearch));
        }

        // Any orderId outside 1 to 3 acts like 0 and sets no order. For example, 3 sorts by Price,
        // highest first.
        switch (orderId)
        {
            case 1:
                tmp = tmp.OrderBy(p => p.Name);
                break;
            case 0:
                break;
            case 2:
                tmp = tmp.OrderBy(p => p.Price);
                break;
            case 3:
                tmp = tmp.OrderByDescending(p => p.Price);
                break;
        }

        return tmp.ToList<DAO.Product>();
    }

    public List<DAO.Product> GetAllergen()
    {
        // Keeps products that have at least one allergen link.
        return _ctx.Product.Where(p => p.ProductAllergenList.Count > 0).ToList();
    }

    public void Delete(int id)
    {
        // Returns early for an unknown id, so nothing is removed or saved.
        if (Get(id) == null)
            return;
        // On supprime ses liens avec les catégories
        _ctx.ProductCategory.RemoveRange(GetProductCategoryList(id));
        // On supprime les menus si ce produit en est un
        if (Get(id).IsMenu == true)
        {
            // For a menu product, its MenuProduct rows and the Menu rows returned for it are both
            // queued for removal.
            _ctx.MenuProduct.RemoveRange(GetMenuProductList(id));
            _ctx.Menu.RemoveRange(new Menu(_ctx).GetByProduct(id));
        }
        else
        {
            // For a plain product, only its MenuProduct rows are removed.
            _ctx.MenuProduct.RemoveRange(GetMenuProductList(id));
        }
        // On supprime le produit
        _ctx.Product.Remove(Get(id));
        // On enregistre
        _ctx.SaveChanges();
    }
    public List<DAO.ProductCategory> GetProductCategoryList(int productId)
    {
        return _ctx.ProductCategory.Where(pc => pc.ProductId == productId).ToList();
    }

    public List<DAO.MenuProduct> GetMenuProductList(int productId)
    {
        return _ctx.MenuProduct.Where(mp => mp.ProductId == productId).ToList();
    }

    public void Create(DAO.Product model)
    {
        _ctx.Product.Add(model);
        _ctx.SaveChanges();
    }

    public void CreateProductCategory(int productId, int categoryId)
    {
        // The link is built from entities looked up by id. An id that matches nothing leaves that
        // navigation null.
        _ctx.ProductCategory.Add(new DAO.ProductCategory()
        {
            Product = Get(productId),
            Category = new Category(_ctx).Get(categoryId)
        });
        _ctx.SaveChanges();
    }

    public void CreateProductCategory(List<DAO.ProductCategory> modelList)
    {
        _ctx.ProductCategory.AddRange(modelList);
        _ctx.SaveChanges();
    }

    public void AddAllergen(DAO.Product model, int allergenId)
    {
        // The link is added to the model's own collection, so it is saved only if the model is
        // tracked by this context.
        model.ProductAllergenList.Add(new DAO.ProductAllergen()
        {
            Allergen = new Allergen(_ctx).Get(allergenId),
            Product = model
        });
        _ctx.SaveChanges();
    }

    public void Update(DAO.Product model)
    {
        // Like UpdateStock, this commits whatever the shared context is tracking.
        _ctx.SaveChanges();
    }

    public List<DAO.ReplacementProduct> GetReplacementList(int productId)
    {
        return _ctx.ReplacementProduct.Where(rp => rp.ProductId == productId).ToList();
    }

    public void CreateReplacementProduct(DAO.ReplacementProduct entity)
    {
        _ctx.ReplacementProduct.Add(entity);
        _ctx.SaveChanges();
    }

    public bool ReplacementProductExists(int productId, int replacementId)
    {
        // Returns true when at least one row links this product to this replacement.
        return _ctx.ReplacementProduct.Where(rp => rp.ProductId == productId && rp.ReplacementId == replacementId).FirstOrDefault() != null;
    }

    public void DeleteReplacement(int productId, int replacementId)
    {
        if (ReplacementProductExists(productId, replacementId))
        {
            // The matching row is queried again here so that the tracked instance can be removed.
            _ctx.ReplacementProduct.Remove(_ctx.ReplacementProduct.Where(rp => rp.ProductId == productId && rp.ReplacementId == replacementId).FirstOrDefault());
        }
        // SaveChanges runs even when no row matched, and in that case it has nothing to remove.
        _ctx.SaveChanges();
    }

    public List<DAO.SuggestionProduct> GetSuggestionList(int productId)
    {
        return _ctx.SuggestionProduct.Where(sp => sp.ProductId == productId).ToList();
    }

    public void CreateSuggestionProduct(DAO.SuggestionProduct entity)
    {
        _ctx.SuggestionProduct.Add(entity);
        _ctx.SaveChanges();
    }

    public bool SuggestionProductExists(int productId, int suggestionId)
    {
        return _ctx.SuggestionProduct.Where(sp => sp.ProductId == productId && sp.SuggestionId == suggestionId).FirstOrDefault() != null;
    }

    public void DeleteSuggestion(int productId, int suggestionId)
    {
        if (SuggestionProductExists(productId, suggestionId))
        {
            // The matching row is fetched again so that the tracked instance is removed.
            _ctx.SuggestionProduct.Remove(_ctx.SuggestionProduct.Where(rp => rp.ProductId == productId && rp.SuggestionId == suggestionId).FirstOrDefault());
        }
        _ctx.SaveChanges();
    }

    public List<DAO.LinkedProduct> GetLinkedList(int productId)
    {
        return _ctx.LinkedProduct.Where(lp => lp.ProductId == productId).ToList();
    }

    public List<DAO.ReplacementProduct> GetAllReplacement()
    {
        // Sorted by ProductId, then by ReplacementId, so each product's replacements come out
        // grouped together.
        return _ctx.ReplacementProduct.OrderBy(rp => rp.ProductId).ThenBy(rp => rp.ReplacementId).ToList();
    }

    public List<DAO.ProductAllergen> GetProductAllergenList(int productId)
    {
        return _ctx.ProductAllergen.Where(pa => pa.Product_Id == productId).ToList();
    }

    public List<DAO.CustomProduct> GetCustomProductList(int productId)
    {
        return _ctx.CustomProduct.Where(cp => cp.Product_Id == productId).ToList();
    }

    public void CreateCustomProduct(DAO.CustomProduct entity)
    {
        _ctx.CustomProduct.Add(entity);
        // Adding and saving happen in one call, so the entity is stored as soon as this returns.
        _ctx.SaveChanges();
    }
}
