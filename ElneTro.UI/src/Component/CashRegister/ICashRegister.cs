/*
 * Cash register contract: initialise, import and update the catalogue, send carts and load
 * customers.
 */
using ElneTro.UI.ViewModel;

namespace ElneTro.UI.Component.CashRegister
{
    public interface ICashRegister
    {
        void Init();

        string Send(Cart cart,bool paid);

        void Import();

        Customer LoadCustomer(string customer);

        void UpdateCatalog();
    }
}
