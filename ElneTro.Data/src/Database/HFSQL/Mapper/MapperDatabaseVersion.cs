using ElneTro.Data.DAO;

using System;
using System.Collections.Generic;

namespace ElneTro.Data.Database.HFSQL.Mapper
{
    public class MapperDatabaseVersion: AMapper
    {
        /// <summary>
        /// Id is read with Convert.ToInt32, so a value outside the Int32 range throws
        /// OverflowException. IsNew is true only when isnew equals exactly 1; 0, 2 or any
        /// other value gives false.
        /// </summary>
        public static DatabaseVersion Map(dynamic model)
        {
            return new DatabaseVersion
            {
                Id = Convert.ToInt32(model.id),
                Version = model.version,
                UpdatedAt = MapDateTime(model.updatedat),
                IsNew = (model.isnew == 1) ? true : false
            };
        }

        public static List<DatabaseVersion> MapList(List<object> value)
        {
            List<DatabaseVersion> models = new List<DatabaseVersion>();

            // Members are resolved at runtime. A row lacking a field throws, and no partial list
            // is returned. Empty input gives an empty list.
            foreach (dynamic model in value)
            {
                DatabaseVersion product = MapperDatabaseVersion.Map(model);
                models.Add(product);
            }

            return models;
        }
    }
}
