#pragma warning disable CS8618
#pragma warning disable CS8632

using ElneTro.Data.DAO;

namespace ElneTro.Data.Database.HFSQL.Mapper
{
    public class MapperLock: AMapper
    {
        /// <summary>
        /// Fields are read by name at runtime through dynamic binding, so a missing column fails
        /// only when this runs; Convert.ToInt32 throws when a value exceeds Int32 range.
        /// </summary>
        public static Lock Map(dynamic model)
        {
            return new Lock
            {
                Id = Convert.ToInt32(model.id),
                CreatedAt = MapDateTime(model.createdat),
                Key = (string)model.key,
                Value = (string)model.value,
                LifeTime = Convert.ToDouble(model.lifetime, System.Globalization.CultureInfo.InvariantCulture),
            };
        }

        public static List<Lock> MapList(List<object> value)
        {
            List<Lock> ret = new List<Lock>();
            // Each element is bound dynamically, so rows may be any shape exposing the expected
            // members.
            foreach (dynamic x in value)
            {
                Lock row = Map(x);
                ret.Add(row);
            }
            return ret;
        }
    }
}
