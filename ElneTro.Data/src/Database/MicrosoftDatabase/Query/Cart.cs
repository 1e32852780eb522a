/*
 * Stores and fetches carts through a shared DatabaseContext, and each write calls SaveChanges at
 * once.
 */
using System.Linq;
using ElneTro.Data.DAO;
using ElneTro.Data.Query;

namespace ElneTro.Data.Database.MicrosoftDatabase.Query
{
    public class Cart : ICart
    {
        private readonly DatabaseContext _ctx;
        
        public Cart(DatabaseContext context)
        {
            _ctx = context;
        }

        public void Add(DAO.Cart cart)
        {
            _ctx.Cart.Add(cart);
            _ctx.SaveChanges();
        }

        /// <summary>
        /// Persists whatever the context already tracks, so the cart being changed must have come
        /// from Get on this same context.
        /// </summary>
        public void Update(DAO.Cart model)
        {
            _ctx.SaveChanges();
        }

        public DAO.Cart Get(int id)
        {
            return _ctx.Cart.Where(c => c.Id == id).FirstOrDefault();
        }
    }
}
