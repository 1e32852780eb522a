/*
 * Stores and reads kiosk cart rows in the BorneCart table through the shared DatabaseContext,
 * building each SQL statement as text with string values passed through Escape.
 */
using ElneTro.Data.DAO;
using ElneTro.Data.Database.HFSQL.Mapper;
using ElneTro.Data.Query;
using System.Linq;
using static ElneTro.Data.Database.HFSQL.DatabaseContext;

namespace ElneTro.Data.Database.HFSQL.Query
{
    public class Cart : ICart
    {
        private readonly DatabaseContext _ctx;

        public Cart(DatabaseContext context)
        {
            _ctx = context;
        }

        /// <inheritdoc />
        public void Add(DAO.Cart cart)
        {
            // CreatedAt is written as yyyyMMddHHmmss text, so 2 March 2024 at 14:05:09 becomes
            // 20240302140509, and Insert's return value becomes the cart's Id.
            string query = $"INSERT INTO BorneCart (CreatedAt, Reference, PaymentType, Amount, ConsumptionType, State, CartContent, " +
                $"PaymentInfo) VALUES ('{cart.CreatedAt.ToString("yyyyMMddHHmmss")}', '{Escape(cart.Reference)}', '{Escape(cart.PaymentType)}', {SqlValue(cart.Amount)}, '{Escape(cart.ConsumptionType)}', " +
                $"{cart.State}, '{Escape(cart.CartContent)}', '{Escape(cart.PaymentInfo)}')";
            cart.Id = _ctx.Insert(query);
        }

        /// <inheritdoc />
        public void Update(DAO.Cart model)
        {
            // Only Reference, State and PaymentInfo are rewritten; every other column keeps its
            // stored value.
            string query = $"UPDATE BorneCart SET Reference = '{Escape(model.Reference)}', State = {model.State}, PaymentInfo = '{Escape(model.PaymentInfo)}' WHERE Id = {model.Id}";

            _ctx.Execute(query);
        }

        /// <inheritdoc />
        public DAO.Cart Get(int id)
        {
            string query = $"SELECT * FROM BorneCart WHERE Id = {id}";
            DAO.Cart cart = null;
            dynamic data = _ctx.FirstOrDefault(query);

            // A missing id leaves cart null, and that null is returned as is.
            if (data != null)
            {
                cart = MapperCart.Map(data);
            }

            return cart;
        }

        /// <summary>
        /// Doubles backslashes and single quotes, so a\b'c becomes a\\b''c; a null value stays
        /// null.
        /// </summary>
        private static string Escape(object value)
        {
            return value?.ToString()?.Replace("\\", "\\\\").Replace("'", "''");
        }
    }
}
