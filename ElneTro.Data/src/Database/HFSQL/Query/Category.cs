/*
 * Reads and writes categories in an HFSQL database through plain SQL text sent to the shared
 * DatabaseContext, and maps the returned rows to DAO objects with the mapper classes. Every read
 * that returns categories passes each mapped category through CategoryJoin, which loads its
 * product links and each link's product with further queries, so one call costs one query per
 * category plus one per link. Create, Update, Delete and DeleteProductCategory build their
 * statements by putting model values straight into the SQL, passing text through EscapeLiteral and
 * dates through a fixed yyyyMMddHHmmss format.
 */
using ElneTro.Data.DAO;
using ElneTro.Data.Database.HFSQL.Mapper;
using ElneTro.Data.Query;
using static ElneTro.Data.Database.HFSQL.DatabaseContext;

namespace ElneTro.Data.Database.HFSQL.Query
{
    public class Category : ICategory
    {
        /// <summary>
        /// The one context every query and command in this class runs through; it is set once in
        /// the constructor and never replaced.
        /// </summary>
        private readonly DatabaseContext _ctx;
        public Category(DatabaseContext context)
        {
            _ctx = context;
        }

        public List<DAO.Category> Get()
        {
            // Only rows whose State equals 1, sorted by Position and then by Name; GetAllActive
            // sends the same query.
            string request = "SELECT * FROM BorneCategory WHERE State = 1 ORDER BY Position, Name";
            // Starts as an empty list, so a null result from ToList gives the caller an empty list
            // rather than null.
            List<DAO.Category> item = new();
            var result = _ctx.ToList(request);
            if (result != null)
            {
                item = MapperCategory.MapList(result);
                foreach (var line in item)
                {
                    line.ProductCategory = CategoryJoin(line);
                }
            }
            return item;
        }

        public List<DAO.Category> Get(List<int> idList)
        {
            // Runs one query per id, so the result follows the order of idList, a repeated id adds
            // the same category twice, and an id with no row is skipped without an error.
            string request = "";
            List<DAO.Category> item = new();
            foreach (var id in idList)
            {
                request = $"SELECT * FROM BorneCategory WHERE Id = {id}";
                var result = _ctx.FirstOrDefault(request);
                if (result != null)
                {
                    var category = MapperCategory.Map(result);
                    category.ProductCategory = CategoryJoin(category);
                    item.Add(category);
                }
            }
            return item;
        }

        public List<DAO.Category> GetAll()
        {
            // No State filter and no ORDER BY, so rows come back in whatever order the database
            // gives.
            string request = "SELECT * FROM BorneCategory";
            List<DAO.Category> item = new();
            var result = _ctx.ToList(request);
            if (result != null)
            {
                item = MapperCategory.MapList(result);
                foreach (var line in item)
                {
                    line.ProductCategory = CategoryJoin(line);
                }
            }
            return item;
        }

        public List<DAO.Category> GetAllActive()
        {
            string request = "SELECT * FROM BorneCategory WHERE State = 1 ORDER BY Position, Name";
            List<DAO.Category> item = new();
            var result = _ctx.ToList(request);
            if (result != null)
            {
                item = MapperCategory.MapList(result);
                foreach (var line in item)
                {
                    line.ProductCategory = CategoryJoin(line);
                }
            }
            return item;
        }

        /// <summary>
        /// Returns null when the id is not found.
        /// </summary>
        public DAO.Category Get(int id)
        {
            string request = $"SELECT * FROM BorneCategory WHERE Id = {id}";
            // Stays null when no row matches, and then no join is attempted.
            DAO.Category item = null;
            var result = _ctx.FirstOrDefault(request);
            if (result != null)
            {
                item = MapperCategory.Map(result);
                item.ProductCategory = CategoryJoin(item);
            }
            return item;
        }

