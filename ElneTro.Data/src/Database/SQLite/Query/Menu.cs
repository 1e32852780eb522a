using ElneTro.Data.DAO;
using ElneTro.Data.Query;
using System.Collections.Generic;
using System.Linq;

namespace ElneTro.Data.Database.SQLite.Query
{
    /// <summary>
    /// Menus attached to a product, together with their product links.
    /// </summary>
    public class Menu : IMenu
    {
        private readonly DatabaseContext _ctx;

        /// <summary>
        /// Menu constructor
        /// </summary>
        /// <param name="context"></param>
        public Menu(DatabaseContext context)
        {
            _ctx = context;
        }

        /// <summary>
        /// Get Menu list from product id
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public List<ElneTro.Data.DAO.Menu> GetByProduct(int productId)
        {
            // Position first, then Title, to break ties.
            return _ctx.Menu.Where(m => m.ProductId == productId).OrderBy(m => m.Position).ThenBy(m => m.Title).ToList();
        }

        /// <summary>
        /// Get one Menu item
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ElneTro.Data.DAO.Menu Get(int id)
        {
            return _ctx.Menu.Where(m => m.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// Create a Menu item
        /// </summary>
        /// <param name="model"></param>
        public void Create(ElneTro.Data.DAO.Menu model)
        {
            _ctx.Menu.Add(model);
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Update a Menu item
        /// </summary>
        /// <param name="model"></param>
        public void Update(ElneTro.Data.DAO.Menu model)
        {
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Delete a menu item and all links on product
        /// </summary>
        /// <param name="id"></param>
        public void Delete(int id)
        {
            // Product links go before the menu and are saved together, so no link is left pointing
            // at a deleted menu.
            _ctx.MenuProduct.RemoveRange(GetMenuProductList(id));
            // Throws if the id is unknown, before anything is saved.
            _ctx.Menu.Remove(Get(id));
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Delete the list of MenuProduct from the menu id passed in.
        /// </summary>
        /// <param name="id"></param>
        public void DeleteProductList(int id)
        {
            // Clears the menu's products but keeps the menu; an empty link list still calls
            // SaveChanges.
            _ctx.MenuProduct.RemoveRange(GetMenuProductList(id));
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Get the list of Menu Product from the Id of Menu
        /// </summary>
        /// <param name="menuId"></param>
        /// <returns></returns>
        public List<ElneTro.Data.DAO.MenuProduct> GetMenuProductList(int menuId)
        {
            return _ctx.MenuProduct.Where(mp => mp.MenuId == menuId).ToList();
        }
    }
}
