/*
 * Manages option values in BorneCustomValue and attaches each value's parent BorneCustom row,
 * looked up by CustomId through CustomValueJoin. The parent is built from its own row alone; its
 * value and product lists are not queried here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElneTro.Data.DAO;
using ElneTro.Data.Query;
using ElneTro.Data.Database.HFSQL.Mapper;
using static ElneTro.Data.Database.HFSQL.DatabaseContext;

namespace ElneTro.Data.Database.HFSQL.Query
{
    public class CustomValue : ICustomValue
    {
        private readonly DatabaseContext _ctx;

        public CustomValue(DatabaseContext context)
        {

            _ctx = context;
        }

        public List<DAO.CustomValue> GetByCustomId(int customId)
        {

            string sql = $"SELECT * FROM BorneCustomValue WHERE CustomId = {customId}";

            List<DAO.CustomValue> data = new List<DAO.CustomValue>();
            List<object> results = _ctx.ToList(sql);

            if (results != null)
            {

                data = MapperCustomValue.MapList(results);

                // Each value triggers its own parent lookup, so n values cost n+1 queries, and
                // values that share a parent get separate Custom objects.
                foreach (DAO.CustomValue customValue in data)
                {
                    customValue.Custom = CustomValueJoin(customValue);
                }
            }
            return data;
        }

        /* GET BY ID */
        public DAO.CustomValue Get(int id)
        {

            string sql = $"SELECT * FROM BorneCustomValue WHERE Id = {id}";
            var result = _ctx.FirstOrDefault(sql);
            // A missing id returns this newly constructed CustomValue, not null, so callers cannot
            // detect a missing row by testing the result for null.
            DAO.CustomValue customValue = new DAO.CustomValue();

            if (result != null)
            {
                customValue = MapperCustomValue.Map(result);
                customValue.Custom = CustomValueJoin(customValue);
            }

            return customValue;
        }

        /* CREATE */
        public void Create(DAO.CustomValue model)
        {

            // PriceExtra goes through SqlValue and CustomId is written unquoted, while single
            // quotes in Name and Description are doubled. Insert's return value becomes the
            // model's Id.
            string sql = $"INSERT INTO BorneCustomValue (Name, Description, PriceExtra, CustomId) " + $"VALUES ('{model.Name?.Replace("'", "''")}', '{model.Description?.Replace("'", "''")}', {SqlValue(model.PriceExtra)}, {model.CustomId})";

            model.Id = _ctx.Insert(sql);
        }

        /* UPDATE */
        public void Update(DAO.CustomValue model)
        {

            string sql = $"UPDATE BorneCustomValue SET Name = '{model.Name?.Replace("'", "''")}', Description = '{model.Description?.Replace("'", "''")}', PriceExtra = {SqlValue(model.PriceExtra)}, CustomId = {model.CustomId} WHERE Id = {model.Id}";

            _ctx.Execute(sql);
        }

        /* DELETE */
        public void Delete(int id)
        {

            // Removes only this one row; the parent BorneCustom row is left as it is.
            string sql = $"DELETE FROM BorneCustomValue WHERE Id = {id}";
            _ctx.Execute(sql);
        }

        private DAO.Custom CustomValueJoin(DAO.CustomValue customValue)
        {

            string sql = $"SELECT * FROM BorneCustom WHERE Id = {customValue.CustomId}";
            var result = _ctx.FirstOrDefault(sql);

            // Returns null when CustomId matches no BorneCustom row.
            if (result != null)
            {
                return MapperCustom.Map(result);
            }

            return null;
        }
    }
}
