/*
 * Reads every BorneGroupedProduct row in no set order and maps each one, without further queries
 * for related rows.
 */
using System.Collections.Generic;
using System.Linq;
using ElneTro.Data.DAO;
using ElneTro.Data.Query;
using ElneTro.Data.Database.HFSQL.Mapper;

namespace ElneTro.Data.Database.HFSQL.Query
{
    public class GroupedProduct : IGroupedProduct
    {
        private readonly DatabaseContext _ctx;

        public GroupedProduct(DatabaseContext context)
        {

            _ctx = context;
        }

        /* GET ALL */
        public List<DAO.GroupedProduct> GetAll()
        {

            string sql = "SELECT * FROM BorneGroupedProduct";

            List<DAO.GroupedProduct> data = new List<DAO.GroupedProduct>();
            List<object> results = _ctx.ToList(sql);

            // When ToList gives null, the empty list created above is returned.
            if (results != null)
            {
                data = MapperGroupedProduct.MapList(results);
            }

            return data;
        }
    }
}
