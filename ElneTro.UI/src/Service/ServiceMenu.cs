/*
 * Moves menus, which belong to a product, between the data layer reached through _db (inherited
 * from AService) and UI view models. Get builds each menu together with its selectable products.
 * Add, Update and Delete act on menu rows. AddProduct and DeleteProduct manage the rows that link
 * a menu to its products. Update, Delete and DeleteProduct first look the row up and throw an
 * exception whose message is a code string when it is absent.
 */
using ElneTro.Data.DAO;
using ElneTro.UI.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Menu = ElneTro.UI.ViewModel.Menu;
using Product = ElneTro.UI.ViewModel.Product;
using Tax = ElneTro.UI.ViewModel.Tax;

namespace ElneTro.UI.Service
{
    public class ServiceMenu : AService
    {
        /// <summary>
        /// Each menu product merges fields of the linked Product with the link's own PriceExtra and
        /// quantity limits. Both tax rates are read through .Value and converted to double. The
        /// product list is sorted by Name, while menus keep the order GetByProduct returns.
        /// </summary>
        public List<Menu> Get(int productId)
            => _db.Menu.GetByProduct(productId)
                .Select(m => new Menu
                {
                    Id = m.Id,
                    Title = m.Title,
                    Position = m.Position,
                    MaxQuantity = m.MaxQuantity,
                    MinQuantity = m.MinQuantity,
                    ExtraQuantity = m.ExtraQuantity,
                    MenuCondition = m.JsonCondition,
                    Filter = m.Filter,
                    ProductList = m.MenuProduct.Select(mp => new Product
                    {
                        Id = mp.Product.Id,
                        Description = mp.Product.Description,
                        Name = mp.Product.Name,
                        Price = mp.Product.Price,
                        Tax = new Tax
                        {
                            Rate = (double)mp.Product.TaxRate.Value
                        },
                        TakeAwayTax = new Tax
                        {
                            Rate = (double)mp.Product.TakeAwayTaxRate.Value
                        },
                        CategoryDefault = mp.Product.CategoryDefault,
                        IsMenu = mp.Product.IsMenu,
                        PriceExtra = mp.PriceExtra,
                        Reference = mp.Product.Reference,
                        MenuId = mp.MenuId,
                        MenuDefaultQuantity = mp.DefaultQuantity,
                        MenuMinQuantity = mp.MinQuantity,
                        MenuExtraQuantity = mp.ExtraQuantity,
                        MenuMaxQuantity = mp.MaxQuantity
                    })
                    .OrderBy(p => p.Name)
                    .ToList()
                })
                .ToList();

        public Menu Add(Menu model)
        {
            // Position always starts at 0 whatever the model holds; Update can change it later.
            // The link list starts empty because products are attached separately through
            // AddProduct.
            Data.DAO.Menu entity = new Data.DAO.Menu()
            {
                Position = 0,
                Title = model.Title,
                ProductId = model.Product.Id,
                MinQuantity = model.MinQuantity,
                MaxQuantity = model.MaxQuantity,
                ExtraQuantity = model.ExtraQuantity,
                MenuProduct = new List<MenuProduct>()
            };

            _db.Menu.Create(entity);

            // The id is read back from the entity after Create, so the returned model carries
            // whatever id Create left on it.
            model.Id = entity.Id;

            return model;
        }

        public void Update(Menu model)
        {
            Data.DAO.Menu entity = _db.Menu.Get(model.Id);
            if (entity == null)
            {
                throw new Exception("MENU_NOT_FOUND");
            }

            // ProductId is not copied, so a menu stays attached to the product it was created for.
            entity.Title = model.Title;
            entity.Position = model.Position;
            entity.MinQuantity = model.MinQuantity;
            entity.MaxQuantity = model.MaxQuantity;
            entity.ExtraQuantity = model.ExtraQuantity;

            _db.Menu.Update(entity);
        }

        public void Delete(int menuId)
        {
            Data.DAO.Menu entity = _db.Menu.Get(menuId);
            if (entity == null)
            {
                throw new Exception("MENU_NOT_FOUND");
            }

            // The lookup above makes a missing menu raise MENU_NOT_FOUND rather than leaving the
            // outcome to Delete.
            _db.Menu.Delete(menuId);
        }

        public void AddProduct(int menuId, List<Product> productList)
        {
            // Existing links are loaded once, and each incoming product is matched on ProductId: a
            // match is overwritten and anything else is created. Links absent from productList are
            // kept. For example, existing {3, 5} and input {5, 7} update 5, create 7 and leave 3
            // in place.
            List<MenuProduct> menuProductListExisting = _db.Menu.GetMenuProductList(menuId);

            foreach (Product product in productList)
            {
                MenuProduct menuProduct = menuProductListExisting.Where(p => p.ProductId == product.Id).FirstOrDefault();

                if (menuProduct == null)
                {
                    menuProduct = new MenuProduct
                    {
                        MenuId = menuId,
                        ProductId = product.Id,
                        PriceExtra = product.PriceExtra,
                        DefaultQuantity = product.MenuDefaultQuantity,
                        MaxQuantity = product.MenuMaxQuantity,
                        ExtraQuantity = product.MenuExtraQuantity,
                        MinQuantity = product.MenuMinQuantity
                    };

                    _db.MenuProduct.Create(menuProduct);
                }
                else
                {
                    menuProduct.PriceExtra = product.PriceExtra;
                    menuProduct.DefaultQuantity = product.MenuDefaultQuantity;
                    menuProduct.MaxQuantity = product.MenuMaxQuantity;
                    menuProduct.ExtraQuantity = product.MenuExtraQuantity;
                    menuProduct.MinQuantity = product.MenuMinQuantity;

                    _db.MenuProduct.Update(menuProduct);
                }
            }
        }

        public void DeleteProduct(int menuId, int productId)
        {
            // A link is identified by the pair of menu id and product id.
            MenuProduct menuProduct = _db.MenuProduct.Get(menuId, productId);
            if (menuProduct == null)
            {
                throw new Exception("MENU_PRODUCT_NOT_FOUND");
            }

            _db.MenuProduct.Delete(menuId, productId);
        }
    }
}
