/*
 * Converts dynamic query rows into ReplacementProduct entities, either one row at a time or as a
 * whole list.
 */
using ElneTro.Data.DAO;
using System;
using System.Collections.Generic;

namespace ElneTro.Data.Database.HFSQL.Mapper
{
    public class MapperReplacementProduct
    {
        /// <summary>
        /// Reads the lowercase productid and replacementid members through runtime binding and
        /// converts each with Convert.ToInt32, so a string value such as "12" becomes 12.
        /// </summary>
        public static ReplacementProduct Map(dynamic model)
        {
            return new ReplacementProduct()
            {
                ProductId = Convert.ToInt32(model.productid),
                ReplacementId = Convert.ToInt32(model.replacementid),
            };
        }
        /// <summary>
        /// Maps each row in turn, so the result keeps the input's count and order; an empty input
        /// gives an empty list.
        /// </summary>
        public static List<ReplacementProduct> MapList(List<dynamic> value)
        {
            List<ReplacementProduct> result = new List<ReplacementProduct>();
            foreach (var item in value)
            {
                ReplacementProduct after = MapperReplacementProduct.Map(item);
                result.Add(after);
            }

            return result;
        }
    }
}