        /// <summary>
        /// Like Get(int), returns null when no row has this reference.
        /// </summary>
        public DAO.Category Get(string reference)
        {
            string request = "SELECT * FROM BorneCategory WHERE Reference = '" + EscapeLiteral(reference) + "'";
            DAO.Category item = null;
            var result = _ctx.FirstOrDefault(request);
            if (result != null)
            {
                item = MapperCategory.Map(result);
                item.ProductCategory = CategoryJoin(item);
            }
            return item;
        }

        public List<DAO.Category> Search(string search)
        {
            // The term is matched anywhere in Name; only quotes and backslashes are escaped, so a
            // % or _ typed by the user still acts as a LIKE wildcard.
            string request = "SELECT * FROM BorneCategory WHERE Name LIKE '%" + EscapeLiteral(search) + "%'";
            List<DAO.Category> item = new();
            var result = _ctx.ToList(request);
            if (result != null)
            {
                item = MapperCategory.MapList(result);
                foreach (var line in item)
                {
                    line.ProductCategory = CategoryJoin(line);
                }
            }
            return item;
        }

        public void Delete(int id)
        {
            // Moves the subcategories to the top level, then removes the product links before the
            // category row, so no BorneCategory or BorneProductCategory row is left pointing at the
            // deleted category.
            string request = $"UPDATE BorneCategory SET CategoryParentId = NULL WHERE CategoryParentId = {id}; " +
                             $"DELETE FROM BorneProductCategory WHERE CategoryId = {id}; " +
                             $"DELETE FROM BorneCategory WHERE Id = {id}";
            _ctx.Execute(request);
        }

        public void DeleteProductCategory(ProductCategory entity)
        {
            // Removes only the link between this product and this category; neither the product
            // nor the category row is touched.
            string request = $"DELETE FROM BorneProductCategory WHERE ProductId = {entity.ProductId} AND CategoryId = {entity.CategoryId}";
            _ctx.Execute(request);
        }

        public List<ProductCategory> GetProductCategoryList(int categoryId)
        {
            string request = $"SELECT * FROM BorneProductCategory WHERE CategoryId = {categoryId}";
            List<ProductCategory> item = new();

            var result = _ctx.ToList(request);
            if (result != null)
            {
                // Unlike CategoryJoin, each link here gets its own freshly loaded Category and
                // Product.
                item = MapperProductCategory.MapList(result);
                foreach (var line in item)
                {
                    var joinResult = ProductCategoryJoin(line);
                    // ProductCategoryJoin returns the same instance it was given, so these two
                    // assignments write back values it has already set.
                    line.Category = joinResult.Category;
                    line.Product = joinResult.Product;
                }
            }
            return item;
        }

        public void Create(DAO.Category model)
        {
            // Dates are written as yyyyMMddHHmmss text, so 2 March 2024 at 14:05:09 becomes
            // 20240302140509. A null HourStart or HourEnd becomes an empty quoted string, which
            // reads back as no date, and a null CategoryParentId is written NULL.
            string request = $"INSERT INTO BorneCategory (Name, State, Reference, Position, CreatedAt, UpdatedAt, CategoryParentId, HourStart, HourEnd) " +
                             $"VALUES ('{EscapeLiteral(model.Name)}', {model.State}, '{EscapeLiteral(model.Reference)}', '{model.Position}', '{model.CreatedAt:yyyyMMddHHmmss}', '{model.UpdatedAt:yyyyMMddHHmmss}', " +
                             $"{SqlValue(model.CategoryParentId)}, '{model.HourStart?.ToString("yyyyMMddHHmmss")}', '{model.HourEnd?.ToString("yyyyMMddHHmmss")}')";
            // The key returned by Insert is stored on the model, so the caller's object carries
            // the new Id once this returns.
            model.Id = _ctx.Insert(request);
        }

