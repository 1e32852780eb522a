using System;
using System.Collections.Generic;
namespace ElneTro.Data.Database.HFSQL.Mapper;

public class MapperCustomProduct
{
    /// <summary>
    /// Both ids are read as Int32; an id above 2147483647 throws OverflowException instead of
    /// being truncated.
    /// </summary>
    public static Data.DAO.CustomProduct Map(dynamic model)
    {
        return new Data.DAO.CustomProduct
        {
            Custom_Id = Convert.ToInt32(model.custom_id),
            Product_Id = Convert.ToInt32(model.product_id)
        };
    }

    public static List<Data.DAO.CustomProduct> MapList(List<dynamic> value)
    {
        var customProducts = new List<Data.DAO.CustomProduct>();

        // An empty input yields an empty list; any failing row stops mapping for all rows.
        foreach (var item in value)
        {
            Data.DAO.CustomProduct customProduct = Map(item);
            customProducts.Add(customProduct);
        }

        return customProducts;
    }
}
