/*
 * Exposes the GroupedProduct table through the injected DatabaseContext. GetAll loads every row
 * into a list, with no filter or ordering.
 */
using ElneTro.Data.DAO;
using ElneTro.Data.Query;
using System.Collections.Generic;
using System.Linq;

namespace ElneTro.Data.Database.SQLite.Query
{
    public class GroupedProduct : IGroupedProduct
    {
        private readonly DatabaseContext _ctx;

        public GroupedProduct(DatabaseContext context)
        {
            _ctx = context;
        }

        public List<ElneTro.Data.DAO.GroupedProduct> GetAll()
        {
            return _ctx.GroupedProduct.ToList();
        }
    }
}
