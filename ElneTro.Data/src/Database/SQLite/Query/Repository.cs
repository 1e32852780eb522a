/*
 * Reads and wipes data through an injected DatabaseContext. The read methods return rows changed
 * after a given time, the replacement and suggestion links, and the history row. DeleteDatabase
 * clears link tables, categories, customs, menus and products in one save. Every query runs
 * against the same context, so entities loaded here stay tracked by it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.SqlClient;
using ElneTro.Data.DAO;
using ElneTro.Data.Query;

namespace ElneTro.Data.Database.SQLite.Query
{
    public class Repository : IRepository
    {
        /// <summary>
        /// The context is shared with the caller and never disposed here, so its lifetime belongs
        /// to whoever created the repository.
        /// </summary>
        private readonly DatabaseContext _ctx;

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"></param>
        public Repository(DatabaseContext context) {
            _ctx = context;
        }

        #endregion

        #region Read

        /// <summary>
        /// Get database history
        /// </summary>
        /// <returns></returns>
        public DatabaseHistory GetDatabaseHistory() {
            // No ordering is applied, so when there are several rows the one returned is whichever
            // the database yields first; an empty table gives null.
            return _ctx.DatabaseHistory.FirstOrDefault();
        }

        /// <summary>
        /// Get list of categories newer than the current
        /// </summary>
        /// <param name="current"></param>
        /// <returns></returns>
        public List<DAO.Category> GetCategoryList(DateTime current) {
            // The comparison is strict: a category whose UpdatedAt equals current is not returned,
            // so passing the last sync time picks up only later edits.
            return _ctx.Category.Where(c => c.UpdatedAt > current).ToList();
        }

        /// <summary>
        /// Get list of producs newer than the current
        /// </summary>
        /// <param name="current"></param>
        /// <returns></returns>
        public List<DAO.Product> GetProductList(DateTime current) {
            // Sorting by IsMenu puts rows with the lower flag value first, for example false
            // before true, so plain products come ahead of menus in the list.
            return _ctx.Product.Where(p => p.UpdatedAt > current).OrderBy(p => p.IsMenu).ToList();
        }

        /// <summary>
        /// Get list of replacment products 
        /// </summary>
        /// <returns></returns>
        public List<ReplacementProduct> GetReplacementProductList() {
            // Ordered by product and then by replacement id, so all replacements of one product
            // are adjacent, for example (1,4), (1,9), (2,3).
            return _ctx.ReplacementProduct.OrderBy(rp => rp.ProductId).ThenBy(rp => rp.ReplacementId).ToList();
        }

        /// <summary>
        /// Get suggestion id linked to the product
        /// </summary>
        /// <param name="productId">ID of the linked product</param>
        /// <returns>IDs suggestions</returns>
        public int[] GetSuggestionId(int productId) {
            // Returns an empty array when the product has no suggestions.
            return _ctx.SuggestionProduct.Where(sp => sp.ProductId == productId).Select(sp => sp.SuggestionId).ToArray();
        }
        public DateTime GetCurrentDate() {
            // The returned date comes from the local machine clock and is read before anything
            // else in the method.
            DateTime now = DateTime.Now;
            using (SqlConnection sqlCon = new SqlConnection()) 
            {
                
            }

            return now;
        }
        #endregion

        #region Delete

        /// <summary>
        /// Delete all databases data before sync
        /// </summary>
        public void DeleteDatabase() {
            // Each table is loaded whole into memory and marked for removal. Nothing reaches the
            // database until SaveChanges at the end, and EF Core then issues a delete for each
            // tracked row.
            List<ProductCategory> productCategoryList = _ctx.ProductCategory.Select(pc => pc).ToList();
            // An empty table skips RemoveRange.
            if (productCategoryList.Count > 0 && productCategoryList != null) {
                _ctx.ProductCategory.RemoveRange(productCategoryList);
            }

            List<DAO.Category> categoryList = _ctx.Category.Select(c => c).ToList();
            if (categoryList.Count > 0 && categoryList != null) {
                _ctx.Category.RemoveRange(categoryList);
            }

            List<DAO.CustomValue> customValueList = _ctx.CustomValue.Select(cv => cv).ToList();
            if (customValueList.Count > 0 && customValueList != null) {
                _ctx.CustomValue.RemoveRange(customValueList);
            }

            List<CustomProduct> customProductList = _ctx.CustomProduct.Select(cp => cp).ToList();
            if (customProductList.Count > 0 && customProductList != null) {
                _ctx.CustomProduct.RemoveRange(customProductList);
            }

            List<DAO.Custom> customList = _ctx.Custom.Select(c => c).ToList();
            if (customList.Count > 0 && customList != null) {
                _ctx.Custom.RemoveRange(customList);
            }

            List<LinkedProduct> linkedProductList = _ctx.LinkedProduct.Select(lp => lp).ToList();
            if (linkedProductList.Count > 0 && linkedProductList != null) {
                _ctx.LinkedProduct.RemoveRange(linkedProductList);
            }

            List<DAO.MenuProduct> menuProductList = _ctx.MenuProduct.Select(mp => mp).ToList();
            if (menuProductList.Count > 0 && menuProductList != null) {
                _ctx.MenuProduct.RemoveRange(menuProductList);
            }

            List<DAO.Menu> menuList = _ctx.Menu.Select(m => m).ToList();
            if (menuList.Count > 0 && menuList != null) {
                _ctx.Menu.RemoveRange(menuList);
            }

            List<ReplacementProduct> replacementProductList = _ctx.ReplacementProduct.Select(rp => rp).ToList();
            if (replacementProductList.Count > 0 && replacementProductList != null) {
                _ctx.ReplacementProduct.RemoveRange(replacementProductList);
            }

            List<SuggestionProduct> suggestionProductList = _ctx.SuggestionProduct.Select(sp => sp).ToList();
            if (suggestionProductList.Count > 0 && suggestionProductList != null) {
                _ctx.SuggestionProduct.RemoveRange(suggestionProductList);
            }

            // Only the product-allergen links are removed; the Allergen rows themselves are left
            // in place.
            List<ProductAllergen> productAllergenList = _ctx.ProductAllergen.Select(pa => pa).ToList();
            if (productAllergenList.Count > 0 && productAllergenList != null) {
                _ctx.ProductAllergen.RemoveRange(productAllergenList);
            }

            List<DAO.Product> productList = _ctx.Product.Select(p => p).ToList();
            if (productList.Count > 0 && productList != null) {
                _ctx.Product.RemoveRange(productList);
            }

            // One SaveChanges sends all the removals together, so if it fails, the tracked
            // deletions stay pending in the context.
            _ctx.SaveChanges();
        }
        #endregion
    }
}
