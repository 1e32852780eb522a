using System;
using System.Collections.Generic;
namespace ElneTro.Data.Database.HFSQL.Mapper;

public class MapperCustom
{
    /// <summary>
    /// Type and State are narrowed to Int16, so a value outside -32768..32767 throws
    /// OverflowException rather than wrapping.
    /// </summary>
    public static Data.DAO.Custom Map(dynamic model)
    {
        return new Data.DAO.Custom
        {
            Id = Convert.ToInt32(model.id),
            Name = model.name,
            Type = Convert.ToInt16(model.type),
            State = Convert.ToInt16(model.state),
            Required = Convert.ToBoolean(model.required)
        };
    }

    public static List<Data.DAO.Custom> MapList(List<dynamic> value)
    {
        var customs = new List<Data.DAO.Custom>();

        // Output keeps row order; one row that fails to convert aborts the whole list.
        foreach (var item in value)
        {
            Data.DAO.Custom custom = Map(item);
            customs.Add(custom);
        }

        return customs;
    }
}
