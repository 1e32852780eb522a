/*
 * Records a checkout as a cart row, later stamps that row with a state, a reference and payment
 * data, and lowers product stock by the quantities sold. Add comes first and sets model.Id, which
 * Update uses to find the row. UpdateStock needs only the product list. All storage goes through
 * the shared _db manager.
 */
using Newtonsoft.Json;
using ElneTro.UI.ViewModel;
using System;

namespace ElneTro.UI.Service
{
    public class ServiceCart : AService
    {
        /// <summary>
        /// The cart is stored with State 0 and its product list as JSON text, each line first given
        /// the tax rate of the consumption choice (takeaway's, else on the spot's).
        /// </summary>
        public Cart Add(Cart model)
        {
            // The match is exact and case-sensitive, so null or any other value gets the
            // on-the-spot rate.
            if (model.ConsumptionChoice == "takeaway")
            {
                model.SetTATaxRate();
            }
            else
            {
                model.SetOSTaxRate();
            }
            Data.DAO.Cart cartDAO = new Data.DAO.Cart()
            {
                CreatedAt = DateTime.Now,
                ConsumptionType = model.ConsumptionChoice,
                Amount = model.Amount,
                PaymentType = model.PaymentType,
                CartContent = JsonConvert.SerializeObject(model.ProductList),
                State = 0,
            };

            _db.Cart.Add(cartDAO);

            // The Id is copied right after Add, which fills it.
            model.Id = cartDAO.Id;

            return model;
        }

        public void Update(Cart model, int state)
        {
            Data.DAO.Cart cartDAO = _db.Cart.Get(model.Id);
            if(cartDAO != null)
            {
                cartDAO.State = state;
                // A non-empty BarCode wins; when BarCode is null or empty, the view model's
                // Reference is stored instead.
                cartDAO.Reference = string.IsNullOrEmpty(model.BarCode) ? model.Reference : model.BarCode;
                cartDAO.PaymentInfo = JsonConvert.SerializeObject(model.PaymentInfo);
                _db.Cart.Update(cartDAO);
            }
        }

        public void UpdateStock(Cart model)
        {
            foreach(var product in model.ProductList)
            {
                // For a menu only its child products lose stock, each by its own Quantity; the
                // menu line's Quantity is not applied.
                if (product.IsMenu)
                {
                    foreach (var productChild in product.ProductList)
                    {
                        var productDAO = _db.Product.Get(productChild.Id);
                        // Assumes every id exists in the store; for stock 10 and quantity 3 the
                        // row is saved with 7.
                        productDAO.Stock = productDAO.Stock - (productChild.Quantity);
                        _db.Product.Update(productDAO);
                    }
                }
                else
                {
                    var productDAO = _db.Product.Get(product.Id);
                    productDAO.Stock = productDAO.Stock - (product.Quantity);
                    _db.Product.Update(productDAO);
                }
            }
        }
    }
}
