/*
 * Connects the app to a remote register service over HTTPS on port 9301, using a till id kept in
 * the parameter store plus a login and password read from Param. Every call builds its own
 * HttpClient, posts a JSON body that repeats tillClientID and login, and blocks until the reply
 * arrives. Import gets a token, downloads the catalog, wipes the local database and rebuilds it in
 * a fixed order: customs, products, menus, categories, then their links. Each stage finds the
 * items saved before it by Reference, so that order matters. Send turns a cart into a new-order
 * request, with or without a payment block, and reports "ok" or "not ok".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ElneTro.Common;
using ProductCategory = ElneTro.Data.DAO.ProductCategory;
using ElneTro.UI.Service;
using ElneTro.UI.ViewModel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;


namespace ElneTro.UI.Component.CashRegister.POPINA
{
    /// <summary>
    /// No connection is kept between calls; only the token is cached, and only NewOrder reads that
    /// cache.
    /// </summary>
    public class Popina : ICashRegister
    {
        /// <summary>
        /// Shared settings singleton: its CS_API_* values give the endpoint and credentials, and
        /// CS_POS and PRINTER_PORT are read and written through it.
        /// </summary>
        private readonly Param _param;
        private readonly string url;
        private readonly string deviceID;
        private readonly string deviceName;
        private readonly string password;
        /// <summary>
        /// Set by Init and refreshed by NewOrder when null; it stays null after a failed
        /// authentication.
        /// </summary>
        private string Token { get; set; }

        /// <summary>
        /// Settings are read once here, so later changes to Param do not alter url, deviceName or
        /// password.
        /// </summary>
        public Popina()
        {
            _param = Param.Instance;
            url = "https://" + _param.CS_API_URL + ":9301/";
            // Because this runs in the constructor, creating the object can generate and persist a
            // new till id.
            deviceID = GetDeviceId();
            deviceName = _param.CS_API_LOGIN;
            password = _param.CS_API_PASSWORD;
        }

        public void Init()
        {
            // Stores null when authentication fails, which makes the next NewOrder try again.
            Token = GetToken();
        }

        public string GetDeviceId()
        {
            // A stored CS_POS is reused only when it parses as a Guid, so the till keeps the same
            // id across runs.
            if (!string.IsNullOrEmpty(_param.CS_POS) && IsGuid(_param.CS_POS))
                return _param.CS_POS;
            // Otherwise a fresh id replaces the missing or unparsable value in memory and is
            // written to the parameter store, where later starts find it.
            _param.CS_POS = System.Guid.NewGuid().ToString();
            new ServiceParameter().Update(new List<Parameter>()
            {
                new()
                {
                    Key = "CS_POS",
                    Value = _param.CS_POS
                }
            });
            return _param.CS_POS;
        }

        public static bool IsGuid(string value)
        {
            System.Guid result;
            // TryParse accepts the usual Guid text forms, with or without dashes or braces; only
            // the success flag is used.
            return System.Guid.TryParse(value, out result);
        }

        /// <summary>
        /// Authenticates with the till id, login and password and returns the token field of the
        /// JSON reply; a non-200 status or any exception is logged and yields null instead of
        /// throwing.
        /// </summary>
        public string GetToken()
        {
            try
            {
                var httpClientHandler = new HttpClientHandler
                {
                    ClientCertificateOptions =
                              System.Net.Http.ClientCertificateOption.Manual,
                    ServerCertificateCustomValidationCallback =
                            (httpRequestMessage, cert, cetChain, policyErrors) =>
                            {
                                return true;
                            }
                };
                using HttpClient httpClient = new HttpClient(httpClientHandler);
                HttpRequestMessage request = new HttpRequestMessage(
                  HttpMethod.Post, url + "ordering_display_authenticate");
                // The till id also serves as the requestid header on every call to the service.
                request.Headers.Add("requestid", deviceID);
                var myObject = JToken.FromObject(new
                {
                    tillClientID = deviceID,
                    login = deviceName,
                    password
                });
                // JSON keys come from the anonymous type's member names, so the credentials go out
                // as tillClientID, login and password.
                request.Content = new StringContent(myObject.ToString(),
                                                    Encoding.UTF8,
                                                    "application/json");
                // .Result blocks the calling thread until the reply arrives; a failed send
                // surfaces as an AggregateException and is caught below.
                System.Net.Http.HttpResponseMessage response =
                                    httpClient.SendAsync(request).Result;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var jObject = JObject.Parse(response.Content.ReadAsStringAsync().Result);
                    // Value<string> gives null when the reply has no token property, so callers
                    // can receive null even after a 200 reply.
                    return jObject.Value<string>("token");
                }
                else
                {
                    ServiceLog.Write($"popina error - get token {response.StatusCode}");
                    return null;
                }
            }
            catch (Exception e)
            {
                ServiceLog.Write($"popina error - get token {e.Message}");
                return null;
            }
        }

        /// <summary>
        /// Rebuilds the local catalog from the service's copy; local data is changed only after a
        /// 200 reply that deserializes.
        /// </summary>
        public void Import()
        {
            try
            {
                var httpClientHandler = new HttpClientHandler
                {
                    ClientCertificateOptions =
                              System.Net.Http.ClientCertificateOption.Manual,
                    ServerCertificateCustomValidationCallback =
                            (httpRequestMessage, cert, cetChain, policyErrors) =>
                            {
                                return true;
                            }
                };
                using HttpClient httpClient = new HttpClient(httpClientHandler);
                HttpRequestMessage request = new HttpRequestMessage(
                  HttpMethod.Post, url + "ordering_display_get_catalog");
                request.Headers.Add("requestid", deviceID);
                var myObject = JToken.FromObject(new
                {
                    tillClientID = deviceID,
                    login = deviceName,
                    token = GetToken(),
                    lastCatalogUpdateDate = "2020-09-29T18:30:30.222Z"
                });
                request.Content = new StringContent(myObject.ToString(),
                                                    Encoding.UTF8,
                                                    "application/json");
                System.Net.Http.HttpResponseMessage response = httpClient.SendAsync(request).Result;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // The reply maps onto the catalog types by their JsonProperty names, with the
                    // catalog itself under restaurantDTO.
                    var data = JsonConvert.DeserializeObject<PopinaData>(response.Content.ReadAsStringAsync().Result);
                    // From here on, local data is replaced. An exception after this point is only
                    // logged, and whatever was inserted so far stays.
                    ServiceTools.DeleteDatabase();
                    List<Custom> lstCustom = new();
                    // Customs are built first because products link to them by Reference through
                    // lstCustom.
                    foreach (var productCustom in data.Restaurant.CustomList)
                    {
                        ServiceCustom serviceCustom = new();
                        Custom custom = serviceCustom.Add(new Custom()
                        {
                            IsRequired = productCustom.IsMandatory,
                            Name = productCustom.Name,
                            Type = productCustom.IsMultiple ? CustomType.Multiple : CustomType.Unique,
                        });
                        // Reference is set on the returned object so that products below can be
                        // matched to it.
                        custom.Reference = productCustom.Reference;

                        foreach (PopinaCustomValue cv in productCustom.CustomValueList)
                        {
                            // Each value is stored under the new custom's Id, so the Add above
                            // must have assigned one; the price is the service amount divided by
                            // 100.
                            serviceCustom.AddCustomValue(custom.Id, cv.Name, "", cv.Price / 100);
                        }
                        lstCustom.Add(custom);
                    }



                    ServiceProduct serviceProduct = new();
                    List<Product> lstProduct = new();
                    // Products are saved before menus and categories, and lstProduct keeps the
                    // saved copies so later stages can turn a ProductReference into a local Id.
                    foreach (var productParCaisse in data.Restaurant.ProductList)
                    {
                        // A missing TakeoutPrice leaves TakeAwayPrice null and TakeAwayTax an
                        // empty Tax. Otherwise both follow the price rule: a TaxPercentage of 10
                        // gives a Rate of 0.1.
                        Product product1 = new Product
                        {
                            Name = productParCaisse.Name,
                            Position = productParCaisse.Position,
                            Reference = productParCaisse.Reference,
                            CreatedAt = productParCaisse.CreatedAt,
                            UpdatedAt = DateTime.Now,
                            Price = productParCaisse.Price.Amount / 100,
                            Tax = new Tax()
                            {
                                Rate = (double)productParCaisse.Price.TaxPercentage / 100
                            },
                            TakeAwayPrice = (productParCaisse.TakeoutPrice != null ? productParCaisse.TakeoutPrice.Amount / 100 : default(decimal?)),
                            TakeAwayTax = (productParCaisse.TakeoutPrice != null ? new Tax()
                            {
                                Rate = (double)productParCaisse.TakeoutPrice.TaxPercentage / 100
                            } : new Tax()),
                            CategoryList = new(),
                            CustomList = new(),
                            Data = new()
                            {
                                State = ProductState.Valid,
                            }
                        };
                        // From here on the saved product, which carries the Id, is used; images
                        // are stored under that Id.
                        Product product2 = serviceProduct.Add(product1);
                        // An image is fetched only when the reply gives a URL.
                        if (!string.IsNullOrEmpty(productParCaisse.ImageUrl))
                        {
                            SaveProductImage(product2.Id, productParCaisse.ImageUrl);
                        }


                        // Each reference is added at most once: a reference already in CustomList,
                        // such as a repeat in the list, is skipped.
                        if (productParCaisse.CustomReferenceList != null && productParCaisse.CustomReferenceList.Count > 0)
                        {
                            foreach (string reference in productParCaisse.CustomReferenceList)
                            {
                                var customProduit = product2.CustomList.Where(c => c.Reference == reference).FirstOrDefault();
                                if (customProduit == null)
                                {
                                    product2.CustomList.Add(
                                    lstCustom.Where(c => c.Reference == reference).FirstOrDefault());
                                }
                            }
                        }

                        // Links are written once CustomList is filled, in one call per product.
                        serviceProduct.AddCustomProduct(product2);
                        lstProduct.Add(product2);
                    }

                    //Menus
                    foreach (var menu in data.Restaurant.MenuList)
                    {
                        ServiceMenu serviceMenu = new();
                        // A menu is stored as a product flagged IsMenu, with empty taxes and a
                        // creation time of now; its steps become Menu rows pointing at it.
                        Product product1 = new Product()
                        {
                            Reference = menu.Reference,
                            Name = menu.Name,
                            Price = menu.NormalPrice.Amount / 100,
                            Tax = new Tax(),
                            TakeAwayPrice = (menu.TakeoutPrice != null ? menu.TakeoutPrice.Amount / 100 : default(decimal?)),
                            TakeAwayTax = new Tax(),
                            Position = menu.Position,
                            IsMenu = true,
                            CreatedAt = DateTime.Now,
                            UpdatedAt = DateTime.Now,
                            CategoryList = new(),
                            CustomList = new(),
                            Data = new()
                            {
                                State = ProductState.Valid,
                            }
                        };
                        Product product2 = serviceProduct.Add(product1);
                        if (!string.IsNullOrEmpty(menu.ImageUrl))
                        {
                            SaveProductImage(product2.Id, menu.ImageUrl);
                        }

                        foreach (PopinaMenuStep menuStep in menu.MenuStepList)
                        {
                            // Every step allows one choice; a step with StepPrice 0 gets
                            // MinQuantity 1, while a priced step leaves MinQuantity null.
                            Menu newMenu = new()
                            {
                                Position = menuStep.Position,
                                Title = menuStep.Name,
                                Product = product2,
                                MaxQuantity = 1,
                                ExtraQuantity = 1,
                                MinQuantity = menuStep.StepPrice == 0 ? 1 : default(int?),
                                ProductList = new()
                            };
                            var item = serviceMenu.Add(newMenu);
                            foreach (PopinaItemPosition itemPosition in menuStep.ItemPositionList)
                            {
                                // Step items are resolved only against products imported above; an
                                // unknown reference is skipped without a log.
                                var product = lstProduct.Where(p => p.Reference == itemPosition.ProductReference).FirstOrDefault();
                                if (product != null)
                                {
                                    // PriceExtra and MenuExtraQuantity are set on the shared
                                    // object held in lstProduct, so a product used in several
                                    // steps keeps the values from the last step processed.
                                    product.PriceExtra = menuStep.StepPrice != 0 ? menuStep.StepPrice / 100 : 0;
                                    product.MenuExtraQuantity = 0;
                                    item.ProductList.Add(product);
                                }
                            }
                            // All products of the step are linked in one call, after the loop has
                            // filled item.ProductList.
                            serviceMenu.AddProduct(item.Id, item.ProductList);
                        }
                        // The menu joins lstProduct only after its steps, so later category and
                        // selection lookups, and the Menus category, can find it.
                        lstProduct.Add(product2);
                    }

                    //Categories
                    ServiceCategory serviceCategory = new();
                    // lstCategory collects every saved category so that children can find their
                    // parent by Reference.
                    List<Category> lstCategory = new();

                    //Macro-categories
                    foreach (PopinaMacroCategory macroCategory in data.Restaurant.MacroCategoryList)
                    {
                        // Macro categories are saved first so the category loop can use them as
                        // parents.
                        Category category1 = new()
                        {
                            Position = macroCategory.Position,
                            Reference = macroCategory.Reference,
                            Name = macroCategory.Name,
                            State = CategoryState.Valid
                        };
                        Category category = serviceCategory.Add(category1);
                        if (!string.IsNullOrEmpty(macroCategory.ImageUrl))
                        {
                            SaveCategoryImageAsync(category.Id, macroCategory.ImageUrl);
                        }
                        lstCategory.Add(category);
                    }

                    // Product-category links are gathered across all category kinds and written
                    // together after the loops.
                    List<ProductCategory> lstProductCategories = new();
                    foreach (PopinaCategory category in data.Restaurant.CategoryList)
                    {
                        // A MacroCategoryReference that matches no saved macro category leaves
                        // CategoryParent null.
                        Category category1 = new()
                        {
                            Position = category.Position,
                            Reference = category.Reference,
                            Name = category.Name,
                            State = CategoryState.Valid,
                            CategoryParent = lstCategory.Where(c => c.Reference == category.MacroCategoryReference).FirstOrDefault()
                        };
                        Category category2 = serviceCategory.Add(category1);

                        if (!string.IsNullOrEmpty(category.ImageUrl))
                        {
                            SaveCategoryImageAsync(category2.Id, category.ImageUrl);
                        }
                        lstCategory.Add(category2);

                        foreach (PopinaProductCategory productCategory in category.ProductCategoryList)
                        {
                            // Resolves the product's local Id through lstProduct; links to
                            // products that were not imported are dropped.
                            int? productId = lstProduct.Where(p => p.Reference == productCategory.ProductReference).FirstOrDefault()?.Id;
                            if (productId is not null)
                            {
                                lstProductCategories.Add(new()
                                {
                                    CategoryId = category2.Id,
                                    ProductId = productId.Value,
                                    Position = productCategory.Position
                                });
                            }
                        }
                    }





                    //Create category 'Menus'
                    Category cat_menus = new()
                    {
                        Position = 0,
                        Reference = "CAT_MENU",
                        Name = "Menus",
                        State = CategoryState.Valid
                    };
                    // The saved copy replaces the local variable so its Id is available for the
                    // links below.
                    cat_menus = serviceCategory.Add(cat_menus);
                    lstCategory.Add(cat_menus);

                    // Put menus in 'Menus'
                    foreach (Product product in lstProduct.Where(x => x.IsMenu))
                    {
                        // Each menu keeps its own Position inside the Menus category.
                        lstProductCategories.Add(new()
                        {
                            CategoryId = cat_menus.Id,
                            ProductId = product.Id,
                            Position = product.Position
                        });
                    }




                    // A second fixed category serves as the parent of every selection from the
                    // service.
                    Category cat = new()
                    {
                        Position = 0,
                        Reference = "CAT_SELECTION",
                        Name = "Sélections",
                        State = CategoryState.Valid
                    };
                    cat = serviceCategory.Add(cat);
                    lstCategory.Add(cat);

                    foreach (PopinaSelection category in data.Restaurant.SelectionList)
                    {
                        // Both CategoryParentId and CategoryParent are set here, while ordinary
                        // categories set only CategoryParent.
                        Category category1 = new()
                        {
                            Position = category.Position,
                            Reference = category.Reference,
                            Name = category.Name,
                            State = CategoryState.Valid,
                            CategoryParentId = cat.Id,
                            CategoryParent = cat
                        };
                        Category category2 = serviceCategory.Add(category1);

                        lstCategory.Add(category2);

                        foreach (PopinaSelectionProduct p in category.SelectionProductList)
                        {
                            // Same lookup as for categories: unmatched references are dropped.
                            int? productId = lstProduct.Where(x => x.Reference == p.ProductReference).FirstOrDefault()?.Id;
                            if (productId is not null)
                            {
                                lstProductCategories.Add(new()
                                {
                                    CategoryId = category2.Id,
                                    ProductId = productId.Value,
                                    Position = p.Position
                                });
                            }
                        }
                    }

                    // One batch insert covers the links from categories, the Menus category and
                    // selections.
                    serviceProduct.AddProductCategory(lstProductCategories);

                    // Only the first printer is used; a null or empty PrinterList leaves the
                    // printer settings unchanged.
                    var printer = data.Restaurant.PrinterList?.FirstOrDefault();
                    if (printer != null)
                    {
                        // The printer reference is saved both in the parameter store and in the
                        // local config under printer/port.
                        new ServiceParameter().Update(new List<Parameter>()
                        {
                            new()
                            {
                                Key = "PRINTER_PORT",
                                Value = printer.Reference
                            }
                        });
                        LocalConfig.Instance.Write("printer", "port", printer.Reference);
                    }
                }
                else
                {
                    ServiceLog.Write($"popina error - get token {response.StatusCode}");
                }
            }
            catch (Exception e)
            {
                ServiceLog.Write($"popina error - get catalog {e.Message} INNER EXCEPTION: {e.InnerException}  STACKTRACE: {e.StackTrace} " +
                                 $" SOURCE: {e.Source}");
            }
        }

        /// <summary>
        /// Ignores its argument and always returns a new empty Customer.
        /// </summary>
        public Customer LoadCustomer(string customer)
        {
            return new Customer();
        }

        /// <summary>
        /// Logs any failure and rethrows it unchanged, so callers still see the exception; a
        /// non-200 reply is not an exception and comes back as "not ok".
        /// </summary>
        public string Send(Cart cart, bool paid)
        {
            try
            {
                return NewOrder(cart, paid);
            }
            catch (Exception e)
            {
                ServiceLog.Write($"POPINA ERROR: " + e.Message);
                throw;
            }
        }
        /// <summary>
        /// Builds the order JSON from the cart and posts it; the result is "ok" only for status
        /// 200.
        /// </summary>
        private string NewOrder(Cart cart, bool paid)
        {
            string result;
            HttpClient httpClient = null;
            HttpRequestMessage request;
            List<object> products;
            List<object> productMenus;
            JObject myObject;

            try
            {
                // Uses the token cached by Init and fetches one only when it is null; a non-null
                // token is reused as is.
                if (Token == null)
                    Token = GetToken();
                httpClient = new HttpClient(new HttpClientHandler
                {
                    ClientCertificateOptions = System.Net.Http.ClientCertificateOption.Manual,
                    ServerCertificateCustomValidationCallback =
                            (httpRequestMessage, cert, cetChain, policyErrors) =>
                            {
                                return true;
                            }
                });
                request = new HttpRequestMessage(HttpMethod.Post, url + "ordering_display_new_order");
                request.Headers.Add("requestid", deviceID);

                products = new();
                // Plain products go in this list and menus in a separate one.
                foreach (Product product in cart.ProductList.Where(x => !x.IsMenu))
                {
                    List<object> customList = new();
                    // Custom values are read only when CustomContent is non-empty, and only
                    // Selected values are sent, each with its PriceExtra.
                    if (!string.IsNullOrEmpty(product.CustomContent))
                    {
                        foreach (Custom custom in product.CustomList)
                        {
                            foreach (CustomValue customValue in custom.CustomValueList)
                            {
                                if (customValue.Selected)
                                    customList.Add(new
                                    {
                                        name = customValue.Name,
                                        price = customValue.PriceExtra
                                    });
                            }
                        }
                    }
                    products.Add(new
                    {
                        reference = product.Reference,
                        name = product.Name,
                        quantity = product.Quantity,
                        takeaway = 0,
                        customs = customList
                    });
                }

                productMenus = new();
                foreach (Product product in cart.ProductList.Where(x => x.IsMenu))
                {
                    // The announced menu price starts at the menu's own Price and grows with each
                    // step product.
                    decimal priceMenu = product.Price;
                    List<object> stepProductList = new();
                    foreach (Product stepProduct in product.ProductList)
                    {
                        decimal priceMenuExtra = 0;
                        List<object> customList = new();
                        if (!string.IsNullOrEmpty(stepProduct.CustomContent))
                        {
                            foreach (Custom custom in stepProduct.CustomList)
                            {
                                foreach (CustomValue customValue in custom.CustomValueList)
                                {
                                    if (customValue.Selected)
                                    {
                                        customList.Add(new
                                        {
                                            name = customValue.Name,
                                            price = customValue.PriceExtra
                                        });
                                        // priceMenuExtra sums this step product's selected custom
                                        // extras, counting a null PriceExtra as 0.
                                        priceMenuExtra += customValue.PriceExtra.HasValue ? customValue.PriceExtra.Value : 0;
                                    }
                                }
                            }
                        }

                        stepProductList.Add(new
                        {
                            reference = stepProduct.Reference,
                            name = stepProduct.Name,
                            quantity = stepProduct.Quantity,
                            takeaway = 0,
                            customs = customList
                        });
                        // Adds the step product's PriceExtraTotal minus its custom extras, which
                        // already travel in customs. For example, Price 10, PriceExtraTotal 2.5
                        // and extras 0.5 give 12.
                        priceMenu += stepProduct.PriceExtraTotal - priceMenuExtra;
                    }

                    // A menu has no quantity here: one entry per menu ordered.
                    for (int i = 0; i < product.Quantity; i++)
                    {
                        // Quantity 3 adds three identical entries that share one steps list;
                        // quantity 0 adds none.
                        productMenus.Add(new
                        {
                            reference = product.Reference,
                            name = product.Name,
                            announcedPrice = priceMenu,
                            steps = stepProductList
                        });
                    }
                }
                // Type codes depend on payment state: unpaid gives 0 on the spot and 1 otherwise,
                // paid gives 1 on the spot and 2 otherwise. An empty TrestleNumber is sent as
                // null.
                if (!paid)
                {
                    myObject = (JObject)JToken.FromObject(new
                    {
                        tillClientID = deviceID,
                        login = deviceName,
                        token = Token,
                        type = (cart.ConsumptionChoice == "onspot" ? 0 : 1),
                        trestleNumber = string.IsNullOrEmpty(cart.TrestleNumber) ? null : cart.TrestleNumber,
                        printerPort = _param.PRINTER_PORT,
                        order = new
                        {
                            number = 1,
                            products = products,
                            menus = productMenus,
                        }
                    });
                }
                else
                {

                    // The payment block carries the cart amount and uses the TransactionTicket
                    // entry of PaymentInfo as the payment certificate.
                    var payment = new
                    {
                        amount = cart.Amount,
                        currencyCode = "Fr-fr",
                        name = "carte",
                        takeInto = 1,
                        tip = 0,
                        posNumber = 1,
                        paymentCertificate = cart.PaymentInfo["TransactionTicket"]
                    };
                    myObject = (JObject)JToken.FromObject(new
                    {
                        tillClientID = deviceID,
                        login = deviceName,
                        token = Token,
                        type = (cart.ConsumptionChoice == "onspot" ? 1 : 2),
                        trestleNumber = string.IsNullOrEmpty(cart.TrestleNumber) ? null : cart.TrestleNumber,
                        printerPort = _param.PRINTER_PORT,
                        order = new
                        {
                            number = 1,
                            products = products,
                            menus = productMenus,
                        },
                        payment = payment
                    });
                }
                // The body is serialized here as a string, so later edits to the JSON objects
                // cannot reach the request.
                request.Content = new StringContent(myObject.ToString(), Encoding.UTF8, "application/json");

                // The deep clone lets the token be removed from the logged copy while the sent
                // body keeps it.
                JObject logObject = (JObject)myObject.DeepClone();
                logObject.Remove("token");
                ServiceLog.Write(logObject.ToString());

                System.Net.Http.HttpResponseMessage response = httpClient.SendAsync(request).Result;


                // Any other status, error replies included, gives "not ok" without reading the
                // body.
                result = response.StatusCode == HttpStatusCode.OK ? "ok" : "not ok";

            }
            catch (Exception)
            {
                throw;

            }
            finally
            {
                // Disposing in finally closes the client both on success and when an exception
                // propagates.
                if (httpClient != null)
                    httpClient.Dispose();
            }
            return result;

        }


        /// <summary>
        /// Posts a till-status request with a fresh token. Unlike Import it has no catch, so
        /// network failures reach the caller, while a non-200 reply is only logged.
        /// </summary>
        public void UpdateCatalog()
        {
            var httpClientHandler = new HttpClientHandler
            {
                ClientCertificateOptions = System.Net.Http.ClientCertificateOption.Manual,
                ServerCertificateCustomValidationCallback =
                        (httpRequestMessage, cert, cetChain, policyErrors) =>
                        {
                            return true;
                        }
            };

            using HttpClient httpClient = new HttpClient(httpClientHandler);

            HttpRequestMessage request = new HttpRequestMessage(
              HttpMethod.Post,
              url + "ordering_display_get_till_status");
            request.Headers.Add("requestid", deviceID);
            var myObject = JToken.FromObject(new
            {
                tillClientID = deviceID,
                login = deviceName,
                token = GetToken()
            });
            request.Content =
                      new StringContent(
                                     myObject.ToString(),
                                     Encoding.UTF8,
                                     "application/json");
            System.Net.Http.HttpResponseMessage response =
                                httpClient.SendAsync(request).Result;
            if (response.StatusCode == HttpStatusCode.OK)
            {
                var data = JsonConvert.DeserializeObject<PopinaUpdateData>(response.Content.ReadAsStringAsync().Result);
            }
            else
                ServiceLog.Write($"popina error - update catalog {response.StatusCode}");
        }

        /// <summary>
        /// Downloads the image into the shared folder's img\p directory under the product Id, so an
        /// image stored under the same Id reuses the same name.
        /// </summary>
        public static void SaveProductImage(int id, string url)
        {
            ServiceTools.DownloadFileAsync(LocalConfig.Instance.SharedFolderRoot + "\\img\\p",
                                           $"{id}",
                                           new Uri(url));
        }

        /// <summary>
        /// Same as SaveProductImage, but into img\c and named after the category Id.
        /// </summary>
        public static void SaveCategoryImageAsync(int id, string url)
        {
            ServiceTools.DownloadFileAsync(LocalConfig.Instance.SharedFolderRoot + "\\img\\c", $"{id}", new Uri(url));
        }
    }
}
