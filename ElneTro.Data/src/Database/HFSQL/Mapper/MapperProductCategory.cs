using ElneTro.Data.DAO;
using ElneTro.Data.Database;
using System;
using System.Collections.Generic;

namespace ElneTro.Data.Database.HFSQL.Mapper
{
    /// <summary>
    /// Field names here are lowercase with no underscore, unlike the allergen rows. They must match
    /// the row exactly.
    /// </summary>
    public class MapperProductCategory : AMapper
    {
        /// <summary>
        /// Mapping Entre la table ProductCategory SQL Serveur et le model ProductCategory 
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ElneTro.Data.DAO.ProductCategory Map(dynamic model)
        {
            return new ElneTro.Data.DAO.ProductCategory
            {
                ProductId = Convert.ToInt32(model.productid),
                CategoryId = Convert.ToInt32(model.categoryid),
                Position = MapInt((model.position)),

            };
        }

        /// <summary>
        /// Mapping multiple entre la table ProductCategory SQL Serveur et le model ProductCategory
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static List<ElneTro.Data.DAO.ProductCategory> MapList(List<dynamic> value)
        {
            var result = new List<ElneTro.Data.DAO.ProductCategory>();

            // Output follows the row order. An empty input gives an empty list, and one failing
            // row stops the whole batch.
            foreach (var item in value)
            {
                var ProductCategory = MapperProductCategory.Map(item);
                result.Add(ProductCategory);
            }

            return result;
        }
    }
}
