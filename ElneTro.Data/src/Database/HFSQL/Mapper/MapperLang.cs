using ElneTro.Data.DAO;
using System;
using System.Collections.Generic;

namespace ElneTro.Data.Database.HFSQL.Mapper
{
    public class MapperLang
    {
        /// <summary>
        /// Convert throws OverflowException for an id or entity id outside the Int32 range and an
        /// entity type outside -32768..32767, and turns a null id, entity type or entity id into 0.
        /// </summary>
        public static Lang Map(dynamic model)
        {
            return new()
            {
                Id = Convert.ToInt32(model.id),
                ISO = (string)model.iso,
                EntityType = Convert.ToInt16(model.entitytype),
                EntityId = Convert.ToInt32(model.entityid),
                Name = (string)model.name,
                Value = (string)model.value,
            };
        }

        public static List<Lang> MapList(List<dynamic> value)
        {
            List<Lang> listLang = new List<Lang>();
            // A null list throws; an empty one gives an empty result.
            foreach (dynamic model in value)
            {
                Lang lang = MapperLang.Map(model);
                listLang.Add(lang);
            }
            return listLang;

        }
    }
}
