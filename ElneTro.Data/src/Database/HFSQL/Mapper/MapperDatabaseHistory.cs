/*
 * Builds DatabaseHistory objects from dynamic rows that carry id and updatedat; MapList maps each
 * list element in turn and returns a new list of the same order.
 */
using ElneTro.Data.DAO;
using System;
using System.Collections.Generic;

namespace ElneTro.Data.Database.HFSQL.Mapper
{
    public class MapperDatabaseHistory : AMapper
    {
        /// <summary>
        /// Id must fit in Int32. The updatedat value goes through MapDateTime unchanged.
        /// </summary>
        public static DatabaseHistory Map(dynamic model)
        {
            return new DatabaseHistory()
            {
                Id = Convert.ToInt32(model.id),
                UpdatedAt = MapDateTime(model.updatedat)
            };
        }

        public static List<DatabaseHistory> MapList(List<Object> value) 
        {
            List<DatabaseHistory> returnValue = new List<DatabaseHistory>();

            // An empty input gives an empty list; any row that fails to convert throws, so no
            // partial list is returned.
            foreach (dynamic x in value)
            {
                DatabaseHistory dh = Map(x);
                returnValue.Add(dh);
            }

            return returnValue;
        }
    }
}
