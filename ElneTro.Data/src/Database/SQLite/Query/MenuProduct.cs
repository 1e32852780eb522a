using ElneTro.Data.DAO;
using ElneTro.Data.Query;
using System.Linq;

namespace ElneTro.Data.Database.SQLite.Query
{
    /// <summary>
    /// Links between a menu and the products it offers, addressed by the pair of ids.
    /// </summary>
    public class MenuProduct : IMenuProduct
    {
        private readonly DatabaseContext _ctx;

        /// <summary>
        /// MenuProduct constructor
        /// </summary>
        /// <param name="context"></param>
        public MenuProduct(DatabaseContext context)
        {
            _ctx = context;
        }

        /// <summary>
        /// Create a menu product item
        /// </summary>
        /// <param name="model"></param>
        public void Create(ElneTro.Data.DAO.MenuProduct model)
        {
            _ctx.MenuProduct.Add(model);
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Update a menu product entity
        /// </summary>
        /// <param name="model"></param>
        public void Update(ElneTro.Data.DAO.MenuProduct model)
        {
            // Saves only changes already tracked; the model is not attached.
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Delete a menu product entity
        /// </summary>
        /// <param name="menuId"></param>
        /// <param name="productId"></param>
        public void Delete(int menuId, int productId)
        {
            // Remove throws when the pair does not exist.
            _ctx.MenuProduct.Remove(Get(menuId, productId));
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Get a specific entity
        /// </summary>
        /// <param name="menuId"></param>
        /// <param name="productId"></param>
        /// <returns></returns>
        public ElneTro.Data.DAO.MenuProduct Get(int menuId, int productId)
        {
            // Returns the first link for the pair, or null when there is none.
            return _ctx.MenuProduct.Where(mp => mp.MenuId == menuId && mp.ProductId == productId).FirstOrDefault();
        }
    }
}
