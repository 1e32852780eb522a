/*
 * Turns dynamic HFSQL rows into MenuProduct objects, singly or as a list, reading each column by
 * its lower-case name.
 */
using ElneTro.Data.DAO;
using System;
using System.Collections.Generic;

namespace ElneTro.Data.Database.HFSQL.Mapper
{
    public class MapperMenuProduct : AMapper
    {
        public static MenuProduct Map(dynamic model)
        {
            MenuProduct p = new MenuProduct();
            // Convert.ToInt32 throws OverflowException for identifiers outside the Int32 range and
            // rounds fractional values, e.g. 2.5 becomes 2; a null value yields 0.
            p.MenuId = Convert.ToInt32(model.menuid);
            p.ProductId = Convert.ToInt32(model.productid);
            // The remaining columns go through the MapDecimal and MapInt helpers inherited from
            // AMapper instead of Convert.
            p.PriceExtra = MapDecimal(model.priceextra);
            p.DefaultQuantity = MapInt(model.defaultquantity);
            p.Position = MapInt(model.position);
            p.MaxQuantity = MapInt(model.maxquantity);
            p.MinQuantity = MapInt(model.minquantity);
            p.ExtraQuantity = MapInt(model.extraquantity);

            return p;
        }

        public static List<MenuProduct> MapList(List<dynamic> value)
        {
            List<MenuProduct> p = new List<MenuProduct>();
            // Rows are mapped in input order, so the result keeps the query's order; an empty
            // input gives an empty list.
            foreach (dynamic d in value) {
                MenuProduct product = Map(d);
                p.Add(product);
            }
            return p;
        }
    }
}
