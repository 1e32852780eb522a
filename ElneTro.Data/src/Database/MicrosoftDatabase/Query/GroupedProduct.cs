/*
 * Reads every GroupedProduct row through a shared DatabaseContext into a list, with no filter or
 * ordering applied.
 */
using System.Collections.Generic;
using System.Linq;
using ElneTro.Data.Query;
using ElneTro.Data.DAO;


namespace ElneTro.Data.Database.MicrosoftDatabase.Query
{
    public class GroupedProduct : IGroupedProduct
    {
        private readonly DatabaseContext _ctx;
        public GroupedProduct(DatabaseContext context)
        {
            _ctx = context;
        }

        public List<DAO.GroupedProduct> GetAll() { return _ctx.GroupedProduct.ToList(); }
    }
}
