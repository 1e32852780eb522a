/*
 * Loads and saves catalogue products in BorneProduct and its link tables (categories, menus,
 * replacements, suggestions, allergens, custom options) by building SQL text and running it
 * through the shared DatabaseContext. Reads go through _ctx.ToList or _ctx.FirstOrDefault, and the
 * matching Mapper class turns the rows into DAO objects; list methods return an empty list when no
 * rows come back. Get(int) fills a product's category, allergen and custom lists, and the
 * replacement and suggestion lists call it again for each linked product. Text values are escaped
 * with EscapeLiteral, while ids and numbers are written straight into the statement.
 */
using ElneTro.Common;
using ElneTro.Data.DAO;
using ElneTro.Data.Database.HFSQL.Mapper;
using ElneTro.Data.Query;
using static ElneTro.Data.Database.HFSQL.DatabaseContext;

namespace ElneTro.Data.Database.HFSQL.Query
{
    public class Product : IProduct
    {
        private readonly DatabaseContext _ctx;

        public Product(DatabaseContext context)
        {
            _ctx = context;
        }

        /// <summary>
        /// Doubles backslashes and single quotes before a value is placed between quotes, e.g. it's
        /// becomes it''s; null stays null and produces an empty literal ''.
        /// </summary>
        private static string? EscapeLiteral(string? value)
        {
            return value?.Replace("\\", "\\\\").Replace("'", "''");
        }

        public ElneTro.Data.DAO.Product? Get(int id)
        {
            var sqlquery = $"SELECT * FROM BorneProduct WHERE Id = {id}";

            ElneTro.Data.DAO.Product model = null;

            // Returns null when no product has this id; otherwise the product row is mapped and
            // its link lists are filled by further queries.
            var result = _ctx.FirstOrDefault(sqlquery);
            if (result != null)
            {
                model = MapperProduct.Map(result);
                model.ProductCategoryList = GetProductCategoryList(id);
                // Each category link costs one more query to fill its Category, so a product in
                // three categories needs three extra round trips.
                foreach (var pc in model.ProductCategoryList)
                    pc.Category = MapperCategory.Map(_ctx.FirstOrDefault($"SELECT * FROM BorneCategory WHERE Id = {pc.CategoryId}"));
                // The allergen and custom lists load their own objects through DataManagerFactory,
                // one call per link row.
                model.ProductAllergenList = GetProductAllergenList(id);
                model.CustomProductList = GetCustomProductList(id);
            }

            return model;
        }

        public ElneTro.Data.DAO.Product? Get(string reference)
        {
            var sqlquery = "SELECT * FROM BorneProduct WHERE Reference = '" + EscapeLiteral(reference) + "'";

            ElneTro.Data.DAO.Product model = null;

            var result = _ctx.FirstOrDefault(sqlquery);
            if (result != null)
            {
                // Unlike Get(int), only the product row is mapped here; no category, allergen or
                // custom lists are queried.
                model = MapperProduct.Map(result);
            }

            return model;
        }

        public List<ElneTro.Data.DAO.Product>? GetAll()
        {
            var sqlquery = "SELECT * FROM BorneProduct";

            List<ElneTro.Data.DAO.Product> resultList = new();

            var result = _ctx.ToList(sqlquery);
            if (result != null)
            {
                resultList = MapperProduct.MapList(result);
            }

            return resultList;
        }

        /// <summary>Récupère la liste des Produits du service Actif seulement</summary>
        /// <returns></returns>
        public List<ElneTro.Data.DAO.Product> GetAllActive()
        {
            // Only rows with State = 1 are returned, and no ORDER BY is given.
            var sqlquery = "SELECT * FROM BorneProduct WHERE State = 1";

            List<ElneTro.Data.DAO.Product> resultList = new();

            var result = _ctx.ToList(sqlquery);
            if (result != null)
            {
                resultList = MapperProduct.MapList(result);
            }

            return resultList;
        }

        public List<ElneTro.Data.DAO.Product>? GetWithMenu()
        {
            // Keeps products flagged IsMenu = 1, sorted by Name; GetWithoutMenu takes the rows
            // with IsMenu <> 1.
            var sqlquery = "SELECT * FROM BorneProduct WHERE IsMenu = 1 ORDER BY Name";

            List<ElneTro.Data.DAO.Product> resultList = new();

            var result = _ctx.ToList(sqlquery);
            if (result != null)
            {
                resultList = MapperProduct.MapList(result);
            }

            return resultList;
        }

