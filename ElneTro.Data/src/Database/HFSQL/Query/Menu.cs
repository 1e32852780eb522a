/*
 * Reads and writes menus in BorneMenu and their product links in BorneMenuProduct. GetByProduct
 * loads a product's menus and calls GetMenuProductList for each one. That method fetches every
 * linked product through DataManagerFactory.Instance.Product, so one call runs one query for the
 * menus, plus one per menu and one per linked product. Get returns a bare menu without its links.
 * Create and Update write only BorneMenu columns, and links are removed by Delete or
 * DeleteProductList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElneTro.Data.DAO;
using ElneTro.Data.Database.HFSQL.Mapper;
using ElneTro.Data.Query;
using static ElneTro.Data.Database.HFSQL.DatabaseContext;

namespace ElneTro.Data.Database.HFSQL.Query
{
    public class Menu : IMenu
    {
        private readonly DatabaseContext _ctx;

        public Menu(DatabaseContext context)
        {
            _ctx = context;
        }

        private static string Escape(string value)
        {
            return value?.Replace("\\", "\\\\").Replace("'", "''");
        }

        public List<DAO.Menu> GetByProduct(int productId)
        {
            // Ordered by Position, with Title breaking ties. If ToList yields null, the empty list
            // is returned and no links are loaded.
            string str = $"SELECT * FROM BorneMenu WHERE ProductId = {productId} ORDER BY Position, Title";
            List<DAO.Menu> result = new();
            var l = _ctx.ToList(str);
            if (l != null)
            {
                result = MapperMenu.MapList(l);
                result.ForEach(m => m.MenuProduct = GetMenuProductList(m.Id));
            }
            return result;
        }

        public DAO.Menu Get(int id)
        {
            string str = $"SELECT * FROM BorneMenu WHERE Id = {id}";
            DAO.Menu result = null;
            var l = _ctx.FirstOrDefault(str);
            if (l != null)
            {
                result = MapperMenu.Map(l);
            }
            return result;
        }

        public void Create(DAO.Menu model)
        {
            // MaxQuantity, MinQuantity and ExtraQuantity are written inside quotes, while Position
            // and ProductId are not. The generated Id is stored back on the model, and Update
            // matches on it.
            string str = $"INSERT INTO BorneMenu (Title, Position, MaxQuantity, MinQuantity, ExtraQuantity, ExcludeFromComposition, ProductId, JsonCondition, Filter) " + $"VALUES ('{Escape(model.Title)}', {model.Position}, '{model.MaxQuantity}', '{model.MinQuantity}', '{model.ExtraQuantity}', {SqlValue(model.ExcludeFromComposition)}, {model.ProductId}, " + $"'{Escape(model.JsonCondition)}', {SqlValue(model.Filter)})";
            model.Id = _ctx.Insert(str);
        }

        public void Update(DAO.Menu model)
        {
            string str = $"UPDATE BorneMenu SET Title = '{Escape(model.Title)}', Position = {model.Position}, MaxQuantity = '{model.MaxQuantity}', MinQuantity = '{model.MinQuantity}', " + $"ExtraQuantity = '{model.ExtraQuantity}', ExcludeFromComposition = {SqlValue(model.ExcludeFromComposition)}, ProductId = {model.ProductId}, " + $"JsonCondition = '{Escape(model.JsonCondition)}', Filter = {SqlValue(model.Filter)} " + $"WHERE Id = {model.Id}";
            _ctx.Execute(str);
        }

        public void Delete(int id)
        {
            // Both statements go in one Execute call. The link rows are deleted first, so no
            // BorneMenuProduct row is left referring to the removed menu.
            string sql = $"DELETE FROM BorneMenuProduct WHERE MenuId = {id}; " + $"DELETE FROM BorneMenu WHERE Id = {id}";
            _ctx.Execute(sql);
        }

        public void DeleteProductList(int id)
        {
            // Removes only the links; the menu row itself stays.
            string sql = $"DELETE FROM BorneMenuProduct WHERE MenuId = {id}";
            _ctx.Execute(sql);
        }

        public List<DAO.MenuProduct> GetMenuProductList(int menuId)
        {
            string str = $"SELECT * FROM BorneMenuProduct WHERE MenuId = {menuId}";
            List<DAO.MenuProduct> result = new();
            var l = _ctx.ToList(str);
            if (l != null)
            {
                result = MapperMenuProduct.MapList(l);
            }
            // Each link gets its Product through a separate query by ProductId, and an empty list
            // skips this step.
            foreach (DAO.MenuProduct item in result)
            {
                item.Product = DataManagerFactory.Instance.Product.Get(item.ProductId);
            }
            return result;
        }
    }
}
