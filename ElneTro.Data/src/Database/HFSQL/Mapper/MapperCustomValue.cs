/*
 * Builds CustomValue objects from dynamic rows: Map reads id, name, description, priceextra and
 * customid from one row, and MapList applies it to each element of a list, keeping the input
 * order.
 */
using ElneTro.Data.DAO;
using System;
using System.Collections.Generic;

namespace ElneTro.Data.Database.HFSQL.Mapper
{
    /// <summary>
    /// Unlike MapperDatabaseHistory, this class does not derive from AMapper, so it calls
    /// MapDecimal through the AMapper name.
    /// </summary>
    public class MapperCustomValue
    {
        /// <summary>
        /// Convert.ToInt32 throws on ids outside the Int32 range. An empty priceextra reads as
        /// null.
        /// </summary>
        public static CustomValue Map(dynamic model)
        {
            return new CustomValue()
            {
                Id = Convert.ToInt32(model.id),
                Name = model.name,
                Description = model.description,
                PriceExtra = AMapper.MapDecimal(model.priceextra),
                CustomId = Convert.ToInt32(model.customid)
            };
        }

        public static List<CustomValue> MapList(List<Object> value) 
        {
            List<CustomValue> returnValue = new List<CustomValue>();

            foreach (dynamic x in value)
            {
                CustomValue cv = Map(x);
                returnValue.Add(cv);
            }

            return returnValue;
        }
    }
}
