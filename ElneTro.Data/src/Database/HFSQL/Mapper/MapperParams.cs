/*
 * Turns dynamic records into Params objects, one at a time or a whole list, by copying their key,
 * value and description members as strings.
 */
using System.Collections.Generic;
using ElneTro.Data.DAO;

namespace ElneTro.Data.Database.HFSQL.Mapper
{
    public class MapperParams
    {
        public static Params Map(dynamic model)
        {
            Params p = new Params();

            // These casts are bound at runtime, so the model needs members with these exact
            // lowercase names whose values convert to string.
            p.Key = (string)(model.key);
            p.Value = (string)model.value;
            p.Description = (string)model.description;

            return p;
        }

        public static List<Params> MapList(List<dynamic> value)
        {
            List<Params> p = new List<Params>();

            // The output keeps the input order.
            foreach(var v in value) {
                Params param = MapperParams.Map(v);
                p.Add(param);
            }

            return p;
        }
    }
}