        public List<ElneTro.Data.DAO.Product>? GetWithoutMenu()
        {
            var sqlquery = "SELECT * FROM BorneProduct WHERE IsMenu <> 1 ORDER BY Name";

            List<ElneTro.Data.DAO.Product> resultList = new();

            var result = _ctx.ToList(sqlquery);
            if (result != null)
            {
                resultList = MapperProduct.MapList(result);
            }

            return resultList;
        }

        public List<ElneTro.Data.DAO.Product>? GetByCategory(int categoryId)
        {
            // The inner join gives one row per matching link, carrying the columns of both tables,
            // sorted by Position and then Name; products not linked to categoryId are left out.
            var sqlquery = $"SELECT * FROM BorneProduct JOIN BorneProductCategory ON BorneProduct.Id = BorneProductCategory.ProductId WHERE BorneProductCategory.CategoryId = {categoryId} ORDER BY BorneProduct.Position, BorneProduct.Name";

            List<ElneTro.Data.DAO.Product> resultList = new();

            var result = _ctx.ToList(sqlquery);
            if (result != null)
            {
                resultList = MapperProduct.MapList(result);
            }

            return resultList;
        }

        public List<ElneTro.Data.DAO.Product>? GetByCategoryWithoutMenu(int categoryId)
        {
            // Uses the same join as GetByCategory, but drops menu products and sorts by Name only,
            // without Position.
            var sqlquery = $"SELECT * FROM BorneProduct " +
                $"JOIN BorneProductCategory ON BorneProduct.Id = BorneProductCategory.ProductId " +
                $"WHERE BorneProduct.IsMenu <> 1 AND BorneProductCategory.CategoryId = {categoryId} ORDER BY BorneProduct.Name";

            List<ElneTro.Data.DAO.Product> resultList = new();

            var result = _ctx.ToList(sqlquery);
            if (result != null)
            {
                resultList = MapperProduct.MapList(result);
            }

            return resultList;
        }

        public void UpdateStock(ElneTro.Data.DAO.Product model)
        {
            // Writes only the Stock column, as a quoted value, for the row with model.Id.
            var sqlquery = $"UPDATE BorneProduct SET Stock = '{model.Stock}' WHERE Id = {model.Id}";
            _ctx.Execute(sqlquery);
        }

        public List<ElneTro.Data.DAO.Product>? GetAllByCategory(int categoryId, int orderId, string productSearch)
        {
            // Builds the query from optional parts: a category filter when categoryId > 0, a
            // name-or-reference search when productSearch is not empty, and a sort chosen by
            // orderId. Each fragment ends with a space so the parts can be joined directly.
            var where = string.Empty;
            var order = string.Empty;

            var sqlquery = "SELECT * FROM BorneProduct ";
            if (categoryId > 0)
                where += $"WHERE BorneProduct.Id IN (SELECT ProductId FROM BorneProductCategory WHERE CategoryId = {categoryId}) ";

            if (!string.IsNullOrEmpty(productSearch))
                where += (string.IsNullOrEmpty(where) ? "WHERE " : "AND ") + $"(BorneProduct.Name LIKE '%{EscapeLiteral(productSearch)}%' OR BorneProduct.Reference LIKE '%{EscapeLiteral(productSearch)}%') ";

            // 1 sorts by name, 2 by price ascending and 3 by price descending; any other orderId
            // adds no ORDER BY.
            switch (orderId)
            {
                case 1: order = "ORDER BY BorneProduct.Name"; break;
                case 2: order = "ORDER BY BorneProduct.Price"; break;
                case 3: order = "ORDER BY BorneProduct.Price DESC"; break;
            }

            sqlquery += where + order;

            List<ElneTro.Data.DAO.Product> resultList = new();

            var result = _ctx.ToList(sqlquery);
            if (result != null)
            {
                resultList = MapperProduct.MapList(result);
            }

            return resultList;
        }


        public List<ElneTro.Data.DAO.Product>? GetAllergen()
        {
            // Inner join: a product appears once for each allergen link it has, and products with
            // no link are left out.
            var sqlquery = "SELECT * FROM BorneProduct JOIN BorneProductAllergen ON BorneProduct.Id = BorneProductAllergen.Product_Id";

            List<ElneTro.Data.DAO.Product> resultList = new();

            var result = _ctx.ToList(sqlquery);
            if (result != null)
            {
                resultList = MapperProduct.MapList(result);
            }

            return resultList;
        }

