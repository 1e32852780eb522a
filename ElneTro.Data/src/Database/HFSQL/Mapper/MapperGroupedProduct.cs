/*
 * Converts dynamic rows into GroupedProduct objects, each linking a product id to a grouped
 * product id. MapList sends each row through Map and keeps the input order.
 */
using ElneTro.Data.DAO;

using System;
using System.Collections.Generic;

namespace ElneTro.Data.Database.HFSQL.Mapper
{
    public class MapperGroupedProduct
    {
        /// <summary>
        /// Both ids go through Convert.ToInt32, so either one outside the Int32 range throws
        /// OverflowException.
        /// </summary>
        public static GroupedProduct Map(dynamic model)
        {
            return new GroupedProduct
            {
                ProductId = Convert.ToInt32(model.productid),
                GroupedProductId = Convert.ToInt32(model.groupedproductid)
            };
        }

        public static List<GroupedProduct> MapList(List<object> value)
        {
            List<GroupedProduct> models = new List<GroupedProduct>();

            // An empty input gives an empty list. If any row fails to convert, the exception ends
            // the loop and no partial list is returned.
            foreach (dynamic model in value)
            {
                GroupedProduct product = MapperGroupedProduct.Map(model);
                models.Add(product);
            }

            return models;
        }
    }
}
