/*
 * Loyalty contract: find or add customers, send a cart ticket with an optional loyalty amount, and
 * list shops by client id.
 */
using ElneTro.UI.ViewModel;
using System.Collections.ObjectModel;

namespace ElneTro.UI.Component.Loyalty
{
    public interface ILoyalty
    {
        Customer GetCustomer(string reference);
        Fidelity SendTicket(Cart amount, decimal? loyalty = null);
        ObservableCollection<Shop> GetShop(string clientId);
        Customer AddCustomer(Customer model);
    }
}