        public void Delete(int id)
        {
            // Sends all statements as one batch. The category links and menu lines naming the
            // product go first, then the lines of menus built on the product before those menus,
            // then rows where it is a replacement or suggestion, and the product row last.
            var sqlquery = $"DELETE FROM BorneProductCategory WHERE ProductId = {id}; " +
                            $"DELETE FROM BorneMenuProduct WHERE ProductId = {id}; " +
                            $"DELETE FROM BorneMenuProduct WHERE MenuId IN (SELECT Id FROM BorneMenu WHERE ProductId = {id}); " +
                            $"DELETE FROM BorneMenu WHERE ProductId = {id}; " +
                            $"DELETE FROM BorneReplacementProduct WHERE ReplacementId = {id}; " +
                            $"DELETE FROM BorneSuggestionProduct WHERE SuggestionId = {id}; " +
                            $"DELETE FROM BorneProduct WHERE Id = {id}";
            _ctx.Execute(sqlquery);
        }

        public List<ProductCategory>? GetProductCategoryList(int productId)
        {
            var sqlquery = $"SELECT * FROM BorneProductCategory WHERE ProductId = {productId}";

            List<ElneTro.Data.DAO.ProductCategory> resultList = new();

            var result = _ctx.ToList(sqlquery);
            if (result != null)
            {
                resultList = MapperProductCategory.MapList(result);
            }

            return resultList;
        }

        public List<DAO.MenuProduct>? GetMenuProductList(int productId)
        {
            var sqlquery = $"SELECT * FROM BorneMenuProduct WHERE ProductId = {productId}";

            List<ElneTro.Data.DAO.MenuProduct> resultList = new();

            var result = _ctx.ToList(sqlquery);
            if (result != null)
            {
                resultList = MapperMenuProduct.MapList(result);
            }

            return resultList;
        }

        #region CRUD

        public void Create(ElneTro.Data.DAO.Product model)
        {
            // Dates are written as quoted yyyyMMddHHmmss text, so 14:07:09 gives a value ending in
            // 140709. Position, PreparationTime, Stock, StockAlert and MinExtraQuantity are quoted
            // as well, and the other non-text fields go through SqlValue.
            var sqlquery = $@"INSERT INTO BorneProduct (Name, Description, Price, State, CategoryDefault, IsMenu, Position, CreatedAt, UpdatedAt, Reference, " +
                    $"CategoryReference, TaxRate, TakeAwayTaxRate, PreparationTime, HasReplacement, HasSuggestion, Stock, StockAlert, Composition, IsFrozen, " +
                    $"FetchLater, TakeAwayPrice, Resume, MinExtraQuantity, IsFlagship, HourStart, HourEnd, IsRestricted) " +
                    $"VALUES ('{EscapeLiteral(model.Name)}', '{EscapeLiteral(model.Description)}', {SqlValue(model.Price)}, {model.State}, {model.CategoryDefault}, {model.IsMenu}, " +
                    $"'{model.Position}', " +
                    $"'{model.CreatedAt:yyyyMMddHHmmss}', '{model.UpdatedAt:yyyyMMddHHmmss}', '{EscapeLiteral(model.Reference)}', '{EscapeLiteral(model.CategoryReference)}', " +
                    $"{SqlValue(model.TaxRate)}, {SqlValue(model.TakeAwayTaxRate)}, '{model.PreparationTime}', " +
                    $"{SqlValue(model.HasReplacement)}, {SqlValue(model.HasSuggestion)}, '{model.Stock}', '{model.StockAlert}', {SqlValue(model.Composition)}, {SqlValue(model.IsFrozen)}, " +
                    $"{SqlValue(model.FetchLater)}, {SqlValue(model.TakeAwayPrice)}, '{EscapeLiteral(model.Resume)}', '{model.MinExtraQuantity}', {SqlValue(model.IsFlagship)}, " +
                    $"'{model.HourStart:yyyyMMddHHmmss}', '{model.HourEnd:yyyyMMddHHmmss}', {SqlValue(model.IsRestricted)})";

            // The id returned by _ctx.Insert is stored in model.Id, so links such as
            // CreateProductCategory or AddAllergen can use it right after.
            model.Id = _ctx.Insert(sqlquery);
        }

        public void CreateProductCategory(int productId, int categoryId)
        {
            var sqlquery = $"INSERT INTO BorneProductCategory (ProductId, CategoryId) VALUES ({productId}, {categoryId})";

            _ctx.Execute(sqlquery);
        }

