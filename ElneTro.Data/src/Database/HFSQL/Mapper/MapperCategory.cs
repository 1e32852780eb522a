using System;
using System.Collections.Generic;

namespace ElneTro.Data.Database.HFSQL.Mapper
{
    public class MapperCategory : AMapper
    {
        /// <summary>
        /// Fields bind at run time, so a missing column throws only when read. State must fit in a
        /// short, or Convert throws.
        /// </summary>
        public static DAO.Category Map(dynamic model) =>
            new DAO.Category
            {
                Id = Convert.ToInt32(model.id),
                Name = (string)model.name,
                State = Convert.ToInt16(model.state),
                Reference = (string)model.reference,
                Position = MapInt(model.position),
                CreatedAt = MapDateTime(model.createdat),
                UpdatedAt = MapDateTime(model.updatedat),
                CategoryParentId = MapInt(model.categoryparentid),
                HourStart = MapDateTime(model.hourstart),
                HourEnd = MapDateTime(model.hourend),
            };

        /// <summary>
        /// The output keeps the input order, and an empty input gives an empty list.
        /// </summary>
        public static List<DAO.Category> MapList(List<dynamic> value)
        {
            List<DAO.Category> Categories = new();
            foreach (dynamic item in value)
            {
                DAO.Category Category = Map(item);
                Categories.Add(Category);
            }
            return Categories;
        }
    }
}
