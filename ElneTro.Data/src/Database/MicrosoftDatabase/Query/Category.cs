/*
 * Queries and edits categories kept as a tree through CategoryParentId, along with the
 * ProductCategory links that attach products to them. Lists are sorted by Position, then Name.
 * Delete relies on GetProductCategoryList, GetChild and Get sharing one context, so all removals
 * and the parent reset are written by a single SaveChanges.
 */
using System.Collections.Generic;
using System.Linq;
using ElneTro.Data.Query;
using ElneTro.Data.DAO;


namespace ElneTro.Data.Database.MicrosoftDatabase.Query
{
    public class Category : ICategory
    {
        private readonly DatabaseContext _ctx;
        public Category(DatabaseContext context)
        {
            _ctx = context;
        }

        //CRUD
        public List<DAO.Category> Get() { return _ctx.Category.Where(c => c.State == 1).OrderBy(c => c.Position).ThenBy(c => c.Name).ToList(); }

        /// <summary>
        /// Looks up each id separately and keeps the input order. For ids [5, 9, 5] the result has
        /// three entries with 5 repeated, and an id with no row adds null.
        /// </summary>
        public List<DAO.Category> Get(List<int> idList)
        {
            var res = new List<DAO.Category>();
            foreach(var id in idList)
            {
                res.Add(_ctx.Category.Where(c => c.Id == id).FirstOrDefault());
            }
            return res;
        }
        
        public List<DAO.Category> GetAll() { return _ctx.Category.ToList(); }

        public List<DAO.Category> GetAllActive() { return _ctx.Category.Where(c => c.State == 1).OrderBy(c => c.Position).ThenBy(c => c.Name).ToList(); }

        public DAO.Category Get(int id) { return _ctx.Category.Where(c => c.Id == id).FirstOrDefault(); }

        public DAO.Category Get(string reference) { return _ctx.Category.Where(c => c.Reference == reference).FirstOrDefault(); }

        public List<DAO.Category> Search(string search) { return _ctx.Category.Where(c => c.Name.Contains(search)).ToList(); }

        /// <summary>
        /// Clears the product links, then turns each child into a root by nulling its parent, so
        /// the children show up in GetTree instead of pointing at a removed row.
        /// </summary>
        public void Delete(int id) {
            _ctx.ProductCategory.RemoveRange(GetProductCategoryList(id));
            GetChild(id).ForEach(c => c.CategoryParentId = null);
            _ctx.Category.Remove(Get(id));
            _ctx.SaveChanges();
        }
        public void DeleteProductCategory(DAO.ProductCategory entity)
        {
            _ctx.ProductCategory.Remove(entity);
            _ctx.SaveChanges();
        }

        public List<DAO.ProductCategory> GetProductCategoryList(int categoryId) { return _ctx.ProductCategory.Where(pc => pc.CategoryId == categoryId).OrderBy(c => c.Position).ToList(); }

        public void Create(DAO.Category model)
        {
            _ctx.Category.Add(model);
            _ctx.SaveChanges();
        }

        public void Update(DAO.Category model)
        {

            _ctx.SaveChanges();
        }

        /// <summary>
        /// Roots are the categories whose CategoryParentId is null.
        /// </summary>
        public List<DAO.Category> GetTree()
        {
            return _ctx.Category.Where(c => c.CategoryParentId == null).OrderBy(c => c.Position).ThenBy(c => c.Name).ToList();
        }

        public List<DAO.Category> GetChild(int id)
        {
            return _ctx.Category.Where(c => c.CategoryParentId == id).OrderBy(c => c.Position).ThenBy(c => c.Name).ToList();
        }
    }
}
