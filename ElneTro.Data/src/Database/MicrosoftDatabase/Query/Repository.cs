/*
 * Reads and clears the catalogue through one Entity Framework Core context supplied at
 * construction. The incremental reads return only rows whose UpdatedAt is strictly later than a
 * given time. DeleteDatabase stages removals of links, categories, customs, menus, replacements
 * and suggestions and commits them with one SaveChanges. It then removes allergen links and
 * products in a second SaveChanges, so rows that refer to products are gone before the products
 * themselves.
 */
using ElneTro.Data.DAO;
using ElneTro.Data.Query;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.SqlClient;

namespace ElneTro.Data.Database.MicrosoftDatabase.Query
{
    public class Repository : IRepository
    {
        /// <summary>
        /// Every method shares this context. Removals staged in DeleteDatabase reach the database
        /// only at its SaveChanges calls.
        /// </summary>
        private readonly DatabaseContext _ctx;

        public Repository(DatabaseContext context)
        {
            _ctx = context;
        }

        public DatabaseHistory GetDatabaseHistory()
        {
            // Returns null on an empty table. With no ordering, the row returned when there are
            // several is left to the database.
            return _ctx.DatabaseHistory.FirstOrDefault();
        }

        public List<DAO.Category> GetCategoryList(DateTime current)
        {
            // The comparison is strict, so a row updated exactly at current is not returned.
            return _ctx.Category.Where(c => c.UpdatedAt > current).ToList();
        }

        public List<DAO.Product> GetProductList(DateTime current)
        {
            // Sorted by IsMenu ascending, so with a boolean flag plain products come before menus.
            return _ctx.Product.Where(p => p.UpdatedAt > current).OrderBy(p => p.IsMenu).ToList();
        }

        public List<ReplacementProduct> GetReplacementProductList()
        {
            // Sorting by product and then by replacement keeps each product's replacements
            // together and in id order.
            return _ctx.ReplacementProduct.OrderBy(rp => rp.ProductId).ThenBy(rp => rp.ReplacementId).ToList();
        }

        public int[] GetSuggestionId(int productId)
        {
            // Returns an empty array when the product has no suggestions.
            return _ctx.SuggestionProduct.Where(sp => sp.ProductId == productId).Select(sp => sp.SuggestionId).ToArray();
        }

        public DateTime GetCurrentDate()
        {
            // This is the local time of this machine, not a value read from the database.
            DateTime current = DateTime.Now;

            using (SqlConnection cn = new SqlConnection())
            {
                return current;
            }
        }

        public void DeleteDatabase()
        {
            // Loads every row so RemoveRange can mark them deleted. Nothing is deleted until
            // SaveChanges.
            List<ProductCategory> productCategoryList = _ctx.ProductCategory.Select(pc => pc).ToList();
            // When the table is empty, the RemoveRange call is skipped.
            if (productCategoryList.Count > 0 && productCategoryList != null)
            {
                _ctx.ProductCategory.RemoveRange(productCategoryList);
            }

            List<DAO.Category> categoryList = _ctx.Category.Select(c => c).ToList();
            if (categoryList.Count > 0 && categoryList != null)
            {
                _ctx.Category.RemoveRange(categoryList);
            }

            List<DAO.CustomValue> customValueList = _ctx.CustomValue.Select(cv => cv).ToList();
            if (customValueList.Count > 0 && customValueList != null)
            {
                _ctx.CustomValue.RemoveRange(customValueList);
            }

            List<DAO.Custom> customList = _ctx.Custom.Select(c => c).ToList();
            // CustomProduct rows are cleared only when at least one Custom row exists.
            if (customList.Count > 0 && customList != null)
            {
                // The link rows to products are removed before the Custom rows themselves.
                _ctx.CustomProduct.RemoveRange(_ctx.CustomProduct.ToList());

                _ctx.Custom.RemoveRange(customList);
            }

            List<LinkedProduct> linkedProductList = _ctx.LinkedProduct.Select(lp => lp).ToList();
            if (linkedProductList.Count > 0 && linkedProductList != null)
            {
                _ctx.LinkedProduct.RemoveRange(linkedProductList);
            }

            List<DAO.MenuProduct> menuProductList = _ctx.MenuProduct.Select(mp => mp).ToList();
            if (menuProductList.Count > 0 && menuProductList != null)
            {
                _ctx.MenuProduct.RemoveRange(menuProductList);
            }

            List<DAO.Menu> menuList = _ctx.Menu.Select(m => m).ToList();
            if (menuList.Count > 0 && menuList != null)
            {
                _ctx.Menu.RemoveRange(menuList);
            }

            List<ReplacementProduct> replacementProductList = _ctx.ReplacementProduct.Select(rp => rp).ToList();
            if (replacementProductList.Count > 0 && replacementProductList != null)
            {
                _ctx.ReplacementProduct.RemoveRange(replacementProductList);
            }

            List<SuggestionProduct> suggestionProductList = _ctx.SuggestionProduct.Select(sp => sp).ToList();
            if (suggestionProductList.Count > 0 && suggestionProductList != null)
            {
                _ctx.SuggestionProduct.RemoveRange(suggestionProductList);
            }

            // Commits all removals staged so far in one call, before any Product row is loaded or
            // deleted.
            _ctx.SaveChanges();

            // Products are loaded only after the first commit has removed the link and menu rows
            // that refer to them.
            List<DAO.Product> productList = _ctx.Product.Select(p => p).ToList();
            if (productList.Count > 0 && productList != null)
            {
                // Allergen links are removed first so deleting a product does not leave link rows
                // behind.
                _ctx.ProductAllergen.RemoveRange(_ctx.ProductAllergen.ToList());

                _ctx.Product.RemoveRange(productList);
            }

            // A separate SaveChanges, so if it fails, the removals committed at the first call
            // stay in place.
            _ctx.SaveChanges();
        }
    }
}
