using ElneTro.Data.DAO;
using ElneTro.Data.Query;
using System.Collections.Generic;
using System.Linq;

namespace ElneTro.Data.Database.SQLite.Query
{
    /// <summary>
    /// Category queries, including the parent/child tree and the links between categories and
    /// products.
    /// </summary>
    public class Category: ICategory
    {
        private readonly DatabaseContext _ctx;

        public Category(DatabaseContext context)
        {
            _ctx = context;
        }

        /// <summary>
        /// Get all active, order by Position and name
        /// </summary>
        /// <returns></returns>
        public List<ElneTro.Data.DAO.Category> Get()
        {
            // Same filter and order as GetAllActive: State 1 counts as active, ties on Position
            // fall back to Name.
            return _ctx.Category.Where(c => c.State == 1).OrderBy(c => c.Position).ThenBy(c => c.Name).ToList(); 
        }   

        /// <summary>
        /// Get all categories matching the id passed in
        /// </summary>
        /// <param name="idList"></param>
        /// <returns></returns>
        public List<ElneTro.Data.DAO.Category> Get(List<int> idList)
        {
            // One query per id, in the order given; ids with no row add a null entry, so the
            // result always has as many items as idList, duplicates included.
            List<ElneTro.Data.DAO.Category> categoryList = new List<ElneTro.Data.DAO.Category>();

            foreach (int id in idList)
            {
                categoryList.Add(_ctx.Category.Where(c => c.Id == id).FirstOrDefault());
            }
            return categoryList;
        }

        /// <summary>
        /// Get all categories
        /// </summary>
        /// <returns></returns>
        public List<ElneTro.Data.DAO.Category> GetAll()
        {
            return _ctx.Category.ToList();
        }

        /// <summary>
        /// Get Active categories
        /// </summary>
        /// <returns></returns>
        public List<ElneTro.Data.DAO.Category> GetAllActive()
        {
            return _ctx.Category.Where(c => c.State == 1).OrderBy(c => c.Position).ThenBy(c => c.Name).ToList();
        }

        /// <summary>
        /// Get one category
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ElneTro.Data.DAO.Category Get(int id)
        {
            return _ctx.Category.Where(c => c.Id == id).FirstOrDefault();
        }

        public ElneTro.Data.DAO.Category Get(string reference)
        {
            // Returns null when no category has this reference.
            return _ctx.Category.Where(c => c.Reference == reference).FirstOrDefault();
        }

        /// <summary>
        /// Search a category by its name
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        public List<ElneTro.Data.DAO.Category> Search(string search)
        {
            // Substring match on Name; with an empty search string every category matches.
            return _ctx.Category.Where(c => c.Name.Contains(search)).ToList();
        }

        /// <summary>
        /// Delete a category. Delete also the Category - Product
        /// </summary>
        /// <param name="id"></param>
        public void Delete(int id)
        {
            // Links are removed before the category itself, and both go in the same SaveChanges.
            _ctx.ProductCategory.RemoveRange(GetProductCategoryList(id));
            GetChild(id).ForEach(c => c.CategoryParentId = null);
            // Get returns null for an unknown id, and Remove then throws before anything is saved.
            _ctx.Category.Remove(Get(id));
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Delete a category - product
        /// </summary>
        /// <param name="entity"></param>
        public void DeleteProductCategory(ProductCategory entity)
        {
            _ctx.ProductCategory.Remove(entity);
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Get the list of Category Product associated to a category
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public List<ElneTro.Data.DAO.ProductCategory> GetProductCategoryList(int categoryId)
        {
            // Ordered by the link's Position, so callers get products in their display order
            // within the category.
            return _ctx.ProductCategory.Where(pc => pc.CategoryId == categoryId).OrderBy(c => c.Position).ToList();
        }

        /// <summary>
        /// Create a category
        /// </summary>
        /// <param name="model"></param>
        public void Create(ElneTro.Data.DAO.Category model)
        {
            _ctx.Category.Add(model);
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Update a category
        /// </summary>
        /// <param name="model"></param>
        public void Update(ElneTro.Data.DAO.Category model)
        {
            // Only persists changes already tracked by this context; the model itself is not
            // attached.
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Get the root category
        /// </summary>
        /// <returns></returns>
        public List<ElneTro.Data.DAO.Category> GetTree()
        {
            // Roots are categories with no parent; inactive ones are included, unlike Get().
            return _ctx.Category.Where(c => c.CategoryParentId == null).OrderBy(c => c.Position).ThenBy(c => c.Name).ToList();
        }

        /// <summary>
        /// Get the category descending
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<ElneTro.Data.DAO.Category> GetChild(int id)
        {
            // Only direct children of id, not the whole subtree; inactive children are included.
            return _ctx.Category.Where(c => c.CategoryParentId == id).OrderBy(c => c.Position).ThenBy(c => c.Name).ToList();
        }
    }
}