        public void CreateProductCategory(List<ProductCategory> modelList)
        {
            // An empty list returns early, because otherwise the statement would end with a bare
            // VALUES clause.
            if (modelList.Count == 0)
                return;
            var sqlquery = "INSERT INTO BorneProductCategory (ProductId, CategoryId) VALUES ";
            foreach (var model in modelList)
            {
                // Each link adds a tuple followed by a comma, and TrimEnd drops the last comma, so
                // two links give VALUES (7, 2),(7, 5).
                sqlquery += $"({model.ProductId}, {model.CategoryId}),";
            }

            _ctx.Execute(sqlquery.TrimEnd(','));
        }

        public void AddAllergen(ElneTro.Data.DAO.Product model, int allergenId)
        {
            // Takes model.Id as it is, so call it after Create has filled the id.
            var sqlquery = $"INSERT INTO BorneProductAllergen (Product_Id, Allergen_Id) VALUES ({model.Id}, {allergenId})";

            _ctx.Execute(sqlquery);
        }

        public void Update(ElneTro.Data.DAO.Product model)
        {
            // Rewrites every column from model, CreatedAt included, on the row matched by Id;
            // HourStart and HourEnd become empty quoted text when they are null.
            var sqlquery = $"UPDATE BorneProduct SET Name = '{EscapeLiteral(model.Name)}', Description = '{EscapeLiteral(model.Description)}', Price = {SqlValue(model.Price)}, " +
                            $"State = {model.State}, CategoryDefault = {model.CategoryDefault}, IsMenu = {model.IsMenu}, Position = '{model.Position}', " +
                            $"CreatedAt = '{model.CreatedAt:yyyyMMddHHmmss}', UpdatedAt = '{model.UpdatedAt:yyyyMMddHHmmss}', " +
                            $"Reference = '{EscapeLiteral(model.Reference)}', CategoryReference = '{EscapeLiteral(model.CategoryReference)}', TaxRate = {SqlValue(model.TaxRate)}, TakeAwayTaxRate = {SqlValue(model.TakeAwayTaxRate)}, " +
                            $"PreparationTime = '{model.PreparationTime}', HasReplacement = {SqlValue(model.HasReplacement)}, HasSuggestion = {SqlValue(model.HasSuggestion)}, Stock = '{model.Stock}', " +
                            $"StockAlert = '{model.StockAlert}', Composition = {SqlValue(model.Composition)}, IsFrozen = {SqlValue(model.IsFrozen)}, FetchLater = {SqlValue(model.FetchLater)}, " +
                            $"TakeAwayPrice = {SqlValue(model.TakeAwayPrice)}, Resume = '{EscapeLiteral(model.Resume)}', MinExtraQuantity = '{model.MinExtraQuantity}', IsFlagship = {SqlValue(model.IsFlagship)}, " +
                            $"HourStart = '{model.HourStart?.ToString("yyyyMMddHHmmss")}', HourEnd = '{model.HourEnd?.ToString("yyyyMMddHHmmss")}', IsRestricted = {SqlValue(model.IsRestricted)} " +
                            $"WHERE Id = {model.Id}";

            _ctx.Execute(sqlquery);
        }

        public List<ReplacementProduct>? GetReplacementList(int productId)
        {
            var sqlquery = $"SELECT * FROM BorneReplacementProduct WHERE ProductId = {productId}";

            List<ElneTro.Data.DAO.ReplacementProduct> resultList = new();

            var result = _ctx.ToList(sqlquery);
            if (result != null)
            {
                resultList = MapperReplacementProduct.MapList(result);
            }
            // Each replacement is loaded through Get(int), which runs its own category, allergen
            // and custom queries; an id with no product row leaves Replacement null.
            foreach (var item in resultList)
            {
                item.Replacement = Get(item.ReplacementId);
            }

            return resultList;
        }

        public void CreateReplacementProduct(ReplacementProduct entity)
        {
            var sqlquery = $"INSERT INTO BorneReplacementProduct (ProductId, ReplacementId) VALUES ({entity.ProductId}, {entity.ReplacementId})";

            _ctx.Execute(sqlquery);
        }

        public bool ReplacementProductExists(int productId, int replacementId)
        {
            var sqlquery = $"SELECT * FROM BorneReplacementProduct WHERE ProductId = {productId} AND ReplacementId = {replacementId}";

            var result = _ctx.FirstOrDefault(sqlquery);

            // True when at least one link row exists for this pair.
            return result != null;
        }

