/*
 * Reads and writes customisation rows in BorneCustom. Each read also loads the row's values from
 * BorneCustomValue and its product links from BorneCustomProduct through CustomJoin, which fills
 * and returns the same object it is given. Text is quoted with single quotes doubled, while
 * numbers go in unquoted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElneTro.Data.DAO;
using ElneTro.Data.Query;
using ElneTro.Data.Database.HFSQL.Mapper;

namespace ElneTro.Data.Database.HFSQL.Query
{
    public class Custom : ICustom
    {
        private readonly DatabaseContext _ctx;

        public Custom(DatabaseContext context)
        {

            _ctx = context;
        }

        /* GET ALL */
        public List<DAO.Custom> Get()
        {

            string sql = "SELECT * FROM BorneCustom";

            List<DAO.Custom> data = new List<DAO.Custom>();
            // Loading n customs costs 1 + 2n queries, because CustomJoin runs two queries per row.
            List<object> results = _ctx.ToList(sql);

            if (results != null)
            {

                data = MapperCustom.MapList(results);

                foreach (DAO.Custom custom in data)
                {
                    var joinedCustom = CustomJoin(custom);

                    custom.CustomValueList = joinedCustom.CustomValueList;
                    custom.CustomProductList = joinedCustom.CustomProductList;
                }
            }
            return data;
        }

        /* GET BY ID */
        public DAO.Custom Get(int id)
        {

            string sql = $"SELECT * FROM BorneCustom WHERE Id = {id}";
            DAO.Custom custom = null;
            var result = _ctx.FirstOrDefault(sql);

            // A missing id returns null without running any join query.
            if (result != null)
            {
                custom = MapperCustom.Map(result);
                custom = CustomJoin(custom);
            }

            return custom;
        }
        /* CREATE */
        public void Create(DAO.Custom model)
        {

            // Type, State and Required go in unquoted, and a Name of O'Brien is written
            // 'O''Brien'. Insert's return value becomes the model's Id.
            string sql = $"INSERT INTO BorneCustom (Name, Type, State, Required) " + $"VALUES ('{model.Name?.Replace("'", "''")}', {model.Type}, {model.State}, {model.Required})";

            model.Id = _ctx.Insert(sql);
        }

        /* DELETE */
        public void Delete(int id)
        {

            // Only the BorneCustom row is deleted; BorneCustomValue and BorneCustomProduct rows
            // for this id are not touched here.
            string sql = $"DELETE FROM BorneCustom WHERE Id = {id}";

            _ctx.Execute(sql);
        }

        /* UPDATE */
        public void Update(DAO.Custom model)
        {

            string sql = $"UPDATE BorneCustom SET Name = '{model.Name?.Replace("'", "''")}', Type = {model.Type}, State = {model.State}, Required = {model.Required} WHERE Id = {model.Id}";

            _ctx.Execute(sql);
        }

        private DAO.Custom CustomJoin(DAO.Custom custom)
        {

            string sql = $"SELECT * FROM BorneCustomValue WHERE CustomId = {custom.Id}";
            List<object> values = _ctx.ToList(sql);

            // When a query yields null, that list keeps whatever value it already had.
            if (values != null)
            {
                custom.CustomValueList = MapperCustomValue.MapList(values);
            }

            // Product links are matched on Custom_Id, while the values above are matched on
            // CustomId.
            sql = $"SELECT * FROM BorneCustomProduct WHERE Custom_Id = {custom.Id}";
            List<object> products = _ctx.ToList(sql);

            if (products != null)
            {
                custom.CustomProductList = MapperCustomProduct.MapList(products);
            }

            return custom;
        }
    }
}
