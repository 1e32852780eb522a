/*
 * Reads and clears the kiosk tables through one shared DatabaseContext. Each method builds an SQL
 * string and hands the dynamic rows it gets back to a per-type mapper. Every read starts from an
 * empty result and replaces it only when the context returns non-null, so callers get an empty
 * list, an empty array or a default object rather than null. GetCurrentDate returns a server-side
 * timestamp that can be passed as the cutoff to the UpdatedAt-filtered reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElneTro.Common;
using ElneTro.Data.DAO;
using ElneTro.Data.Database;
using ElneTro.Data.Database.HFSQL.Mapper;
using ElneTro.Data.Query;
using System.Data.Common;


namespace ElneTro.Data.Database.HFSQL.Query
{
    public class Repository: IRepository
    {
        /// <summary>
        /// Supplied by the caller and shared by every query here; this class neither creates nor
        /// disposes it.
        /// </summary>
        private readonly DatabaseContext _ctx;

        public Repository(DatabaseContext context)
        {
            _ctx = context;
        }

        public DatabaseHistory GetDatabaseHistory()
        {
            string query = $@"SELECT * FROM BorneDatabaseHistory";
            DatabaseHistory databaseHistory = new DatabaseHistory();
            var dynamic = _ctx.FirstOrDefault(query);
            if (dynamic != null)
            {
                databaseHistory = MapperDatabaseHistory.Map(dynamic);
            }
            return databaseHistory;
        }

        public List<DAO.Category> GetCategoryList(DateTime current)
        {
            // The cutoff is written as a bare 14-digit yyyyMMddHHmmss number, and the comparison
            // is strictly greater, so rows stamped exactly at the cutoff are not returned.
            string query = $@"SELECT * FROM BorneCategory WHERE UpdatedAt > {current.ToString("yyyyMMddHHmmss")}";
            List<DAO.Category> categories = new List<DAO.Category>();
            var dynamic = _ctx.ToList(query);
            if (dynamic != null)
            {
                categories = MapperCategory.MapList(dynamic);
            }
            return categories;
        }

        public List<DAO.Product> GetProductList(DateTime current)
        {
            string query = $@"SELECT * FROM BorneProduct WHERE UpdatedAt > {current.ToString("yyyyMMddHHmmss")}";
            List<DAO.Product> products = new List<DAO.Product>();
            var dynamic = _ctx.ToList(query);
            if (dynamic != null)
            {
                products = MapperProduct.MapList(dynamic);
            }
            return products;
        }

        public int[] GetSuggestionId(int productId)
        {
            string query = $@"SELECT * FROM BorneSuggestionProduct WHERE ProductId = {productId}";
            List<SuggestionProduct> suggestionProducts = new List<SuggestionProduct>();
            var dynamic = _ctx.ToList(query);
            if (dynamic != null)
            {
                suggestionProducts = MapperSuggestionProduct.MapList(dynamic);
            }

            // Repeats the SQL ProductId filter on the mapped rows; when there are no suggestion
            // rows the result is an empty array.
            return suggestionProducts.Where(sp => sp.ProductId == productId).Select(sp => sp.SuggestionId).ToArray();
          }

        public DateTime GetCurrentDate()
        {
            string query = "SELECT GETDATE()";
            // The single unnamed column of SELECT GETDATE() is read through the expr1 member, and
            // its Value is then converted to a string.
            var value = ((dynamic)_ctx.FirstOrDefault(query)).expr1;

            string date = Convert.ToString(value.Value);
            if (string.IsNullOrEmpty(date))
            {
                // An empty value falls back to the local machine clock instead of the server time.
                return DateTime.Now;
            }
            return AMapper.MapDateTime(date).Value;
        }

        public void DeleteDatabase() 
        {
            // Runs as one batch; BorneProduct is cleared last, after the cart, category, custom,
            // menu, linked, replacement and suggestion tables.
            string query = @"DELETE FROM BorneCart; DELETE FROM BorneProductCategory; DELETE FROM BorneCategory; DELETE FROM BorneCustomProduct; DELETE FROM BorneCustomValue; DELETE FROM BorneCustom; DELETE FROM BorneLinkedProduct; DELETE FROM BorneMenuProduct; DELETE FROM BorneMenu; DELETE FROM BorneReplacementProduct; DELETE FROM BorneSuggestionProduct; DELETE FROM BorneProduct";

            _ctx.Execute(query);
        }

        public List<ReplacementProduct> GetReplacementProductList()
        {
            // Sorting by ProductId, then ReplacementId, keeps each product's replacements together
            // in a stable order.
            string query = @"SELECT * FROM BorneReplacementProduct ORDER BY ProductId, ReplacementId";
            List<ReplacementProduct> products = new List<ReplacementProduct>();
            var dynamic = _ctx.ToList(query);
            if (dynamic != null)
            {
                products = MapperReplacementProduct.MapList(dynamic);
            }
            return products;
        }
    }
}
