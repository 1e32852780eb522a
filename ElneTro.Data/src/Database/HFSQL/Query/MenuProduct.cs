/*
 * Reads and writes rows of the BorneMenuProduct table, each keyed by a menu id and product id
 * pair. Every method builds SQL text from its arguments and runs it through the DatabaseContext
 * given to the constructor. Get maps the first matching row to the DAO type.
 */
using ElneTro.Data.Database.HFSQL.Mapper;
using ElneTro.Data.DAO;
using ElneTro.Data.Query;
using static ElneTro.Data.Database.HFSQL.DatabaseContext;

namespace ElneTro.Data.Database.HFSQL.Query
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
            // PriceExtra goes through SqlValue, from the statically imported DatabaseContext,
            // while the quantity and position values are written as quoted literals.
            var query = $"INSERT INTO BorneMenuProduct (ProductId, MenuId, PriceExtra, DefaultQuantity, MaxQuantity, ExtraQuantity, MinQuantity, Position) " +
                $"VALUES ({model.ProductId}, {model.MenuId}, {SqlValue(model.PriceExtra)}, '{model.DefaultQuantity}', '{model.MaxQuantity}', '{model.ExtraQuantity}', " +
                $"'{model.MinQuantity}', '{model.Position}')";

            _ctx.Execute(query);
        }

        public void Update(DAO.MenuProduct model)
        {
            // The WHERE clause matches on both key columns, so Update cannot change ProductId or
            // MenuId. Moving a product to another menu takes a Delete followed by a Create.
            var query = $"UPDATE BorneMenuProduct SET PriceExtra = {SqlValue(model.PriceExtra)}, DefaultQuantity = '{model.DefaultQuantity}', MaxQuantity = '{model.MaxQuantity}', " +
                $"ExtraQuantity = '{model.ExtraQuantity}', MinQuantity = '{model.MinQuantity}', Position = '{model.Position}' WHERE ProductId = {model.ProductId} AND MenuId = {model.MenuId}";

            _ctx.Execute(query);
        }

        public void Delete(int menuId, int productId)
        {
            var query = $"DELETE FROM BorneMenuProduct WHERE MenuId = {menuId} AND ProductId = {productId}";

            _ctx.Execute(query);
        }

        public DAO.MenuProduct Get(int menuId, int productId)
        {
            var query = $"SELECT * FROM BorneMenuProduct WHERE MenuId = {menuId} AND ProductId = {productId}";
            // Stays null when no row matches, so callers must check the result for null.
            DAO.MenuProduct ret = null;

            dynamic? _rows = _ctx.FirstOrDefault(query);

            if (_rows != null)
                ret = MapperMenuProduct.Map(_rows);

            return ret;
        }
    }
}
