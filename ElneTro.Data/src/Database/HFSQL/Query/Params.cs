/*
 * Reads and updates key/value settings rows in the BorneParams table through the shared
 * DatabaseContext, mapping rows to DAO.Params with MapperParams. Keys and text values go through
 * EscapeLiteral before they are spliced into the SQL, and each key or model runs as its own
 * statement.
 */
using ElneTro.Data.Database.HFSQL.Mapper;
using ElneTro.Data.DAO;
using ElneTro.Data.Query;

namespace ElneTro.Data.Database.HFSQL.Query
{
    public class Params : IParams
    {
        private readonly DatabaseContext _ctx;

        public Params(DatabaseContext context)
        {
            _ctx = context;
        }

        public void Create(DAO.Params models)
        {
            // Always throws NotSupportedException, so settings rows can only be read or updated
            // here.
            throw new NotSupportedException();
        }

        public List<DAO.Params> Get()
        {
            var query = "SELECT * FROM BorneParams";

            var ret = new List<DAO.Params>();
            List<dynamic> _rows = _ctx.ToList(query);

            if (_rows != null)
            {
                ret = MapperParams.MapList(_rows);
            }

            return ret;
        }

        public DAO.Params Get(string key)
        {
            var query = "SELECT * FROM BorneParams WHERE [Key] = '" + EscapeKey(key) + "'";
            var ret = new DAO.Params();

            dynamic? _rows = _ctx.FirstOrDefault(query);

            // When no row has the key, the caller gets a new empty DAO.Params rather than null.
            if (_rows != null)
                ret = MapperParams.Map(_rows);

            return ret;
        }

        public List<DAO.Params> Get(string[] keys)
        {
            var query = "";
            var ret = new List<DAO.Params>();

            // Runs one query per key and skips keys with no row, so keys A, X, B with X missing
            // give [A, B].
            foreach (var key in keys)
            {
                query = "SELECT * FROM BorneParams WHERE [Key] = '" + EscapeKey(key) + "'";

                var _rows = _ctx.FirstOrDefault(query);
                if (_rows != null)
                    ret.Add(MapperParams.Map(_rows));
            }

            return ret;
        }

        public void Update(List<DAO.Params> models)
        {
            var query = "";

            foreach (var model in models)
            {
                // Rows are matched only by Key, so a model whose key has no row changes nothing.
                query = $"UPDATE BorneParams SET [Value] = '{EscapeLiteral(model.Value)}', Description = '{EscapeLiteral(model.Description)}' WHERE [Key] = '{EscapeKey(model.Key)}'";

                _ctx.Execute(query);
            }
        }

        public void Update(DAO.Params model)
        {
            var query = $"UPDATE BorneParams SET [Value] = '{EscapeLiteral(model.Value)}', Description = '{EscapeLiteral(model.Description)}' WHERE [Key] = '{EscapeKey(model.Key)}'";
            _ctx.Execute(query);
        }

        private static string? EscapeKey(string? key)
        {
            return EscapeLiteral(key);
        }

        private static string? EscapeLiteral(string? value)
        {
            // Doubles backslashes and single quotes, so it's becomes it''s; a null value stays
            // null and ends up as an empty literal ''.
            return value?.Replace("\\", "\\\\").Replace("'", "''");
        }
    }
}
