/*
 * Turns dynamic database rows into Menu objects, either one row or a whole list; MapList calls Map
 * once per row and keeps row order.
 */
namespace ElneTro.Data.Database.HFSQL.Mapper;

using System;
using System.Collections.Generic;
using ElneTro.Data.DAO;

public class MapperMenu: AMapper
{
    /// <summary>
    /// ExcludeFromComposition is true only when the column equals 1, so null or any other value
    /// gives false; the nullable quantities and filter go through MapInt.
    /// </summary>
    public static Menu Map(dynamic model)
    {

        // Id passes through Convert.ToInt32, so values outside the 32-bit range throw
        // OverflowException.
        return new Menu
        {
            Id = (int)Convert.ToInt32(model.id),
            Title = (string)model.title, 
            Position = (int)Convert.ToInt32(model.position), 
            MaxQuantity = (int?)MapInt(model.maxquantity), 
            MinQuantity = (int?)MapInt(model.minquantity), 
            ExtraQuantity = (int?)MapInt(model.extraquantity), 
            ExcludeFromComposition = (model.excludefromcomposition == 1), 
            ProductId = (int)Convert.ToInt32(model.productid), 
            JsonCondition = (string)model.jsoncondition, 
            Filter = (int?)MapInt(model.filter)
        };
    }
    /// <summary>
    /// An empty input list yields an empty result list.
    /// </summary>
    public static List<Menu> MapList(List<dynamic> value)
    {
        List<Menu> list = new List<Menu>();
        foreach (var item in value)
        {
            Menu product = Map(item);
            list.Add(product);
        }
        return list;
    }
}