        public void DeleteReplacement(int productId, int replacementId)
        {
            var sqlquery = $"DELETE FROM BorneReplacementProduct WHERE ProductId = {productId} AND ReplacementId = {replacementId}";

            _ctx.Execute(sqlquery);
        }

        public List<SuggestionProduct>? GetSuggestionList(int productId)
        {
            var sqlquery = $"SELECT * FROM BorneSuggestionProduct WHERE ProductId = {productId}";

            List<ElneTro.Data.DAO.SuggestionProduct> resultList = new();

            var result = _ctx.ToList(sqlquery);
            if (result != null)
            {
                resultList = MapperSuggestionProduct.MapList(result);
            }
            // Uses the same per-row load as GetReplacementList, so Suggestion is null when the
            // suggested product row no longer exists.
            foreach (var item in resultList)
            {
                item.Suggestion = Get(item.SuggestionId);
            }

            return resultList;
        }

        public void CreateSuggestionProduct(SuggestionProduct entity)
        {
            var sqlquery = $"INSERT INTO BorneSuggestionProduct (ProductId, SuggestionId) VALUES ({entity.ProductId}, {entity.SuggestionId})";

            _ctx.Execute(sqlquery);
        }

        public bool SuggestionProductExists(int productId, int suggestionId)
        {
            var sqlquery = $"SELECT * FROM BorneSuggestionProduct WHERE ProductId = {productId} AND SuggestionId = {suggestionId}";

            var result = _ctx.FirstOrDefault(sqlquery);

            return result != null;
        }

        public void DeleteSuggestion(int productId, int suggestionId)
        {
            var sqlquery = $"DELETE FROM BorneSuggestionProduct WHERE ProductId = {productId} AND SuggestionId = {suggestionId}";

            _ctx.Execute(sqlquery);
        }

        public List<LinkedProduct> GetLinkedList(int productId)
        {
            var sqlquery = $"SELECT * FROM BorneLinkedProduct WHERE ProductId = {productId}";

            List<ElneTro.Data.DAO.LinkedProduct> resultList = new();

            var result = _ctx.ToList(sqlquery);
            if (result != null)
            {
                // Only the link rows are mapped here; the linked products are not loaded.
                resultList = MapperLinkedProduct.MapList(result);
            }

            return resultList;
        }

        public List<ReplacementProduct> GetAllReplacement()
        {
            var sqlquery = $"SELECT * FROM BorneReplacementProduct";

            List<ElneTro.Data.DAO.ReplacementProduct> resultList = new();

            var result = _ctx.ToList(sqlquery);
            if (result != null)
            {
                // Returns every replacement link in the table, unsorted and without loading the
                // replacement products.
                resultList = MapperReplacementProduct.MapList(result);
            }

            return resultList;
        }

        public List<ProductAllergen>? GetProductAllergenList(int productId)
        {
            var sqlquery = $"SELECT * FROM BorneProductAllergen WHERE Product_Id = {productId}";

            List<ElneTro.Data.DAO.ProductAllergen> resultList = new();

            var result = _ctx.ToList(sqlquery);
            if (result != null)
            {
                resultList = MapperProductAllergen.MapList(result);
                // Each link gets its Allergen through the allergen manager of
                // DataManagerFactory.Instance, one call per row, and only when rows came back.
                resultList.ForEach(pa => pa.Allergen = DataManagerFactory.Instance.Allergen.Get(pa.Allergen_Id));
            }

            return resultList;
        }

        public List<ElneTro.Data.DAO.CustomProduct>? GetCustomProductList(int productId)
        {
            var sqlquery = $"SELECT * FROM BorneCustomProduct WHERE Product_Id = {productId}";

            List<ElneTro.Data.DAO.CustomProduct> resultList = new();

            var result = _ctx.ToList(sqlquery);
            if (result != null)
            {
                resultList = MapperCustomProduct.MapList(result);
                // Uses the same per-row load as the allergen list, but through the custom manager.
                resultList.ForEach(cp => cp.Custom = DataManagerFactory.Instance.Custom.Get(cp.Custom_Id));
            }

            return resultList;
        }

        public void CreateCustomProduct(ElneTro.Data.DAO.CustomProduct entity)
        {
            // Adds one link row from Product_Id to Custom_Id, with both ids written straight into
            // the statement.
            var sqlquery = $"INSERT INTO BorneCustomProduct (Product_Id, Custom_Id) VALUES ({entity.Product_Id}, {entity.Custom_Id})";

            _ctx.Execute(sqlquery);
        }
        #endregion
    }
}
