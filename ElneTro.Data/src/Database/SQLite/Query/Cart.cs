using ElneTro.Data.DAO;
using ElneTro.Data.Query;
using System.Linq;

namespace ElneTro.Data.Database.SQLite.Query
{
    /// <summary>
    /// Cart queries; each write commits immediately through SaveChanges.
    /// </summary>
    public class Cart : ICart
    {
        private readonly DatabaseContext _ctx;

        public Cart(DatabaseContext context)
        {
            _ctx = context;
        }

        /// <summary>
        /// Add Cart Entity
        /// </summary>
        /// <param name="cart"></param>
        public void Add(ElneTro.Data.DAO.Cart cart)
        {
            // After SaveChanges the generated Id is set on the passed cart.
            _ctx.Cart.Add(cart);
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Update Cart
        /// </summary>
        /// <param name="model"></param>
        public void Update(ElneTro.Data.DAO.Cart model)
        {
            // Only saves changes already tracked by this context; the argument is not attached, so
            // a cart loaded elsewhere is not written.
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Get Cart
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ElneTro.Data.DAO.Cart Get(int id)
        {
            // Returns null when the id is unknown.
            return _ctx.Cart.Where(c => c.Id == id).FirstOrDefault();
        }
    }
}