        public void Update(DAO.Category model)
        {
            // CreatedAt is left out of the SET list, so the first creation time is kept; a null
            // HourStart or HourEnd writes an empty string and clears the stored value.
            string request = $"UPDATE BorneCategory SET Name = '{EscapeLiteral(model.Name)}', State = {model.State}, Reference = '{EscapeLiteral(model.Reference)}', Position = '{model.Position}', " +
                             $"UpdatedAt = '{model.UpdatedAt:yyyyMMddHHmmss}', CategoryParentId = {SqlValue(model.CategoryParentId)}, HourStart = '{model.HourStart?.ToString("yyyyMMddHHmmss")}', HourEnd = '{model.HourEnd?.ToString("yyyyMMddHHmmss")}' WHERE Id = {model.Id}";
            _ctx.Execute(request);
        }
        public List<DAO.Category> GetTree()
        {
            // Returns only top-level categories with their product links; their children are not
            // loaded here and come from GetChild, one level per call.
            string request = "SELECT * FROM BorneCategory WHERE CategoryParentId IS NULL ORDER BY Position, Name";
            List<DAO.Category> item = new();
            var result = _ctx.ToList(request);
            if (result != null)
            {
                item = MapperCategory.MapList(result);
                foreach (var line in item)
                {
                    line.ProductCategory = CategoryJoin(line);
                }
            }
            return item;
        }
       /// <summary>
       /// The parent id is compared as a quoted value.
       /// </summary>
       public List<DAO.Category> GetChild(int id)
       {
            // Only direct children of this id are returned, not grandchildren.
            string request = $"SELECT * FROM BorneCategory WHERE CategoryParentId = '{id}' ORDER BY Position, Name";
            List<DAO.Category> item = new();
            var result = _ctx.ToList(request);
            if (result != null)
            {
                item = MapperCategory.MapList(result);
                foreach (var line in item)
                {
                    line.ProductCategory = CategoryJoin(line);
                }
            }
            return item;
       }

        /// <summary>
        /// Loads the product links of one category and fills in each link's Category and Product;
        /// callers put the result in the category's ProductCategory.
        /// </summary>
        private List<ProductCategory> CategoryJoin(DAO.Category category)
        {
            string request = $"SELECT * FROM BorneProductCategory WHERE CategoryId = {category.Id}";
            // Whether item can be null depends on what MapperProductCategory.MapList returns for
            // the ToList result, which may itself be null.
            var item = MapperProductCategory.MapList(_ctx.ToList(request));
            if (item != null)
            {
                foreach (var line in item)
                {
                    // Every link points back to the same category instance that was passed in, so
                    // the category and its links refer to each other.
                    line.Category = category;
                    // One product query per link; a category with ten links costs ten extra
                    // queries.
                    request = $"SELECT * FROM BorneProduct WHERE Id = {line.ProductId}";
                    var result = _ctx.FirstOrDefault(request);
                    var product = MapperProduct.Map(result);
                    // If the mapper gives null, for example when no product row has this id, the
                    // link's Product is left as the mapper set it.
                    if (product != null)
                    {
                        line.Product = product;
                    }
                }
                return item;
            }
            // Here the category's ProductCategory becomes null, not an empty list.
            return null;
        }

        /// <summary>
        /// Doubles backslashes and single quotes, so an input of O'Brien becomes O''Brien, as the
        /// other query classes write it. Null input stays null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value?.Replace("\\", "\\\\").Replace("'", "''");
        }

        private ProductCategory ProductCategoryJoin(ProductCategory productCategory)
        {
            // Two lookups by key, one for the product and one for the category; either one left
            // unfound leaves that property as it was.
            string request = $"SELECT * FROM BorneProduct WHERE Id = {productCategory.ProductId}";
            var result = _ctx.FirstOrDefault(request);
            var product = MapperProduct.Map(result);
            if (product != null)
            {
                productCategory.Product = product;
            }

            // The category is mapped here without CategoryJoin, so its own ProductCategory list is
            // not filled.
            request = $"SELECT * FROM BorneCategory WHERE Id = {productCategory.CategoryId}";
            result = _ctx.FirstOrDefault(request);
            var category = MapperCategory.Map(result);
            if (category != null)
            {
                productCategory.Category = category;
            }
            return productCategory;
        }
    }
}
