using ElneTro.Data.DAO;

namespace ElneTro.Data.Database.HFSQL.Mapper
{
    public class MapperCart : AMapper
    {
        /// <summary>
        /// State goes through Convert.ToInt16, so a value outside -32768..32767 throws
        /// OverflowException and the row fails to map. A null column converts to 0 rather than
        /// throwing.
        /// </summary>
        public static Cart Map(dynamic model)
        {
            return new Cart
            {
                Id = Convert.ToInt32(model.id),
                Amount = MapDecimal(model.amount),
                CartContent = model.cartcontent,
                ConsumptionType = model.consumptiontype,
                CreatedAt = MapDateTime(model.createdat),
                PaymentInfo = model.paymentinfo,
                PaymentType = model.paymenttype,
                Reference = model.reference,
                State = Convert.ToInt16(model.state),
            };
        }

        public static List<Cart> MapList(List<dynamic> value)
        {
            List<Cart> retour = new();
            foreach (var item in value)
            {
                // One row that fails to map throws out of the loop, and no partial list is
                // returned.
                var cart = Map(item);
                retour.Add(cart);
            }
            return retour;
        }
    }
}
