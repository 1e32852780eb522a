/*
 * Maps product rows from the data layer (the dao namespace, reached through the inherited _db)
 * into UI view models (vm.Product, vm.Tax, vm.Category and others), and writes UI edits back to
 * the data layer. Reads call one _db.Product query and project each row. Nullable flags become
 * false, and a missing or zero PreparationTime becomes 1. Writes load or build a dao.Product, copy
 * fields from the model, save it through _db.Product, and then rebuild its link rows (categories,
 * menus, replacements, suggestions, custom options). No state is kept between calls: every method
 * works only through _db, so calls can come in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using vm = ElneTro.UI.ViewModel;
using dao = ElneTro.Data.DAO;
using System.Windows;
using System.IO;
using System.IO.Compression;
using ElneTro.Data.DAO;
using Microsoft.IO;

namespace ElneTro.UI.Service
{
    /// <summary>
    /// Product service for the UI layer. Every read and write goes through the _db repositories
    /// inherited from AService, and each public method is a self-contained operation on the data
    /// store.
    /// </summary>
    public class ServiceProduct : AService
    {
        /// <summary>
        /// Returns all products that _db.Product.GetAllActive yields, projected to view models.
        /// Tax, TakeAwayTax, CategoryDefault, Position, Data and the related lists are not filled,
        /// so callers see the vm.Product defaults for them. PreparationTime of null or 0 becomes 1,
        /// so a product with PreparationTime 0 shows 1; a value of 15 stays 15.
        /// </summary>
        public List<vm.Product> Get()
        {
            return _db.Product.GetAllActive().Select(p => new vm.Product
            {
                Id = p.Id,
                Description = p.Description,
                Name = p.Name,
                Price = p.Price,
                IsMenu = p.IsMenu,
                IsFrozen = p.IsFrozen,
                IsFlagship = p.IsFlagship == null ? false : p.IsFlagship,
                FetchLater = p.FetchLater,
                Reference = p.Reference,
                CategoryReference = p.CategoryReference,
                PreparationTime = (p.PreparationTime != null && p.PreparationTime != 0) ? p.PreparationTime : 1,
                StockAlert = p.StockAlert,
                StockQuantity = p.Stock,
                TakeAwayPrice = p.TakeAwayPrice,
                MinExtraQuantity = p.MinExtraQuantity,
                HourStart = p.HourStart,
                HourEnd = p.HourEnd,
                Resume = p.Resume,
                IsRestricted = p.IsRestricted
            }).ToList();
        }

        /// <summary>
        /// Builds the full view model for one product, including tax rates, state and the category,
        /// allergen and custom-option lists. productId must match a stored product, because p is
        /// dereferenced without a null check. TaxRate and TakeAwayTaxRate are read with .Value,
        /// which throws InvalidOperationException when either is null. A null link collection gives
        /// an empty list rather than null. IsFrozen, IsFlagship and FetchLater fall back to false
        /// when null.
        /// </summary>
        public vm.Product Get(int productId)
        {
            dao.Product p = _db.Product.Get(productId);

            vm.Product product = new vm.Product
            {
                Id = p.Id,
                Description = p.Description,
                Name = p.Name,
                Price = p.Price,
                CategoryDefault = p.CategoryDefault,
                IsMenu = p.IsMenu,
                IsFrozen = p.IsFrozen == null ? false : p.IsFrozen,
                IsFlagship = p.IsFlagship == null ? false : p.IsFlagship,
                FetchLater = p.FetchLater == null ? false : p.FetchLater,
                Reference = p.Reference,
                CategoryReference = p.CategoryReference,
                CreatedAt = p.CreatedAt,
                UpdatedAt = p.UpdatedAt,
                PreparationTime = (p.PreparationTime != null && p.PreparationTime != 0) ? p.PreparationTime : 1,
                Position = p.Position,
                StockAlert = p.StockAlert,
                StockQuantity = p.Stock,
                TakeAwayPrice = p.TakeAwayPrice,
                HourStart = p.HourStart,
                HourEnd = p.HourEnd,
                Data = new vm.ProductData
                {
                    Id = p.Id,
                    State = p.State
                },
                Tax = new vm.Tax
                {
                    Rate = (Double) p.TaxRate.Value
                },
                TakeAwayTax = new vm.Tax
                {
                    Rate = (Double) p.TakeAwayTaxRate.Value
                },
                CategoryList = p.ProductCategoryList == null ? new List<vm.Category>() : p.ProductCategoryList
                    .Select(c => new vm.Category
                    {
                        Id = c.Category.Id,
                        Name = c.Category.Name
                    }).ToList(),
                AllergenList = p.ProductAllergenList == null ? new List<vm.Allergen>() : p.ProductAllergenList
                    .Select(a => new vm.Allergen
                    {
                        Id = a.Allergen.Id,
                        Name = a.Allergen.Name,
                        Color = a.Allergen.Color
                    }).ToList(),
                CustomList = p.CustomProductList == null ? new List<vm.Custom>() : p.CustomProductList
                    .Select(c => new vm.Custom
                    {
                        Id = c.Custom.Id,
                        Name = c.Custom.Name,
                        IsRequired = c.Custom.Required,
                        Type = c.Custom.Type
                    }).ToList(),                
                MinExtraQuantity = p.MinExtraQuantity,
                Resume = p.Resume,
                IsRestricted = p.IsRestricted
            };

            // Data.State is copied into a separate ProductData object, which is the field that
            // Update and Add later read back as model.Data.State.
            return product;
        }

        /// <summary>
        /// Same projection as Get(), taken from _db.Product.GetWithoutMenu. PreparationTime is not
        /// mapped here, so it keeps the vm.Product default instead of the 1 fallback the other
        /// readers apply. Tax, CategoryDefault, Position and Data are also left unset.
        /// </summary>
        public List<vm.Product> GetWithoutMenu()
        {
            return _db.Product.GetWithoutMenu().Select(p => new vm.Product
            {
                Id = p.Id,
                Description = p.Description,
                Name = p.Name,
                Price = p.Price,
                IsMenu = p.IsMenu,
                IsFrozen = p.IsFrozen,
                IsFlagship = p.IsFlagship == null ? false : p.IsFlagship,
                FetchLater = p.FetchLater,
                Reference = p.Reference,
                StockAlert = p.StockAlert,
                StockQuantity = p.Stock,
                CategoryReference = p.CategoryReference,
                TakeAwayPrice = p.TakeAwayPrice,
                HourStart = p.HourStart,
                HourEnd = p.HourEnd,
                MinExtraQuantity = p.MinExtraQuantity,
                Resume = p.Resume,
                IsRestricted = p.IsRestricted
            }).ToList();
        }

        /// <summary>
        /// Products of one category as chosen by _db.Product.GetByCategoryWithoutMenu. Tax and
        /// TakeAwayTax are filled here, so every returned row must have non-null TaxRate and
        /// TakeAwayTaxRate, or .Value throws during projection. ToList runs the whole projection
        /// before returning.
        /// </summary>
        public List<vm.Product> GetByCategoryWithoutMenu(int categoryId)
        {
            return _db.Product.GetByCategoryWithoutMenu(categoryId).Select(p => new vm.Product
            {
                Id = p.Id,
                Description = p.Description,
                Name = p.Name,
                Price = p.Price,
                Tax = new vm.Tax
                {
                    Rate = (Double) p.TaxRate.Value
                },
                TakeAwayTax = new vm.Tax
                {
                    Rate = (Double) p.TakeAwayTaxRate.Value
                },
                CategoryDefault = p.CategoryDefault,
                IsMenu = p.IsMenu,
                IsFrozen = p.IsFrozen,
                IsFlagship = p.IsFlagship == null ? false : p.IsFlagship,
                FetchLater = p.FetchLater,
                Reference = p.Reference,
                CategoryReference = p.CategoryReference,
                PreparationTime = (p.PreparationTime != null && p.PreparationTime != 0) ? p.PreparationTime : 1,
                StockAlert = p.StockAlert,
                StockQuantity = p.Stock,
                TakeAwayPrice = p.TakeAwayPrice,
                MinExtraQuantity = p.MinExtraQuantity,
                HourStart = p.HourStart,
                HourEnd = p.HourEnd,
                Resume = p.Resume,
                IsRestricted = p.IsRestricted
            }).ToList();
        }

        /// <summary>
        /// Same mapping as GetByCategoryWithoutMenu, but over _db.Product.GetByCategory. The two
        /// differ only in the repository query that selects the rows, so a change to the field
        /// mapping usually has to be made in both.
        /// </summary>
        public List<vm.Product> GetByCategory(int categoryId)
        {
            return _db.Product.GetByCategory(categoryId).Select(p => new vm.Product
            {
                Id = p.Id,
                Description = p.Description,
                Name = p.Name,
                Price = p.Price,
                Tax = new vm.Tax
                {
                    Rate = (Double) p.TaxRate.Value
                },
                TakeAwayTax = new vm.Tax
                {
                    Rate = (Double) p.TakeAwayTaxRate.Value
                },
                CategoryDefault = p.CategoryDefault,
                IsMenu = p.IsMenu,
                IsFrozen = p.IsFrozen,
                IsFlagship = p.IsFlagship == null ? false : p.IsFlagship,
                FetchLater = p.FetchLater,
                Reference = p.Reference,
                CategoryReference = p.CategoryReference,
                PreparationTime = (p.PreparationTime != null && p.PreparationTime != 0) ? p.PreparationTime : 1,
                StockAlert = p.StockAlert,
                StockQuantity = p.Stock,
                TakeAwayPrice = p.TakeAwayPrice,
                MinExtraQuantity = p.MinExtraQuantity,
                HourStart = p.HourStart,
                HourEnd = p.HourEnd,
                Resume = p.Resume,
                IsRestricted = p.IsRestricted
            }).ToList();
        }

        /// <summary>
        /// Passes categoryId, orderId and productSearch straight to the repository, which does all
        /// filtering. The projection adds CreatedAt, UpdatedAt, Position and Data.State for list
        /// views, but leaves Tax and the related lists unset.
        /// </summary>
        public List<vm.Product> GetAllByCategory(int categoryId, int orderId, string productSearch)
        {
            return _db.Product.GetAllByCategory(categoryId, orderId, productSearch).Select(p => new vm.Product
            {
                Id = p.Id,
                Description = p.Description,
                Name = p.Name,
                Price = p.Price,
                IsMenu = p.IsMenu,
                IsFrozen = p.IsFrozen,
                IsFlagship = p.IsFlagship == null ? false : p.IsFlagship,
                FetchLater = p.FetchLater,
                CreatedAt = p.CreatedAt,
                UpdatedAt = p.UpdatedAt,
                Reference = p.Reference,
                CategoryReference = p.CategoryReference,
                PreparationTime = p.PreparationTime != null && p.PreparationTime != 0 ? p.PreparationTime : 1,
                Position = p.Position,
                StockAlert = p.StockAlert,
                StockQuantity = p.Stock,
                TakeAwayPrice = p.TakeAwayPrice,
                MinExtraQuantity = p.MinExtraQuantity,
                HourStart = p.HourStart,
                HourEnd = p.HourEnd,
                Data = new vm.ProductData()
                {
                    Id = p.Id,
                    State = p.State
                },
                Resume = p.Resume,
                IsRestricted = p.IsRestricted
            }).ToList();
        }

        /// <summary>
        /// Deletion, including any handling of link rows, is done entirely by _db.Product.Delete.
        /// </summary>
        public void Delete(int productId)
        {
            _db.Product.Delete(productId);
        }

        /// <summary>
        /// Deletes the ids one at a time, in list order. Each id is a separate repository call, so
        /// an exception on one id leaves the earlier ones already deleted. An empty list does
        /// nothing.
        /// </summary>
        public void Delete(List<int> productListId)
        {
            foreach(int productId in productListId)
            {
                this.Delete(productId);
            }
        }

        /// <summary>
        /// Creates a product from the view model, then its category links and menus. It returns the
        /// same model with Id set to the stored id. model.Tax, model.TakeAwayTax, model.Data and
        /// model.CategoryList must be non-null, because all four are read without checks. CreatedAt
        /// and UpdatedAt are both stamped with the local DateTime.Now.
        /// </summary>
        public vm.Product Add(vm.Product model)
        {
            // IsFlagship falls back to false when null. PreparationTime gets the same rule the
            // readers use: null or 0 is stored as 1, so a form that leaves it empty saves 1.
            var daoProduct = new dao.Product
            {
                Description = model.Description,
                Name = model.Name,
                Price = model.Price,
                TaxRate = (decimal) model.Tax.Rate,
                TakeAwayTaxRate = (decimal) model.TakeAwayTax.Rate,
                CategoryDefault = model.CategoryDefault,
                IsMenu = model.IsMenu,
                IsFrozen = model.IsFrozen,
                IsFlagship = model.IsFlagship == null ? false : model.IsFlagship,
                FetchLater = model.FetchLater,
                CreatedAt = DateTime.Now,
                UpdatedAt = DateTime.Now,
                Reference = model.Reference,
                CategoryReference = model.CategoryReference,
                PreparationTime = model.PreparationTime != null && model.PreparationTime != 0 ? model.PreparationTime : 1,
                Position = model.Position,
                StockAlert = model.StockAlert,
                Stock = model.StockQuantity,
                State = model.Data.State,
                CustomProductList = new List<dao.CustomProduct>(),
                ProductAllergenList = new List<dao.ProductAllergen>(),
                TakeAwayPrice = model.TakeAwayPrice,
                MinExtraQuantity = model.MinExtraQuantity,
                HourStart = model.HourStart,
                HourEnd = model.HourEnd,
                Resume = model.Resume,
                IsRestricted = model.IsRestricted
            };

            // These two lookups use model.Id, which for a new product is whatever the caller put
            // in the model. Their results replace the empty lists set in the initializer above.
            daoProduct.CustomProductList = _db.Product.GetCustomProductList(model.Id);
            daoProduct.ProductAllergenList = _db.Product.GetProductAllergenList(model.Id);
            // The product row must exist before its category links and the menus below are
            // created, because they point to daoProduct.
            _db.Product.Create(daoProduct);

            // Each category is linked by Id when Id is positive. Otherwise it is found through its
            // Reference. An entry with neither is skipped. For example, {Id = 0, Reference =
            // "DRINKS"} is linked through _db.Category.Get("DRINKS").Id, while {Id = 0, Reference
            // = null} is ignored.
            foreach (var c in model.CategoryList)
            {
                if (c.Id > 0)
                {
                    _db.Product.CreateProductCategory(daoProduct.Id, c.Id);
                }
                else if (!String.IsNullOrEmpty(c.Reference))
                {
                    _db.Product.CreateProductCategory(daoProduct.Id, _db.Category.Get(c.Reference).Id);
                }
            }

            // A null or empty MenuList skips menu creation entirely. Only menus with a non-empty
            // Title are created, so untitled entries from the form are dropped.
            if (model.MenuList != null && model.MenuList.Count > 0)
            {
                foreach(var menu in model.MenuList)
                {
                    if (!String.IsNullOrEmpty(menu.Title))
                    {
                        var daoMenu = new dao.Menu
                        {
                            Title = menu.Title,
                            Position = menu.Position,
                            MenuProduct = new List<dao.MenuProduct>(),
                            Product = daoProduct
                        };
                        // Only menu lines with a non-empty Reference are kept. Each one is
                        // resolved to its stored product through _db.Product.Get(reference). The
                        // line points back to daoMenu, and the whole list is attached to daoMenu
                        // before a single _db.Menu.Create call saves them together.
                        var daoMenuProductList = new List<dao.MenuProduct>();
                        foreach (var prod in menu.ProductList)
                        {
                            if (!String.IsNullOrEmpty(prod.Reference))
                            {
                                daoMenuProductList.Add(new dao.MenuProduct
                                {
                                    Menu = daoMenu,
                                    Product = _db.Product.Get(prod.Reference),
                                    PriceExtra = prod.PriceExtra
                                });
                            }
                        }
                        daoMenu.MenuProduct = daoMenuProductList;
                        _db.Menu.Create(daoMenu);
                    }
                }
            }

            // daoProduct.Id is read after _db.Product.Create, and that id is what the caller
            // receives in model.Id.
            model.Id = daoProduct.Id;

            return model;
        }

        public vm.Product ApiAdd(vm.Product model)
        {
            return new vm.Product();
        }

        /// <summary>
        /// Applies the view model to an existing product and replaces its category links. The
        /// product is looked up by Id first, then by Reference if that lookup returns null and a
        /// Reference is given. The method throws Exception("PRODUCT_NOT_FOUND") when neither finds
        /// a row. It returns the caller's model unchanged, so when the match came through
        /// Reference, model.Id is not updated to the stored id.
        /// </summary>
        public vm.Product Update(vm.Product model)
        {
            var daoProduct = _db.Product.Get(model.Id);
            if (daoProduct == null && model.Reference != null)
            {
                daoProduct = _db.Product.Get(model.Reference);
            }

            if (daoProduct == null)
            {
                throw new Exception("PRODUCT_NOT_FOUND");
            }

            // Every mapped field is overwritten from the model, including null values. Only
            // CreatedAt, and the link collections handled below, are not taken from the model.
            // model.Tax, model.TakeAwayTax and model.Data must be non-null.
            daoProduct.Description = model.Description;
            daoProduct.Name = model.Name;
            daoProduct.Price = model.Price;
            daoProduct.TaxRate = (decimal)model.Tax.Rate;
            daoProduct.TakeAwayTaxRate = (decimal) model.TakeAwayTax.Rate;
            daoProduct.CategoryDefault = model.CategoryDefault;
            daoProduct.IsMenu = model.IsMenu;
            daoProduct.IsFrozen = model.IsFrozen;
            daoProduct.IsFlagship = model.IsFlagship == null ? false : model.IsFlagship;
            daoProduct.FetchLater = model.FetchLater;
            daoProduct.UpdatedAt = DateTime.Now;
            daoProduct.Reference = model.Reference;
            daoProduct.CategoryReference = model.CategoryReference;
            // Same rule as Add: null or 0 is stored as 1.
            daoProduct.PreparationTime = model.PreparationTime != null && model.PreparationTime != 0 ? model.PreparationTime : 1;
            daoProduct.Position = model.Position;
            daoProduct.StockAlert = model.StockAlert;
            daoProduct.Stock = model.StockQuantity;
            daoProduct.State = model.Data.State;
            daoProduct.TakeAwayPrice = model.TakeAwayPrice;
            daoProduct.MinExtraQuantity = model.MinExtraQuantity;
            daoProduct.Resume = model.Resume;
            daoProduct.HourStart = model.HourStart;
            daoProduct.HourEnd = model.HourEnd;
            daoProduct.IsRestricted = model.IsRestricted;

            // The current links are copied into oldProductCategory, so the delete loop walks its
            // own list rather than daoProduct.ProductCategoryList. Every existing category link is
            // deleted before the new set is built, which makes the model's CategoryList the
            // complete replacement.
            var oldProductCategory = new List<dao.ProductCategory>();
            daoProduct.ProductCategoryList = _db.Product.GetProductCategoryList(daoProduct.Id);
            foreach (var pc in daoProduct.ProductCategoryList)
            {
                oldProductCategory.Add(pc);
            }
            foreach (var pc in oldProductCategory)
            {
                _db.Category.DeleteProductCategory(pc);
            }
            // New links follow the same choice as Add: a positive Id wins, otherwise Reference,
            // otherwise the entry is skipped. Each link carries both the foreign keys and the
            // loaded Product and Category objects. With the Id branch, the category is loaded
            // through _db.Category.Get(c.Id).
            var newProdCatList = new List<dao.ProductCategory>();
            foreach (var c in model.CategoryList)
            {
                if(c.Id > 0)
                {
                    newProdCatList.Add(new dao.ProductCategory
                    {
                        ProductId = daoProduct.Id,
                        CategoryId = c.Id,
                        Product = daoProduct,
                        Category = _db.Category.Get(c.Id)
                    });
                }
                else if(!string.IsNullOrEmpty(c.Reference))
                {
                    var category = _db.Category.Get(c.Reference);
                    newProdCatList.Add(new dao.ProductCategory
                    {
                        ProductId = daoProduct.Id,
                        CategoryId = category.Id,
                        Product = daoProduct,
                        Category = category
                    });
                }
            }
            // All new category links are written in one batch call after the old ones are gone. An
            // empty CategoryList therefore leaves the product with no categories.
            _db.Product.CreateProductCategory(newProdCatList);

            // model.CustomList is not read by Update. Custom links are added through
            // AddCustomProduct. This block removes each loaded entry from the in-memory list by
            // Custom_Id, then replaces the list with a fresh load from the store before saving.
            daoProduct.CustomProductList = _db.Product.GetCustomProductList(daoProduct.Id);
            var oldCustomList = new List<dao.Custom>();
            foreach (var cp in daoProduct.CustomProductList)
            {
                oldCustomList.Add(cp.Custom);
            }
            foreach (var custom in oldCustomList)
            {
                // On enlève le CustomProduct specifique contenu dans la liste CustomProductList du daoProduct
                daoProduct.CustomProductList.Remove(daoProduct.CustomProductList.Where(cp => cp.Custom_Id == custom.Id).FirstOrDefault());
            }
            daoProduct.CustomProductList = new List<dao.CustomProduct>();
            daoProduct.CustomProductList = _db.Product.GetCustomProductList(daoProduct.Id);

            // Same pattern for allergens: model.AllergenList is not applied here. After the
            // removals, the in-memory list is replaced with a fresh read of the stored links.
            var oldAllergenList = new List<dao.Allergen>();
            daoProduct.ProductAllergenList = _db.Product.GetProductAllergenList(daoProduct.Id);
            foreach (var pa in daoProduct.ProductAllergenList)
            {
                oldAllergenList.Add(pa.Allergen);
            }
            foreach (var allergen in oldAllergenList)
            {
                // On enlève le ProductAllergen specifique contenu dans la liste ProductAllergenList du daoProduct
                daoProduct.ProductAllergenList.Remove(daoProduct.ProductAllergenList.Where(pa => pa.Allergen_Id == allergen.Id).FirstOrDefault());
            }
            daoProduct.ProductAllergenList = new List<dao.ProductAllergen>();
            daoProduct.ProductAllergenList = _db.Product.GetProductAllergenList(daoProduct.Id);

            // A single _db.Product.Update call saves the scalar fields copied above, together with
            // the reloaded custom and allergen lists.
            _db.Product.Update(daoProduct);
            return model;
        }

        public vm.Product ApiUpdate(vm.Product model)
        {
            return new vm.Product();
        }

        /// <summary>
        /// Toggles a product's availability and returns the new state. States 1 and 2 become 0, and
        /// any other value (0, 3, and so on) becomes 1. For example, a product in state 2 returns
        /// 0, and calling again returns 1, not 2. The method throws PRODUCT_NOT_FOUND for an
        /// unknown id and stamps UpdatedAt.
        /// </summary>
        public int SwitchState(int productId)
        {
            var daoProduct = _db.Product.Get(productId);

            if (daoProduct == null)
            {
                throw new Exception("PRODUCT_NOT_FOUND");
            }

            daoProduct.State = (daoProduct.State == 1 || daoProduct.State == 2) ? 0 : 1;
            daoProduct.UpdatedAt = DateTime.Now;
            _db.Product.Update(daoProduct);

            return daoProduct.State;
        }

        /// <summary>
        /// Sets the same state on every listed product. Ids with no stored product are skipped
        /// silently, and each product is saved with its own Update call. UpdatedAt is not changed
        /// here, unlike SwitchState.
        /// </summary>
        public void UpdateState(List<int> productIdList, int state)
        {
            foreach (int id in productIdList)
            {
                dao.Product product = this._db.Product.Get(id);
                if (product != null)
                {
                    product.State = state;
                    _db.Product.Update(product);
                }
            }
        }

        /// <summary>
        /// Reference-based variant: it does nothing when no product has that reference, and it does
        /// not touch UpdatedAt.
        /// </summary>
        public void UpdateState(string reference, int state)
        {
            dao.Product product = this._db.Product.Get(reference);
            if (product != null)
            {
                product.State = state;
                _db.Product.Update(product);
            }
        }

        /// <summary>
        /// Runs only when ImageBase64 is non-empty and the model already has a positive Id, so a
        /// product must be saved before this is called. Otherwise the call returns without doing
        /// anything.
        /// </summary>
        public void ImageSave(vm.Product model)
        {
            if (!string.IsNullOrEmpty(model.ImageBase64) && model.Id > 0)
            {
                try
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    // Convert.FromBase64String throws FormatException on malformed input. That
                    // exception, like any other in the block, is caught below.
                    byte[] imgBytes = Convert.FromBase64String(model.ImageBase64);
                    var ms = new MemoryStream(imgBytes, 0, imgBytes.Length);
                    ms.Write(imgBytes, 0, imgBytes.Length);
                }
                catch (Exception ex)
                {
                    // Every failure is rethrown as a plain Exception whose message is
                    // "IMAGE_ERROR|" followed by the original message. Callers can split on '|' to
                    // get the code, but the original exception is not kept as InnerException.
                    throw new Exception("IMAGE_ERROR|" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Lists every allergen with its Id, Name and Color, as returned by _db.Allergen.GetAll,
        /// without any filtering.
        /// </summary>
        public List<vm.Allergen> GetAllergenList()
        {
            return _db.Allergen.GetAll().Select(a => new vm.Allergen
            {
                Id = a.Id,
                Name = a.Name,
                Color = a.Color
            }).ToList();
        }

        /// <summary>
        /// Builds a name-and-allergens listing for the products that _db.Product.GetAllergen
        /// returns. The repository rows are filled in place first: one query per product reloads
        /// its allergen links, and one query per link loads the allergen. For example, 20 products
        /// with 3 allergens each cost 1 + 20 + 60 queries.
        /// </summary>
        public List<vm.Product> GetAllergen()
        {
            var productList = _db.Product.GetAllergen();
            foreach (var product in productList)
            {
                product.ProductAllergenList = _db.Product.GetProductAllergenList(product.Id);
                foreach (var pa in product.ProductAllergenList)
                {
                    pa.Allergen = _db.Allergen.Get(pa.Allergen_Id);
                }
            }
            // Only Name and AllergenList are filled on each product. An allergen color is kept
            // only if it contains '#'. "#E53935" stays as it is, while "red", an empty string or
            // null becomes "#000".
            return productList.Select(p => new vm.Product
            {
                Name = p.Name,
                AllergenList = p.ProductAllergenList.Select(a => new vm.Allergen
                {
                    Color = !String.IsNullOrEmpty(a.Allergen.Color) && a.Allergen.Color.Contains("#") ? a.Allergen.Color : "#000",
                    Name = a.Allergen.Name
                }).ToList()
            }).ToList();
        }

        /// <summary>
        /// Lists the replacement products for productId, with the full field mapping and each
        /// product's custom options. The options include their values, which come from one
        /// _db.CustomValue.GetByCustomId query per option. Replacement.CustomProductList must be
        /// non-null, and tax rates must be non-null, or the projection throws.
        /// </summary>
        public List<vm.Product> GetReplacementList(int productId)
        {
            return _db.Product.GetReplacementList(productId).Select(r => new vm.Product
            {
                Id = r.Replacement.Id,
                Description = r.Replacement.Description,
                Name = r.Replacement.Name,
                Price = r.Replacement.Price,
                Tax = new vm.Tax
                {
                    Rate = (Double)r.Replacement.TaxRate.Value
                },
                TakeAwayTax = new vm.Tax
                {
                    Rate = (Double)r.Replacement.TakeAwayTaxRate.Value
                },
                CategoryDefault = r.Replacement.CategoryDefault,
                IsMenu = r.Replacement.IsMenu,
                IsFrozen = r.Replacement.IsFrozen,
                IsFlagship = r.Replacement.IsFlagship == null ? false : r.Replacement.IsFlagship,
                FetchLater = r.Replacement.FetchLater,
                Reference = r.Replacement.Reference,
                CategoryReference = r.Replacement.CategoryReference,
                PreparationTime = (r.Replacement.PreparationTime != null && r.Replacement.PreparationTime != 0) ? r.Replacement.PreparationTime : 1,
                StockAlert = r.Replacement.StockAlert,
                StockQuantity = r.Replacement.Stock,
                TakeAwayPrice = r.Replacement.TakeAwayPrice,
                MinExtraQuantity = r.Replacement.MinExtraQuantity,
                HourStart = r.Replacement.HourStart,
                HourEnd = r.Replacement.HourEnd,
                Resume = r.Replacement.Resume,
                IsRestricted = r.Replacement.IsRestricted,
                CustomList = r.Replacement.CustomProductList
                    .Select(c => new vm.Custom
                    {
                        Id = c.Custom.Id,
                        Name = c.Custom.Name,
                        IsRequired = c.Custom.Required,
                        Type = c.Custom.Type,
                        CustomValueList = _db.CustomValue.GetByCustomId(c.Custom.Id).Select(cv => new vm.CustomValue
                        {
                            Id = cv.Id,
                            Name = cv.Name,
                            CustomId = c.Custom.Id
                        }).ToList()
                    }).ToList()
            }).ToList();
        }

        /// <summary>
        /// Adds replacement links from mainProductId to each id in productList. Pairs that already
        /// exist are skipped, so calling twice with the same ids adds nothing the second time.
        /// HasReplacement is then set to true if at least one replacement exists, even if none was
        /// added by this call. This method never sets the flag to false.
        /// </summary>
        public void AddReplacement(int mainProductId, List<int> productList)
        {
            foreach (int id in productList)
            {
                if (!_db.Product.ReplacementProductExists(mainProductId, id))
                {
                    var rp = new ReplacementProduct()
                    {
                        ProductId = mainProductId,
                        ReplacementId = id
                    };
                    _db.Product.CreateReplacementProduct(rp);
                }
            }
            if (_db.Product.GetReplacementList(mainProductId).FirstOrDefault() != null)
            {
                var p = _db.Product.Get(mainProductId);
                p.HasReplacement = true;
                _db.Product.Update(p);
            }
        }

        /// <summary>
        /// Removes one replacement link if present. HasReplacement is cleared only when the
        /// product's last replacement is gone. For example, with replacements {5, 8}, deleting 5
        /// leaves the flag true, and deleting 8 afterwards sets it false.
        /// </summary>
        public void DeleteReplacement(int mainProductId, int productId)
        {
            if (_db.Product.ReplacementProductExists(mainProductId, productId))
            {
                _db.Product.DeleteReplacement(mainProductId, productId);
            }
            if (_db.Product.GetReplacementList(mainProductId).FirstOrDefault() == null)
            {
                var p = _db.Product.Get(mainProductId);
                p.HasReplacement = false;
                _db.Product.Update(p);
            }
        }

        /// <summary>
        /// Changes the stock of the product with this reference. Add and Substract apply value to
        /// the current Stock. Init sets it to 0. Replace sets it to value. Any other action leaves
        /// Stock as it is. The arithmetic uses nullable ints, so a null value or null Stock gives
        /// null: Stock 10 with Substract 3 becomes 7, but Stock null with Add 5 stays null. alert
        /// replaces StockAlert only when given. Unknown references are ignored, while a found
        /// product is always saved, even if nothing changed.
        /// </summary>
        public void UpdateStock(string productReference, vm.StockAction action, int? value = null, int? alert = null)
        {
            var product = _db.Product.Get(productReference);

            if (product != null)
            {
                switch (action)
                {
                    case vm.StockAction.Add:
                        product.Stock = product.Stock + value;
                        break;
                    case vm.StockAction.Init:
                        product.Stock = 0;
                        break;
                    case vm.StockAction.Replace:
                        product.Stock = value;
                        break;
                    case vm.StockAction.Substract:
                        product.Stock = product.Stock - value;
                        break;
                }
                if (alert != null)
                {
                    product.StockAlert = alert;
                }
                _db.Product.Update(product);
            }
        }

        /// <summary>
        /// Id-based copy of the reference overload with the same stock rules. A change to one
        /// overload's switch should be mirrored in the other.
        /// </summary>
        public void UpdateStock(int productId, vm.StockAction action, int? value = null, int? alert = null)
        {
            var product = _db.Product.Get(productId);

            if (product != null)
            {
                switch (action)
                {
                    case vm.StockAction.Add:
                        product.Stock = product.Stock + value;
                        break;
                    case vm.StockAction.Init:
                        product.Stock = 0;
                        break;
                    case vm.StockAction.Replace:
                        product.Stock = value;
                        break;
                    case vm.StockAction.Substract:
                        product.Stock = product.Stock - value;
                        break;
                }
                if (alert != null)
                {
                    product.StockAlert = alert;
                }
                _db.Product.Update(product);
            }
        }

        /// <summary>
        /// Same projection as GetReplacementList, applied to the Link product of each row from
        /// _db.Product.GetLinkedList. This includes the per-option custom-value queries.
        /// </summary>
        public List<vm.Product> GetLinkedList(int productId)
        {
            return _db.Product.GetLinkedList(productId).Select(r => new vm.Product
            {
                Id = r.Link.Id,
                Description = r.Link.Description,
                Name = r.Link.Name,
                Price = r.Link.Price,
                Tax = new vm.Tax
                {
                    Rate = (Double)r.Link.TaxRate.Value
                },
                TakeAwayTax = new vm.Tax
                {
                    Rate = (Double)r.Link.TakeAwayTaxRate.Value
                },
                CategoryDefault = r.Link.CategoryDefault,
                IsMenu = r.Link.IsMenu,
                IsFrozen = r.Link.IsFrozen,
                IsFlagship = r.Link.IsFlagship == null ? false : r.Link.IsFlagship,
                FetchLater = r.Link.FetchLater,
                Reference = r.Link.Reference,
                CategoryReference = r.Link.CategoryReference,
                PreparationTime = (r.Link.PreparationTime != null && r.Link.PreparationTime != 0) ? r.Link.PreparationTime : 1,
                StockAlert = r.Link.StockAlert,
                StockQuantity = r.Link.Stock,
                TakeAwayPrice = r.Link.TakeAwayPrice,
                MinExtraQuantity = r.Link.MinExtraQuantity,
                HourStart = r.Link.HourStart,
                HourEnd = r.Link.HourEnd,
                Resume = r.Link.Resume,
                IsRestricted = r.Link.IsRestricted,
                CustomList = r.Link.CustomProductList
                    .Select(c => new vm.Custom
                    {
                        Id = c.Custom.Id,
                        Name = c.Custom.Name,
                        IsRequired = c.Custom.Required,
                        Type = c.Custom.Type,
                        CustomValueList = _db.CustomValue.GetByCustomId(c.Custom.Id).Select(cv => new vm.CustomValue
                        {
                            Id = cv.Id,
                            Name = cv.Name,
                            CustomId = c.Custom.Id
                        }).ToList()
                    }).ToList()
            }).ToList();
        }

        /// <summary>
        /// Same projection over the Suggestion side of each row. It has the same preconditions: a
        /// non-null CustomProductList and non-null tax rates on each suggested product.
        /// </summary>
        public List<vm.Product> GetSuggestionList(int productId)
        {
            return _db.Product.GetSuggestionList(productId).Select(r => new vm.Product
            {
                Id = r.Suggestion.Id,
                Description = r.Suggestion.Description,
                Name = r.Suggestion.Name,
                Price = r.Suggestion.Price,
                Tax = new vm.Tax
                {
                    Rate = (Double)r.Suggestion.TaxRate.Value
                },
                TakeAwayTax = new vm.Tax
                {
                    Rate = (Double)r.Suggestion.TakeAwayTaxRate.Value
                },
                CategoryDefault = r.Suggestion.CategoryDefault,
                IsMenu = r.Suggestion.IsMenu,
                IsFrozen = r.Suggestion.IsFrozen,
                IsFlagship = r.Suggestion.IsFlagship == null ? false : r.Suggestion.IsFlagship,
                FetchLater = r.Suggestion.FetchLater,
                Reference = r.Suggestion.Reference,
                CategoryReference = r.Suggestion.CategoryReference,
                PreparationTime = (r.Suggestion.PreparationTime != null && r.Suggestion.PreparationTime != 0) ? r.Suggestion.PreparationTime : 1,
                StockAlert = r.Suggestion.StockAlert,
                StockQuantity = r.Suggestion.Stock,
                TakeAwayPrice = r.Suggestion.TakeAwayPrice,
                MinExtraQuantity = r.Suggestion.MinExtraQuantity,
                Resume = r.Suggestion.Resume,
                HourStart = r.Suggestion.HourStart,
                HourEnd = r.Suggestion.HourEnd,
                IsRestricted = r.Suggestion.IsRestricted,
                CustomList = r.Suggestion.CustomProductList
                    .Select(c => new vm.Custom
                    {
                        Id = c.Custom.Id,
                        Name = c.Custom.Name,
                        IsRequired = c.Custom.Required,
                        Type = c.Custom.Type,
                        CustomValueList = _db.CustomValue.GetByCustomId(c.Custom.Id).Select(cv => new vm.CustomValue
                        {
                            Id = cv.Id,
                            Name = cv.Name,
                            CustomId = c.Custom.Id
                        }).ToList()
                    }).ToList()
            }).ToList();
        }

        /// <summary>
        /// Mirrors AddReplacement for suggestion links. Existing pairs are skipped, and
        /// HasSuggestion is set to true whenever at least one suggestion exists afterwards. The
        /// flag is never cleared here.
        /// </summary>
        public void AddSuggestion(int mainProductId, List<int> productList)
        {
            foreach (int id in productList)
            {
                if (!_db.Product.SuggestionProductExists(mainProductId, id))
                {
                    var sp = new SuggestionProduct()
                    {
                        ProductId = mainProductId,
                        SuggestionId = id
                    };
                    _db.Product.CreateSuggestionProduct(sp);
                }
            }
            if (_db.Product.GetSuggestionList(mainProductId).FirstOrDefault() != null)
            {
                var p = _db.Product.Get(mainProductId);
                p.HasSuggestion = true;
                _db.Product.Update(p);
            }
        }

        /// <summary>
        /// Mirrors DeleteReplacement: it removes the pair if present and clears HasSuggestion once
        /// no suggestions remain for mainProductId.
        /// </summary>
        public void DeleteSuggestion(int mainProductId, int productId)
        {
            if (_db.Product.SuggestionProductExists(mainProductId, productId))
            {
                _db.Product.DeleteSuggestion(mainProductId, productId);
            }
            if (_db.Product.GetSuggestionList(mainProductId).FirstOrDefault() == null)
            {
                var p = _db.Product.Get(mainProductId);
                p.HasSuggestion = false;
                _db.Product.Update(p);
            }
        }

        /// <summary>
        /// Hands the prepared link rows straight to the repository's batch insert, with no checks
        /// and no de-duplication.
        /// </summary>
        public void AddProductCategory(List<dao.ProductCategory> productCategoryList)
        {
            _db.Product.CreateProductCategory(productCategoryList);
        }

        /// <summary>
        /// Creates one CustomProduct row per custom option in model.CustomList, using model.Id as
        /// the product. There is no existence check, so calling it twice with the same list writes
        /// the same pairs again. model.CustomList must be non-null.
        /// </summary>
        public void AddCustomProduct(vm.Product model)
        {
            foreach(vm.Custom c in model.CustomList)
            {
                _db.Product.CreateCustomProduct(new dao.CustomProduct
                {
                    Custom_Id = c.Id,
                    Product_Id = model.Id
                });
            }
        }
    }
}
