/*
 * Turns a cart into an order for the cash register and reads a customer back from it, both through
 * calls on WL.c0_Main. LoadCustomer and Send each set the connection parameters from the shared
 * Param instance just before calling the register. LoadCustomer turns the returned JSON into a
 * Customer with its addresses. Send builds one numbered entry per product, with menu contents
 * nested under the menu line or split into their own lines. It then adds order-level fields and
 * wraps everything in the velmetia_commande_0 → "1" envelope. It decodes the register's id into a
 * barcode and a short reference on the cart. Init and Import do nothing, and UpdateCatalog is
 * refused.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using Newtonsoft.Json;

using ElneTro.Common;
using ElneTro.UI.ViewModel;
using ElneTro.UI.Service;


namespace ElneTro.UI.Component.CashRegister
{
    /// <summary>
    /// Register adapter whose only state is the configuration read once in the constructor, so the
    /// CS_* connection values and site codes it uses are those of Param.Instance.
    /// </summary>
    public class VelmetiaII : ICashRegister
    {
        /// <summary>
        /// paramètres de configuration
        /// </summary>
        private readonly Param _param;

        /// <summary>
        /// Initialises a new instance of the <see cref="VelmetiaII"/> class.
        /// </summary>
        public VelmetiaII()
        {
            // Param.Instance is taken once, and both LoadCustomer and Send read the host, login,
            // password, database, POS and site codes from this same object.
            _param = Param.Instance;
        }

        /// <summary>
        /// Initialisation VelmetiaII
        /// </summary>
        public void Init()
        {
            // Nothing has to be prepared ahead, because LoadCustomer and Send set the connection
            // parameters on every call.
            return;
        }

        /// <summary>
        /// import des commandes / Velmetia
        /// </summary>
        public void Import()
        {
            // Orders are never pulled from the register; importing is a no-op.
            return;
        }
        /// <summary>
        /// retourne un client / Velmetia
        /// </summary>
        /// <param name="customerReference">code du client</param>
        /// <returns>client</returns>
        public Customer LoadCustomer(string customerReference)
        {
            // paramètres de connection à la caisse
            string CS_ServeurSQL = _param.CS_HOST;
            // The port is fixed in code, unlike the other connection values, which come from
            // Param.
            int CS_ServeurSQL_port = 4900;

            // These values are copied into locals because setParmaConnexionVelmetia takes every
            // argument by ref.
            string CS_ServeurSQL_User = _param.CS_LOGIN;
            string CS_ServeurSQL_Password = _param.CS_PASSWORD;
            string CS_ServeurSQL_Database = _param.CS_DB;

            // The connection must be set before the customer request below, since the request
            // itself takes only the customer code.
            WL.c0_Main.setParmaConnexionVelmetia(
                          ref CS_ServeurSQL
                        , ref CS_ServeurSQL_port
                        , ref CS_ServeurSQL_User
                        , ref CS_ServeurSQL_Password
                        , ref CS_ServeurSQL_Database
                        );


            // action : demande des informations sur le client
            string retour = WL.c0_Main.KII_getClientVelmetia__AsJsonElneTrocustomers_byCodeClientVelmetia(ref customerReference);
            // The register answers with the literal text "null" when it knows no such customer,
            // and that is reported as a null customer.
            if (retour == "null")
                return null;

            // suppression des tabulations et retours-charriot afin de ne pas perdre le décodage JSON
            retour = Regex.Replace(retour, @"\t|\n|\r", "");

            // Tabs, newlines and carriage returns have already been stripped here, so the JSON is
            // read as a single line.
            var customerResult = JsonConvert.DeserializeObject<VelmetiaII_CustomerResult>(retour);

            // Only the first customer of the list is used, and an empty list also ends in null.
            if (customerResult.CustomerList.Count > 0)
            {
                // A fresh Customer is built instead of returning customerTemp: Id is parsed from
                // the returned Reference, while Reference keeps the code the caller asked for.
                Customer customerTemp = customerResult.CustomerList.First();
                Customer customer = new Customer
                {
                    Id = Convert.ToInt32(customerTemp.Reference),
                    Civility = customerTemp.Civility,
                    CreatedAt = customerTemp.CreatedAt,
                    Email = customerTemp.Email,
                    Firstname = customerTemp.Firstname,
                    Lastname = customerTemp.Lastname,
                    Mobile = customerTemp.Mobile,
                    Reference = customerReference,
                    Phone = customerTemp.Phone,
                    Birthday = customerTemp.Birthday,
                    AddressList = new List<Address>()
                };
                // Without returned addresses the customer keeps the empty list set above, never
                // null.
                if (customerTemp.AddressList != null && customerTemp.AddressList.Count > 0)
                {

                    // Each address is copied field by field into a new Address.
                    customer.AddressList = customerTemp.AddressList.Select(a => new Address
                    {
                        City = a.City,
                        Country = a.Country,
                        Line1 = a.Line1,
                        Line2 = a.Line2,
                        Line3 = a.Line3,
                        Line4 = a.Line4,
                        Zipcode = a.Zipcode
                    }).ToList();
                }

                // The result always has an AddressList, either mapped or empty.
                return customer;
            }
            // Reached when the decoded customer list is empty.
            return null;
        }

        /// <summary>
        /// envoi vers la caisse de la commande
        /// </summary>
        /// <param name="cart">Panier</param>
        /// <param name="paid">indique si la commande est payée</param>
        /// <returns>barcode</returns>
        public string Send(Cart cart, bool paid)
        {
            // initialisation de l'objet jSON
            var lines = new Dictionary<string, object>();
            // Line keys are the strings "1", "2", … in send order, and a menu's separate lines
            // take the numbers right after the menu line.
            int lineNumber = 1;

            // The order date and time sent below come from the repository's current date, while
            // the order number further down uses the machine clock.
            DateTime currVisualDateTime = Repository.Instance.GetCurrentDate();

            // ordracc
            // 0 -> sur place
            // 100 -> emporté
            int ordracc = (cart.ConsumptionChoice == "onspot") ? 0 : 100;

            foreach (Product product in cart.ProductList)
            {
                // Apostrophes become spaces, and any custom content is appended upper-cased after
                // ", ", so "Café" with "extra" gives "Café, EXTRA".
                string productName = (!string.IsNullOrEmpty(product.CustomContent)) ? product.Name.Replace("'"," ") + ", " + product.CustomContent.ToUpper() : product.Name.Replace("'", " ");

                // A product collected later carries this marker in its label, and the whole label
                // is upper-cased when sent.
                if (product.IsFetchedLater == true)
                {
                    productName += " REMIS PLUS TARD";
                }

                // For a menu, excludedProductAmount adds the excluded items (BasePriceTax × menu
                // qty × item qty when there is no extra total, else PriceExtraTotal × menu qty)
                // and the items taxed at another non-zero rate. For example, menu qty 2 with one
                // excluded item at BasePriceTax 1.50 and qty 1 gives 3.00. A menu Amount of 20
                // then yields a menu unit price of (20 − 3) / 2 = 8.5.
                if (product.IsMenu)
                {
                    // calcul différence de prix pour les produits exclus de la composition du menu
                    decimal excludedProductAmount = product.ProductList.Where(p => p.ExcludeFromComposition.HasValue && p.ExcludeFromComposition.Value == true)
                        .Sum(p => p.BasePriceTax > 0 && p.PriceExtraTotal == 0 ? (p.BasePriceTax ?? 0M) * product.Quantity * p.Quantity : p.PriceExtraTotal * product.Quantity);

                    // plus la différence de prix pour les produits de TVA différente
                    excludedProductAmount += product.ProductList.Where(p => p.ExcludeFromComposition != true && product.Tax.Rate != p.Tax.Rate && p.Tax.Rate > 0 && product.Tax.Rate > 0 && (p.PriceExtraTotal > 0 || (p.BasePriceTax > 0)))
                        .Sum(p => p.BasePriceTax > 0 ? (p.BasePriceTax ?? 0M) * product.Quantity * p.Quantity : (p.PriceExtraTotal == 0 ? p.Price : p.PriceExtraTotal) * product.Quantity);


                    // Components that stay inside the menu go here and are sent as the menu line's
                    // prodSup.
                    var productVsProductList = new Dictionary<string, object>();
                    // Components moved out of the menu are gathered here and added as top-level
                    // lines after the menu line.
                    List<object> productVsProductIdList = new List<object>();

                    // Numbering of components restarts at 1 for each menu.
                    int productVsProductLineNumber = 1;
                    foreach (Product menuProduct in product.ProductList)
                    {
                        // Component labels follow the same apostrophe and custom-content rules as
                        // the product label.
                        string menuProductName = (!string.IsNullOrEmpty(menuProduct.CustomContent)) ? menuProduct.Name.Replace("'", " ") + ", " + menuProduct.CustomContent.ToUpper() : menuProduct.Name.Replace("'", " ");

                        if (menuProduct.IsFetchedLater == true)
                        {
                            menuProductName += " REMIS PLUS TARD";
                        }
                        
                        // s'il s'agit d'un produit exclus du menu
                        // ou d'un produit de TVA différente de celle du menu
                        if(menuProduct.ExcludeFromComposition == true 
                            || (menuProduct.Tax.Rate != product.Tax.Rate && menuProduct.Tax.Rate > 0 && product.Tax.Rate > 0 && (menuProduct.PriceExtraTotal > 0 || menuProduct.BasePriceTax > 0)))
                        {
                            // Excluded components and components taxed at a different non-zero
                            // rate with a price get their own line. Its unit price is BasePriceTax
                            // when there is no extra total, otherwise PriceExtraTotal divided by
                            // the component quantity. For example, an extra total of 3.00 for qty
                            // 2 gives 1.50.
                            decimal ttcAmountUnit =
                                    menuProduct.PriceExtraTotal == 0 && menuProduct.BasePriceTax != null
                                        ? menuProduct.BasePriceTax.Value
                                        : (menuProduct.Quantity > 0 ? ((menuProduct.PriceExtraTotal / menuProduct.Quantity)) : 0M);

                            // The quantity is menu qty × component qty, so a menu of 2 with a
                            // component of qty 1 sends 2, and the label is prefixed with "-->".
                            productVsProductIdList.Add(new
                            {
                                qte = product.Quantity * menuProduct.Quantity,
                                ttc = menuProduct.Quantity > 0 ? ttcAmountUnit.ToString().Replace(",",".") : "0",
                                prc = "0",
                                taxrate = (menuProduct.Tax.Rate * 100).ToString().Replace(",","."),
                                prodID = menuProduct.Reference,
                                libelle = "-->" + Encoding.UTF8.GetString(Encoding.GetEncoding("ISO-8859-8").GetBytes(menuProductName)).ToUpper(),
                                taxrate_PAEmp = (menuProduct.TakeAwayTax.Rate * 100).ToString().Replace(",", "."),
                                ordracc,
                                codeArticleSW = "0",
                                CodeFamilleCaisse = "0",
                                CodeSousFamilleCaisse = "0"
                            });
                            // Such a component is not repeated inside prodSup.
                            continue;
                        }

                        // Labels go through an ISO-8859-8 byte encoding read back as UTF-8, then
                        // are upper-cased, as for every label sent to the register.
                        string newMenuProductName = Encoding.UTF8.GetString(Encoding.GetEncoding("ISO-8859-8").GetBytes(menuProductName)).ToUpper();

                        // si c'est produit avec remplacement affiche le libellé avec '(+1)' devant + ligne suplémentaire pour le remplacement
                        decimal newMenuProductNameUnitPrice;
                        // quantity starts as the cart quantity and may be reduced to the extra
                        // part when the component exceeds its menu default.
                        int quantity = menuProduct.Quantity;
                        // A component at exactly its menu default quantity keeps its label with no
                        // prefix.
                        if (menuProduct.MenuDefaultQuantity != menuProduct.Quantity)
                        {
                            // Above the default, the component is split into one line at the
                            // default quantity and a second line with the surplus. For example,
                            // default 1 and quantity 3 give a first line of qte 1 and a second of
                            // qte 2.
                            if (menuProduct.Quantity > menuProduct.MenuDefaultQuantity)
                            {
                                // The first line's unit price is Amount / Quantity, rounded to six
                                // decimals, and 0 when Quantity is 0.
                                decimal replacementUnitPrice = Math.Round(menuProduct.Quantity > 0 ? menuProduct.Amount / menuProduct.Quantity : 0M, 6);
                                // A percentage voucher lowers the unit price by its value, so 10
                                // multiplies it by 0.9.
                                if (cart.SelectedVoucher != null && cart.SelectedVoucher.ValueType == "percentage")
                                {
                                    replacementUnitPrice = Math.Round((menuProduct.Quantity > 0 ? menuProduct.Amount / menuProduct.Quantity : 0M) * (1 - (cart.SelectedVoucher.Value.Value) / 100), 6);
                                }

                                // This entry takes the current component number, and the surplus
                                // line below takes the next one.
                                productVsProductList.Add(productVsProductLineNumber.ToString(), new
                                {
                                    typLigne = "commande"
                                    , ID = menuProduct.Reference
                                    , ref_art = newMenuProductName
                                    , qte = menuProduct.MenuDefaultQuantity
                                    , asservissement = "0"
                                    , offert = "1"
                                    , tvaMtHt = menuProduct.BasePriceTax != null ? menuProduct.BasePriceTax.ToString().Replace(",", ".") : "0" // n'est pas pris en compte
                                    , puTTC = replacementUnitPrice.ToString().Replace(",", ".")
                                    , taux = (menuProduct.Tax.Rate * 100).ToString().Replace(",", ".")
                                    , date_dem = ""
                                    , codeSousMenu = ""
                                });

                                // The cart's product is left unchanged, and only the quantity sent
                                // on the next line changes.
                                productVsProductLineNumber++;
                                // The extra quantity above the menu default goes out on the
                                // second line; the cart's product keeps its quantity.
                                quantity = menuProduct.Quantity - menuProduct.MenuDefaultQuantity.Value;

                                // The surplus line is marked with "-->" like other changed
                                // components.
                                newMenuProductName = "-->" + newMenuProductName;
                            }
                            else if (menuProduct.Quantity > 1)
                            {
                                // Below the default but above 1, the label is only prefixed.
                                newMenuProductName = "-->" + newMenuProductName;
                            }
                            else if (menuProduct.Quantity == 0)
                            {
                                // A quantity of 0 marks a removed component, sent as "-->SANS"
                                // followed by its name.
                                newMenuProductName = "-->SANS " + newMenuProductName;
                            }
                            else
                            {
                                // The remaining case below the default, such as quantity 1, is
                                // also just prefixed.
                                newMenuProductName = "-->" + newMenuProductName;
                            }
                        }

                        // The unit price spreads PriceExtraTotal over the quantity actually sent,
                        // so for the split example an extra total of 4.00 over the surplus 2 gives
                        // 2. It is 0 when that quantity is 0.
                        newMenuProductNameUnitPrice = Math.Round(quantity > 0 ? menuProduct.PriceExtraTotal / quantity : 0M, 6);
                        // The same percentage voucher reduction applies to this line as to the
                        // default-quantity line.
                        if (cart.SelectedVoucher != null && cart.SelectedVoucher.ValueType == "percentage")
                        {
                            // Rounding to six decimals happens after the reduction.
                            newMenuProductNameUnitPrice = Math.Round((quantity > 0 ? menuProduct.PriceExtraTotal / quantity : 0M) * (1 - (cart.SelectedVoucher.Value.Value) / 100), 6);
                        }

                        // Every kept component is sent with offert "1", and decimal commas are
                        // turned into points so the register reads numbers the same way under any
                        // culture.
                        productVsProductList.Add(productVsProductLineNumber.ToString(), new
                        {
                            typLigne = "commande"
                            , ID = menuProduct.Reference
                            , ref_art = newMenuProductName
                            , qte = quantity
                            , asservissement = "0"
                            , offert = "1"
                            , tvaMtHt = menuProduct.BasePriceTax != null ? menuProduct.BasePriceTax.ToString().Replace(",", ".") : "0" // n'est pas pris en compte
                            , puTTC = newMenuProductNameUnitPrice.ToString().Replace(",", ".")
                            , taux = (menuProduct.Tax.Rate * 100).ToString().Replace(",", ".")
                            , date_dem = ""
                            , codeSousMenu = ""
                        });

                        // The counter moves on after every kept component, so keys inside prodSup
                        // stay unique.
                        productVsProductLineNumber++;
                    }

                    // The menu line's unit price is (Amount − excludedProductAmount) / Quantity
                    // with no rounding, and tax rates are sent multiplied by 100.
                    lines.Add(lineNumber.ToString(), new
                    {
                        qte = product.Quantity,
                        ttc = ((product.Amount - excludedProductAmount) / product.Quantity).ToString().Replace(",", "."),
                        prc = "0",
                        taxrate = (product.Tax.Rate * 100).ToString().Replace(",","."),
                        prodID = product.Reference,
                        libelle = Encoding.UTF8.GetString(Encoding.GetEncoding("ISO-8859-8").GetBytes(productName)).ToUpper(),
                        taxrate_PAEmp = (product.TakeAwayTax.Rate * 100).ToString().Replace(",", "."),
                        ordracc,
                        codeArticleSW = "0",
                        CodeFamilleCaisse = "0",
                        CodeSousFamilleCaisse = "0",
                        prodSup = productVsProductList
                    });

                    // The components taken out of the menu follow directly under the menu line.
                    lineNumber ++;
                    // They are added in the order they appeared in the menu.
                    foreach (var productVsProductId in productVsProductIdList)
                    {
                        // Each one gets its own top-level key, continuing the order's numbering.
                        lines.Add(lineNumber.ToString(), productVsProductId);

                        // Numbering continues across products, so keys never collide.
                        lineNumber++;
                    }
                }
                else
                {
                    // A plain product's unit price is Amount / Quantity rounded to six decimals,
                    // so 7.00 for 2 gives 3.5.
                    decimal ttcAmountUnit = Math.Round(product.Amount / product.Quantity, 6);
                    // Plain products send the same fields as a menu line, without prodSup.
                    lines.Add(lineNumber.ToString(), new
                    {
                        qte = product.Quantity,
                        ttc = ttcAmountUnit.ToString().Replace(",", "."),
                        prc = "0",
                        taxrate = (product.Tax.Rate * 100).ToString().Replace(",", "."),
                        prodID = product.Reference,
                        libelle = Encoding.UTF8.GetString(Encoding.GetEncoding("ISO-8859-8").GetBytes(productName)).ToUpper(),
                        taxrate_PAEmp = (product.TakeAwayTax.Rate * 100).ToString().Replace(",", "."),
                        ordracc,
                        codeArticleSW = "0",
                        CodeFamilleCaisse = "0",
                        CodeSousFamilleCaisse = "0"
                    });
                    // One key per plain product.
                    lineNumber++;
                }
            }

            // An ExpandoObject lets the register's field names be added as properties, which
            // Json.NET serializes as JSON fields.
            dynamic velmetia_commande = new ExpandoObject();

            // The numbered lines become lignesDocument.
            velmetia_commande.lignesDocument = lines;

            // identifiant de la commande
            velmetia_commande.velmetia_commande_numcommande = DateTime.Now.ToString("yyyyMMddHHmmssff");

            // informations commande
            velmetia_commande.velmetia_commande_datecommande = currVisualDateTime.ToString("yyyyMMdd");
            // Date and time use the repository date read at the start, in the compact formats the
            // register reads.
            velmetia_commande.velmetia_commande_heure = currVisualDateTime.ToString("HHmmss");
            // With no delivery time chosen (DateTime.MinValue), the delay is sent as an empty
            // string.
            velmetia_commande.velmetia_commande_delai = cart.DeliverySelected != DateTime.MinValue ? cart.DeliverySelected.ToString("yyyyMMddHHmmss") : "";
            // The POS and site identifiers come from configuration.
            velmetia_commande.velmetia_commande_identifiantposteprisecommande = _param.CS_POS;
            velmetia_commande.velmetia_commande_identifiantsitekezia = _param.CS_BEC;
            // Every choice other than "onspot", booking included, is labelled "EMPORTE" here, in
            // line with ordracc above.
            velmetia_commande.velmetia_commande_nomclientlivraison = cart.ConsumptionChoice == "onspot" ? "SUR PLACE" : "EMPORTE";
            // The deposit equals the full cart amount only when the order is paid; otherwise it is
            // "0".
            velmetia_commande.velmetia_commande_montantaccompteverse = paid ? cart.Amount.ToString().Replace(",",".") : "0";
            // Synchro is "1" only when HUBOS_ORDER_STATE is "9".
            velmetia_commande.Velmetia_Commande_Synchro = _param.HUBOS_ORDER_STATE == "9" ? "1" : "0";

            // Ajout des infos du client si la commande avec le modèle reservation 
            if (cart.ConsumptionChoice == "booking" && cart.PaymentInfo != null && cart.PaymentInfo.GetValueOrDefault("BookingName") != null && cart.PaymentInfo.GetValueOrDefault("BookingPhone") != null)
            {
                // A booking needs both a name and a phone in PaymentInfo, and they are joined with
                // a space in the note.
                velmetia_commande.velmetia_commande_nota = cart.PaymentInfo["BookingName"] + " " + cart.PaymentInfo["BookingPhone"];
            }

            // Without a customer, placeholder name, email and code "0" are sent.
            if (cart.Customer == null)
            {
                velmetia_commande.velmetia_commande_nomclient = "ANONYME";
                velmetia_commande.velmetia_commande_emailclient = "UNKNOW@UNKNOWN.FR";
                velmetia_commande.velmetia_commande_codeclient = "0";
            }
            else
            {
                // A customer with no last name is named after the part of the email before "@".
                // Without an email either, the customer is named "ANONYME".
                velmetia_commande.velmetia_commande_nomclient = string.IsNullOrEmpty(cart.Customer.Lastname) ? (cart.Customer.Email?.Split('@')[0] ?? "ANONYME") : cart.Customer.Lastname;
                // The email is lower-cased, and a missing email stays null.
                velmetia_commande.velmetia_commande_emailclient = cart.Customer.Email?.ToLower(); ;
                // The customer code sent is the cart customer's Reference.
                velmetia_commande.velmetia_commande_codeclient = cart.Customer.Reference;
            }

            // jSON pour la caisse pour indiquer un trestle
            if (!string.IsNullOrEmpty(cart.TrestleNumber))
            {
                // A table number is sent with the "SP" prefix, so "12" becomes "SP12".
                velmetia_commande.Velmetia_Commande_Table = "SP" + cart.TrestleNumber;

                // et on écrase les informations clients
                if (cart.Customer == null)
                {
                    // Only an anonymous order with a table has its placeholders replaced by the
                    // table tag; a known customer keeps its own details.
                    velmetia_commande.velmetia_commande_nomclient = "SP" + cart.TrestleNumber;
                    velmetia_commande.velmetia_commande_emailclient = "SP" + cart.TrestleNumber + "@borne.com";
                    velmetia_commande.velmetia_commande_codeclient = "SP" + cart.TrestleNumber;
                }
            }

            // The register expects the payload shaped as velmetia_commande_0 → "1" → order.
            dynamic jsonCommande = new Dictionary<string, object>();
            // The order is stored under the key "1" inside the envelope.
            jsonCommande.Add("1", velmetia_commande);

            // The envelope is an anonymous object so that velmetia_commande_0 serializes as its
            // only field.
            var jsonFinal = new
                            {
                                velmetia_commande_0 = jsonCommande
                            };

            // This string is what the register receives and what debug mode logs.
            string jsonCommande2 = JsonConvert.SerializeObject(jsonFinal);

            // paramètres de connection à la caisse
            string CS_ServeurSQL = _param.CS_HOST;
            // The connection is set again here, with the same fixed port as in LoadCustomer.
            int CS_ServeurSQL_port = 4900;

            string CS_ServeurSQL_User = _param.CS_LOGIN;
            string CS_ServeurSQL_Password = _param.CS_PASSWORD;
            string CS_ServeurSQL_Database = _param.CS_DB;

            // This must come before KII_LanceActionVelmetia, which receives no connection values
            // itself.
            WL.c0_Main.setParmaConnexionVelmetia(
                          ref CS_ServeurSQL
                        , ref CS_ServeurSQL_port
                        , ref CS_ServeurSQL_User
                        , ref CS_ServeurSQL_Password
                        , ref CS_ServeurSQL_Database
                        );

            // action : intégration commande dans la caisse
            var action = new WL.cDLL_Item_OBJET_CommandeDetail();

            // PARAMETRES DE L'OBJET EN PROPRIETE ET PAS EN ARGUMENT
            var velmetia_paramObject = new WL.cVelmetiaParamRequete();
            // The order JSON is passed as a property of this object, not as a call argument.
            velmetia_paramObject.JsonObjetVelmetia = jsonCommande2;


            // informations complémentaires sur la stratégie de concordance du référentiel PDV-BEC
            string valeurActionCreation = WL.c0_Main.getValeurActionCreation();


            // Appel de la DLL
            var retour = Regex.Replace(WL.c0_Main.KII_LanceActionVelmetia(
                action
                , ref valeurActionCreation
                , velmetia_paramObject), @"\t|\n|\r", "");

            // decodage de la chaîne de retour : l'identifiant est fourni dans le champ velmetia_commande_id_velmetia
            string identifiant = Regex.Match(retour, "\"velmetia_commande_id_velmetia\":\"(.+?)\"").Groups[1].Value;


            // When general/debug is "1" in the local configuration, the register's id is replaced
            // by "0" and both the sent and returned JSON are logged.
            if (LocalConfig.Instance.Data["general"] != null && (!string.IsNullOrEmpty(LocalConfig.Instance.Data["general"]["debug"]) && LocalConfig.Instance.Data["general"]["debug"] == "1"))
            {
                // With id "0" the barcode below becomes 980000000000.
                identifiant = "0";

                // Logging happens after the register call, so the raw answer can be logged as
                // well.
                ServiceLog.Write(string.Format("velmetia json send {0}", jsonCommande2), false);
                ServiceLog.Write(string.Format("velmetia json return {0}", retour), false);
            }

            // The id is added to 980000000000, so id "1234" gives 980000001234.
            long barcode = 980000000000 + Convert.ToInt64(identifiant);

            // A trailing "0" brings the 12-digit number to 13 characters, as in "9800000012340".
            cart.BarCode = barcode.ToString() + "0"; // min length for barcode is 13
            // The reference keeps the id's last three characters, padded on the left with zeros,
            // so "1234" gives "B-234" and "7" gives "B-007".
            cart.Reference = $"B-{(identifiant.Length > 3 ? identifiant.Substring(identifiant.Length - 3, 3) : identifiant.PadLeft(3, '0'))}";
            // retour au client
            return barcode.ToString();
        }

        /// <summary>
        /// mise à jour du catalogue : non prise en charge pour Velmetia
        /// </summary>
        public void UpdateCatalog()
        {
            // The catalogue cannot be updated through this register, and any call throws
            // NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
