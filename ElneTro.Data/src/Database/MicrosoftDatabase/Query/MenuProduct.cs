/*
 * Adds, saves, fetches and deletes the single link between a menu and a product through a shared
 * DatabaseContext, finding it by the menuId and productId pair.
 */
using System.Collections.Generic;
using System.Linq;

using ElneTro.Data.Query;
using ElneTro.Data.DAO;


namespace ElneTro.Data.Database.MicrosoftDatabase.Query
{
    public class MenuProduct : IMenuProduct
    {
        private readonly DatabaseContext _ctx;

        public MenuProduct(DatabaseContext context)
        {
            _ctx = context;
        }
        public void Create(DAO.MenuProduct model)
        {
            _ctx.MenuProduct.Add(model);
            _ctx.SaveChanges();
        }
        public void Update(DAO.MenuProduct model) { _ctx.SaveChanges(); }
        public void Delete(int menuId, int productId) {
            _ctx.MenuProduct.Remove(Get(menuId, productId));
            _ctx.SaveChanges();
        }


        /// <summary>
        /// Returns the first link matching both ids, or null when the product is not in that menu.
        /// </summary>
        public DAO.MenuProduct Get(int menuId, int productId) { return _ctx.MenuProduct.Where(mp => mp.MenuId == menuId && mp.ProductId == productId).FirstOrDefault(); }
    }
}
