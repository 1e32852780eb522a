/*
 * Turns dynamic database rows into LinkedProduct objects, one row or a whole list, converting the
 * linkedid and productid columns to integers and passing required through AMapper.MapInt.
 */
using System;
using System.Collections.Generic;
using ElneTro.Data.DAO;

namespace ElneTro.Data.Database.HFSQL.Mapper
{
    public class MapperLinkedProduct
    {
        public static LinkedProduct Map(dynamic model)
        {
            LinkedProduct p = new LinkedProduct();

            // Convert.ToInt32 throws OverflowException outside the Int32 range and FormatException
            // on non-numeric text; a null column becomes 0.
            p.LinkedId = Convert.ToInt32(model.linkedid);
            p.ProductId = Convert.ToInt32(model.productid);
            p.Required = AMapper.MapInt(model.required);

            return p;
        }

        public static List<LinkedProduct> MapList(List<dynamic> value)
        {
            List<LinkedProduct> p = new List<LinkedProduct>();

            // An empty input gives an empty list; an exception from Map for any row aborts the
            // whole list.
            foreach (var item in value)
            {
                var y = MapperLinkedProduct.Map(item);

                p.Add(y);
            }

            return p;
        }
    }
}
