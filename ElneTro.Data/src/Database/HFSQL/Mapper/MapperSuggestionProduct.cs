/*
 * Converts dynamic query rows into SuggestionProduct entities, either one row at a time or as a
 * whole list.
 */
using ElneTro.Data.DAO;
using System;
using System.Collections.Generic;

namespace ElneTro.Data.Database.HFSQL.Mapper
{
    public class MapperSuggestionProduct
    {
        /// <summary>
        /// Reads the lowercase productid and suggestionid members through runtime binding and
        /// converts each with Convert.ToInt32, so a string value such as "12" becomes 12.
        /// </summary>
        public static SuggestionProduct Map(dynamic model)
        {
            return new SuggestionProduct()
            {
                ProductId = Convert.ToInt32(model.productid),
                SuggestionId = Convert.ToInt32(model.suggestionid),
            };
        }
        /// <summary>
        /// Maps each row in turn, so the result keeps the input's count and order; an empty input
        /// gives an empty list.
        /// </summary>
        public static List<SuggestionProduct> MapList(List<dynamic> value)
        {
            List<SuggestionProduct> result = new List<SuggestionProduct>();
            foreach (var item in value)
            {
                SuggestionProduct after = MapperSuggestionProduct.Map(item);
                result.Add(after);
            }

            return result;
        }
    }
}
