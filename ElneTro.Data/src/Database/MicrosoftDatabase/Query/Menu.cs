/*
 * Manages menus tied to a product and the MenuProduct rows that link a menu to its products. Menus
 * for a product are sorted by Position, then Title. Delete and DeleteProductList both reuse
 * GetMenuProductList on the same context.
 */
using System.Collections.Generic;
using System.Linq;
using ElneTro.Data.Query;
using ElneTro.Data.DAO;


namespace ElneTro.Data.Database.MicrosoftDatabase.Query
{
    public class Menu : IMenu
    {
        private readonly DatabaseContext _ctx;

        public Menu(DatabaseContext context)
        {
            _ctx = context;
        }

        public List<DAO.Menu> GetByProduct(int productId) { return _ctx.Menu.Where(m => m.ProductId == productId).OrderBy(m => m.Position).ThenBy(m => m.Title).ToList(); }
        public DAO.Menu Get(int id) { return _ctx.Menu.Where(m => m.Id == id).FirstOrDefault(); }
        public void Create(DAO.Menu model)
        {
            _ctx.Menu.Add(model);
            _ctx.SaveChanges();
        }
        public void Update(DAO.Menu model) { _ctx.SaveChanges(); }
        /// <summary>
        /// Link rows are queued for removal before the menu itself, and one SaveChanges writes
        /// both.
        /// </summary>
        public void Delete(int id) {
            _ctx.MenuProduct.RemoveRange(GetMenuProductList(id));
            _ctx.Menu.Remove(Get(id));
            _ctx.SaveChanges();
        }
        /// <summary>
        /// Empties a menu of its products but keeps the menu row.
        /// </summary>
        public void DeleteProductList(int id) {
            _ctx.MenuProduct.RemoveRange(GetMenuProductList(id));
            _ctx.SaveChanges();
        }
        public List<DAO.MenuProduct> GetMenuProductList(int menuId) { return _ctx.MenuProduct.Where(mp => mp.MenuId == menuId).ToList(); }
    }
}
