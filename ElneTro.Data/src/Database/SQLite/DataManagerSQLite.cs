/*
 * Manages an SQLite database through one Entity Framework Core context: it creates the database,
 * applies versioned update scripts, records the schema version, and seeds default settings,
 * allergens and optional demo data. The constructor builds the single DatabaseContext and hands it
 * to every query object, so those objects and the methods here share one change tracker and one
 * connection. Init is the entry point for creation. When the database cannot be reached, it calls
 * CreateDatabase, which migrates, runs the per-table scripts through CheckIntegrity and writes a
 * first version row. UpgradeDatabase and UpdateVersion rewrite the first version row, which
 * GetDatabaseVersion reads back. ImportData and LoadDemo insert rows through the query objects
 * rather than through the context directly.
 */
using Microsoft.EntityFrameworkCore;
using ElneTro.Common;
using ElneTro.Data.DAO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ElneTro.Data.Database.SQLite
{
    /// <summary>
    /// SQLite implementation of ADataManager. ConnectionString, ApplicationVersion, Tables,
    /// IsNewVersion and the query members such as Params and Cart are used but not declared in this
    /// class, so they belong to the base type.
    /// </summary>
    public class DataManagerSQLite : ADataManager
    {
        /// <summary>
        /// The one context for the manager's whole lifetime. It is created in the constructor and
        /// never replaced, so an entity tracked through one query object stays tracked for every
        /// other one. The tracker is only emptied at the end of LoadDemo.
        /// </summary>
        private readonly DatabaseContext _context;

        /// <summary>
        /// Does not create, migrate or check the database. Init must be called afterwards for that.
        /// applicationVersion is the text written into the version row on creation and after an
        /// upgrade.
        /// </summary>
        public DataManagerSQLite(string connectionString, string applicationVersion)
        {
            ConnectionString = connectionString;
            // CreateDatabase, UpgradeDatabase and UpdateVersion write this value into the version
            // row, and UpgradeDatabase also compares scripts against it when no row exists yet.
            ApplicationVersion = applicationVersion;

            // initialisation du context servant aux queries LINQ
            _context = new DatabaseContext(connectionString);

            // Every query object receives the same _context instance. A Category or Product object
            // created through one of them can therefore be referenced directly by another, as
            // LoadDemo does when it links products to categories and menus.
            Params = new Query.Params(_context);
            Cart = new Query.Cart(_context);
            Category = new Query.Category(_context);
            Product = new Query.Product(_context);
            Custom = new Query.Custom(_context);
            CustomValue = new Query.CustomValue(_context);
            Lang = new Query.Lang(_context);
            License = new Query.License(_context);
            Lock = new Query.Lock(_context);
            Menu = new Query.Menu(_context);
            MenuProduct = new Query.MenuProduct(_context);
            Allergen = new Query.Allergen(_context);
            Repository = new Query.Repository(_context);
            GroupedProduct = new Query.GroupedProduct(_context);
        }

        public override void Init()
        {
            // CanConnect is the only test of whether the database exists. When it returns true,
            // creation is skipped completely, so the table scripts and the version row are not
            // applied here. A failed creation stops here rather than leave a broken schema.
            if (!DatabaseExist() && !CreateDatabase())
            {
                // The exception carries only this fixed message. The underlying cause was already
                // written to the log by CreateDatabase, which caught it and returned false.
                throw new Error.DatabaseCreationException("La base de données n'a pas pu être créée.");
            }
        }

        public override bool DatabaseExist()
        {
            // CanConnect reports a connection that cannot be opened as false instead of throwing,
            // which is what lets Init read false as "not created yet".
            return _context.Database.CanConnect();
        }

        /// <summary>
        /// Returns true only when migration, every table script and the first version write all
        /// succeed. Any exception on the way is logged by its message and turned into false, so
        /// callers never see the exception type or stack.
        /// </summary>
        public override bool CreateDatabase()
        {
            try
            {
                // Migrate applies pending EF Core migrations and creates the database when it does
                // not exist, so the raw table scripts that follow run against an existing file.
                _context.Database.Migrate();

                // Runs every table script on the new database. A missing or failing script throws,
                // lands in the catch below and makes creation report false, even though the
                // migration has already been applied.
                CheckIntegrity();

                // si la base n'existe pas on met a jour la version
                if (_context.DatabaseVersion.FirstOrDefault() == null)
                {
                    // IsNew is written as false even for a brand new database. Among the methods
                    // here, only UpdateVersion can set it to true. UpdatedAt uses local time from
                    // DateTime.Now.
                    _context.DatabaseVersion.Add(new DatabaseVersion { UpdatedAt = DateTime.Now, Version = ApplicationVersion, IsNew = false });
                    _context.SaveChanges();
                }

                return true;
            }
            catch (Exception e)
            {
                // Only the message text is logged, not the stack trace or any inner exception.
                ServiceLog.Write(e.Message);
            }

            // Reached only through the catch above, because the try block returns true on success.
            return false;
        }
        public override string GetDatabaseVersion()
        {
            // Reads the first DatabaseVersion row. On an empty table FirstOrDefault yields null,
            // and the ?. turns that into a null result instead of a NullReferenceException.
            // UpgradeDatabase relies on this null to fall back to ApplicationVersion.
            return _context.DatabaseVersion.FirstOrDefault()?.Version;
        }

        /// <summary>
        /// Runs the update scripts in ascending version order, then sets the version row to
        /// ApplicationVersion whether or not any script ran. Nothing here starts a transaction or
        /// catches exceptions. A missing Update folder makes Directory.GetFiles throw before
        /// anything runs. A script that fails stops the loop, keeps the scripts already executed
        /// and skips the version write.
        /// </summary>
        public override void UpgradeDatabase()
        {
            // execution des fichiers de mise a jour
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "SQLite", "Script", "Update")).OrderBy(f => new Version(Path.GetFileNameWithoutExtension(f))))
            {
                // Files are sorted by System.Version parsed from the name, not by text: 1.9.sql
                // comes before 1.10.sql, whereas string order would put 1.10 first. OrderBy
                // computes every key on first enumeration, so one name that is not a version
                // string (at least two numeric parts) makes the Version constructor throw before
                // any script runs.
                string content = File.ReadAllText(file);
                // FileInfo supplies Name and Extension. Replace removes every occurrence of the
                // extension text from the name, so 1.2.3.sql becomes 1.2.3 before the comparison.
                var f = new FileInfo(file);
                // Only update scripts whose file name, with the extension removed, is a newer
                // version than the one the database holds (the application's if none) are run. The
                // file name must therefore be a version string, and an empty script is skipped
                // because there is nothing to execute.
                if (IsNewVersion(GetDatabaseVersion() ?? ApplicationVersion, f.Name.Replace(f.Extension, "")) && !string.IsNullOrEmpty(content))
                {
                    // The whole file content is sent as one raw command. GetDatabaseVersion is
                    // queried again on every pass, but this method rewrites the version row only
                    // after the loop. Each file is therefore compared with the version stored when
                    // the upgrade began, unless a script changes that row itself.
                    _context.Database.ExecuteSqlRaw(content);
                }
            }

            // mise a jour de la version en base
            var version = _context.DatabaseVersion.FirstOrDefault();
            // Same upsert as UpdateVersion, except that Version is overwritten with
            // ApplicationVersion and IsNew is reset to false. The row is tracked by the context,
            // so assigning its properties is enough for SaveChanges to write them.
            if (version != null)
            {
                version.UpdatedAt = DateTime.Now;
                version.Version = ApplicationVersion;
                version.IsNew = false;
            }
            else
            {
                // An empty version table gets its first row here, so once SaveChanges succeeds,
                // GetDatabaseVersion returns ApplicationVersion.
                version = new DatabaseVersion { UpdatedAt = DateTime.Now, Version = ApplicationVersion, IsNew = false };
                _context.DatabaseVersion.Add(version);
            }

            // One SaveChanges writes either the changes to the tracked row or the new row,
            // whichever branch ran.
            _context.SaveChanges();
        }

        /// <summary>
        /// Stamps the version row with the current time and the given IsNew flag but leaves Version
        /// unchanged. ApplicationVersion is written only when no row exists yet. Example: a row
        /// holding 1.0, with the application at 2.0, still reads 1.0 after UpdateVersion(true), now
        /// with IsNew true.
        /// </summary>
        public override void UpdateVersion(bool isNew)
        {
            // mise a jour de la version en base
            var version = _context.DatabaseVersion.FirstOrDefault();
            if (version != null)
            {
                version.UpdatedAt = DateTime.Now;
                version.IsNew = isNew;
            }
            else
            {
                version = new DatabaseVersion { UpdatedAt = DateTime.Now, Version = ApplicationVersion, IsNew = isNew };
                _context.DatabaseVersion.Add(version);
            }

            _context.SaveChanges();
        }

        /// <summary>
        /// Inserts the default settings, then the allergen list, one item at a time through
        /// Params.Create and Allergen.Create. Nothing here checks whether a key or an allergen
        /// already exists. Any exception is rethrown as a plain Exception whose text is "SQLITE
        /// ERROR : " followed by the original message. The original exception is not attached as
        /// inner exception, so its type and stack are not passed on.
        /// </summary>
        public override void ImportData()
        {
            try
            {
                // Each entry holds a key, a default value and a French description. Every value is
                // text: numeric and boolean settings are stored as strings such as "0", "1", "9"
                // or "false", PRINTER_TEMPLATE holds bracketed tags, and SCHEDULE holds a JSON
                // object with WorkedHour, ClosedDay and ExceptionalClosureList.
                var collectionOfParams = new List<Params>
                {
                    new Params{Key="CS_HOST",Value="",Description="Hôte client"},
                    new Params{Key="CS_LOGIN",Value="Admin",Description="Identifiant sur le réseau de la boutique"},
                    new Params{Key="CS_PASSWORD",Value="",Description="Mot de passe sur le réseau de la boutique"},
                    new Params{Key="CS_DB",Value="VelmetiaII",Description="Nom de la base de donnée de la caisse"},
                    new Params{Key="CS_PAYMENT_CARD",Value="0",Description="Type de paiement par carte"},
                    new Params{Key="CS_PAYMENT_DIF",Value="0",Description="Type de paiement dif"},
                    new Params{Key="CS_SELLER",Value="0",Description="Nom ou numéro du vendeur dans la boutique"},
                    new Params{Key="CS_TYPE",Value="KEZIAII",Description="Type ou nom du POS"},
                    new Params{Key="CS_POS",Value="",Description="Id de POS"},
                    new Params{Key="CS_BEC",Value="",Description="Id du site"},
                    new Params{Key="CS_TAX_20",Value="1",Description="Numéro de la taxe 20%"},
                    new Params{Key="CS_TAX_10",Value="2",Description="Numéro de la taxe 10%"},
                    new Params{Key="CS_TAX_7",Value="3",Description="Numéro de la taxe 7%"},
                    new Params{Key="CS_TAX_5",Value="4",Description="Numéro de la taxe 5%"},
                    new Params{Key="CS_API_URL",Value="",Description="Adresse API"},
                    new Params{Key="CS_API_LOGIN",Value="",Description="Identifiant API"},
                    new Params{Key="CS_API_PASSWORD",Value="",Description="Mot de passe API"},
                    new Params{Key="HUBOS_LICENSE",Value="",Description="License utilisée sur HUBOS"},
                    new Params{Key="HUBOS_LOGIN",Value="",Description="Identifiant pour se connecter à HUBOS"},
                    new Params{Key="HUBOS_PASSWORD",Value="",Description="Mot de passe pour se connecter à HUBOS"},
                    new Params{Key="HUBOS_SHOP",Value="",Description="Type de système de vente utilisé sur HUBOS"},
                    new Params{Key="HUBOS_TERMINAL",Value="",Description="Type de terminal utilisé sur HUBOS"},
                    new Params{Key="HUBOS_URL",Value="https://api.orderhub.example",Description="Adresse URL de HUBOS"},
                    new Params{Key="HUBOS_ORDER_STATE",Value="8",Description="Etat de commande par défaut envoyé à HUBOS"},
                    new Params{Key="PRINTER_PORT",Value="COM4",Description="Port de l'imprimante"},
                    new Params{Key="PRINTER_SPEED",Value="115200",Description="Vitesse d'impression de l'imprimante"},
                    new Params{Key="PRINTER_TEMPLATE",Value="[img]ticket.bmp[rc][br][rc][pl][date][rc][br][rc][h1][shop][rc][br][rc][h0][ticket][rc][br][rc][code128][rc][br][rc][h2]* COMMANDE *[rc][cart][br][rc][h2]*** TOTAL ***[rc][br][rc][h3][total] Euros[rc][br][rc][qrcode][website][rc][br][rc][br][rc]",Description="Format du ticket"},
                    new Params{Key="PRINTER_TEMPLATE_TOP",Value="",Description="En-tête du ticket"},
                    new Params{Key="PRINTER_TEMPLATE_BOTTOM",Value="",Description="Pied du ticket"},
                    new Params{Key="PRINTER_TEMPLATE_ERROR",Value="[img]ticket.bmp[rc][br][rc][pl][date][rc][br][rc][h1][shop][rc][br][rc][br][rc][h2]* COMMANDE ANNULEE *[rc]",Description="Format du ticket d'erreur"},
                    new Params{Key="PRINTER_TYPE",Value="SAM4S",Description="Type ou nom de l'imprimante"},
                    new Params{Key="PRINTER_WRITE_TAX",Value="false",Description="Indique si le TVA doit oui ou non être imprimée"},
                    new Params{Key="TICKETAPI_USERNAME",Value="",Description="Login API démat tickets"},
                    new Params{Key="TICKETAPI_PASSWORD",Value="",Description="Mot de passe API démat tickets"},
                    new Params{Key="TER_NUMBER",Value="1",Description="Numéro du terminal"},
                    new Params{Key="TER_PORT",Value="192.168.1.1:8888",Description="Port du terminal"},
                    new Params{Key="TER_TYPE",Value="NEPTING",Description="Type ou nom du terminal"},
                    new Params{Key="PREPARATION_TIME",Value="0",Description="Support des temps de préparation"},
                    new Params{Key="SCHEDULE",Value="{\"WorkedHour\":10,\"ClosedDay\":[0,6],\"ExceptionalClosureList\":[]}",Description="Planning global"},
                    new Params{Key="PAYMENT_CASH_DISABLED",Value="0",Description="Désactive le paiement comptoir"},
                    new Params{Key="PAYMENT_TPE_DISABLED",Value="0",Description="Désactive le paiement TPE"},
                    new Params{Key="CONSUMPTION_CHOICE",Value="1",Description="Active le support des lieux de consommation"},
                    new Params{Key="CONSUMPTION_CHOICE_DEFAULT",Value="",Description="Lieu de consommation par défaut"},
                    new Params{Key="CONSUMPTION_HOT_CHOICE",Value="0",Description="Choix du lieu de consommation à chaud"},
                    new Params{Key="DRAGANDDROP",Value="0",Description="Active le support du drag & drop"},
                    new Params{Key="TRESTLE_MANAGEMENT",Value="0",Description="Choisis le type de gestion de chevalet"},
                    new Params{Key="TRESTLE_ONLYONSPOT",Value="0",Description="Chevalet uniquement sur place"},
                    new Params{Key="TRESTLE_BIPPER",Value="0",Description="Chevalets Mode Bipper"},
                    new Params{Key="PRODUCT_BY_PAGE",Value="9",Description="Nombre de produits affichés sur une page"},
                    new Params{Key="CATEGORY_BY_PAGE",Value="9",Description="Nombre de catégories affichées sur une page"},
                    new Params{Key="ADS_TIME",Value="1",Description="Nombre de minutes avant l'apparition de la pub"},
                    new Params{Key="PRODUCTS_DESC_REQUIRED",Value="0",Description="Permet d'afficher les descriptions lors de clic sur le produit"},
                };

                // Adresse HTTP de la pub
                var sharedFolderRoot = LocalConfig.Instance.Data["general"]["sharedFolderRoot"];
                // ADS_ADDRESS is the only default computed at run time, and it is added between
                // the two fixed blocks so the list order stays as declared. The value comes from
                // the sharedFolderRoot entry of the general section of the local configuration.
                // Every backslash is turned into a forward slash and file: is put in front.
                // Example: a root of D:\Share becomes file:D:/Share/ads/pub.html.
                if (sharedFolderRoot != null)
                {
                    // adresse propocole file du dossier partagée /ads/pub.html
                    collectionOfParams.Add(new Params { Key = "ADS_ADDRESS", Value = $"file:{sharedFolderRoot.Replace('\\', '/')}/ads/pub.html", Description = "Adresse HTTP de la pub" });
                }
                else
                {
                    // Without a configured root, the key is still created with an empty value, so
                    // the setting exists in both cases.
                    collectionOfParams.Add(new Params { Key = "ADS_ADDRESS", Value = "", Description = "Adresse HTTP de la pub" });
                }

                // The second fixed block is appended after ADS_ADDRESS. AddRange keeps its order,
                // so the final list is the first block, then ADS_ADDRESS, then this block.
                collectionOfParams.AddRange(new List<Params>
                {
                    new Params{Key="DISPLAY_MODE_FRONT",Value="1",Description="Mode d'affichage du front"},
                    new Params{Key="DISPLAY_MODE_BACK",Value="1",Description="Mode d'affichage du back-office"},
                    new Params{Key="AUTO_MENU_STEPS",Value="1",Description="Active la continuation automatique des étapes du menu/composition"},
                    new Params{Key="STOCK",Value="0",Description="Active la gestion des stocks"},
                    new Params{Key="CUSTOMER_MANAGEMENT",Value="0",Description="Active le support des consommateurs"},
                    new Params{Key="DEV_MODE",Value="0",Description="Active le support du mode dév"},
                    new Params{Key="LOYALTY_REF",Value="",Description="Partenaire fidélité"},
                    new Params{Key="LOYALTY_LOGIN",Value="",Description="Identifiant API"},
                    new Params{Key="LOYALTY_PASSWORD",Value="",Description="Mot de passe API"},
                    new Params{Key="LOYALTY_ENTITY",Value="",Description="Identifiant du poste"},
                    new Params{Key="LOYALTY_SECRET",Value="<LOYALTY_CLIENT_SECRET>",Description="Secret Client"},
                    new Params{Key="LOYALTY_CLIENT",Value="<LOYALTY_CLIENT_ID>",Description="Client Id"},
                    new Params{Key="LOYALTY_GLOBALDISCOUNT_PRODUCTS",Value="",Description="Réf produit pour la remise globale"},
                    new Params{Key="LOYALTY_CUSTOMER_ADD",Value="0",Description="Active l'ajout des consommateurs"},
                    new Params{Key="LOYALTY_QRCODE",Value="0",Description="Active le QR code fidélité"},
                    new Params{Key="CGU",Value="",Description="CGU"},
                    new Params{Key="LOYALTY_RULES",Value="",Description="Règles de fidélité"},
                    new Params{Key="HOME_RETURN",Value="1",Description="Active le retour à l'accueil après l'ajout au panier d'un produit composé"},
                    new Params{Key="RESET_TIME",Value="2",Description="Temps avant reinitialisation"},
                    new Params{Key="MAINTENANCE",Value="0",Description="Active la maintenance de la borne"},
                    new Params{Key="AUTOMATIC_LAUNCH",Value="0",Description="Lancement automatique de ElneTro (Démarrage de la machine)"},
                    new Params{Key="LANGUAGE_VISIBILITY",Value="1",Description="Afficher la selection des langues"},
                    new Params{Key="COMPOSITION_DYNAMIC_PRICE",Value="0",Description="Afficher le prix dynamique des compositions"},
                    new Params{Key="FLAGSHIP_PRODUCT_PAGE",Value="0",Description="Afficher le prix dynamique des compositions"},
                    new Params{Key="SHOP_NAME",Value="",Description="Nom de l'enseigne commerciale"},
                    new Params{Key="WEBSITE_ADDRESS",Value="",Description="Adresse du site web"},
                    new Params{Key="COMPOSITION_DISPLAY_PRICE",Value="0",Description="Afficher le prix des produits d'une composition"},
                    new Params{Key="DARK_MODE",Value="0",Description="Activation du mode sombre"},
                    new Params{Key="MAINTENANCE_ADDRESS",Value="",Description="Adresse HTTP de l'image maintenance"},
                    new Params{Key="DISPLAY_RESUME", Value="1", Description="Afficher le résumé de la composition"},
                    new Params{Key="DESIGN", Value="", Description="Paramétrage couleurs"},
                    new Params{Key="THEME", Value="1", Description="Thème"},
                    new Params{Key="PRIMARY_COLOR", Value=" #FCE440", Description="Thème Bicouleur"},
                    new Params{Key="SECONDARY_COLOR", Value="Black", Description="Thème Bicouleur"},
                    new Params{Key="FONT", Value="1", Description="Police"},
                    new Params{Key="MAINTENANCE_SCHEDULE", Value="", Description="Planning du mode maintenance"},
                    new Params{Key="SHARED_FOLDER_ROOT", Value="", Description="Dossier partagé"},
                    new Params{Key="AUTOSWITCH_PRODUCT", Value="0", Description="Passage automatique au produit suivant"},
                });

                foreach (Params param in collectionOfParams)
                {
                    // One Create call per setting, in list order. A failure partway through throws
                    // to the catch below, and what was already stored depends on Create.
                    Params.Create(param);
                }

                // Fourteen allergens, each with a French name and a hexadecimal display colour.
                var allergenCollection = new List<Allergen>
                {
                    new Allergen{Name="Anhydride sulfureux et sulfites",Color="#570662"},
                    new Allergen{Name="Arachides",Color="#8f624a"},
                    new Allergen{Name="Céleri",Color="#0b9a3f"},
                    new Allergen{Name="Crustacés",Color="#0088cf"},
                    new Allergen{Name="Fruits à coques",Color="#e98bb2"},
                    new Allergen{Name="Gluten",Color="#d03713"},
                    new Allergen{Name="Graine de sésame",Color="#8d837b"},
                    new Allergen{Name="Lait",Color="#00bef2"},
                    new Allergen{Name="Lupin",Color="#c36520"},
                    new Allergen{Name="Mollusques",Color="#00b49d"},
                    new Allergen{Name="Moutarde",Color="#e4992c"},
                    new Allergen{Name="Oeufs",Color="#f8cf75"},
                    new Allergen{Name="Poissons",Color="#024d8b"},
                    new Allergen{Name="Soja",Color="#26622f"},
                };

                foreach (Allergen allergen in allergenCollection)
                {
                    // Created one by one in list order, after all the settings.
                    Allergen.Create(allergen);
                }

            }
            catch (Exception ex)
            {
                // Only ex.Message is kept in the new exception's text.
                throw new Exception("SQLITE ERROR : " + ex.Message);
            }
        }

        /// <summary>
        /// Seeds demo data in two independent parts. The first part creates categories, products,
        /// the links between them, one menu and its choices, and runs only when no category exists.
        /// The second part creates product customisations and runs only when Custom.Get returns
        /// none. Each part is skipped as a whole, so a database that has categories but no
        /// customisations still receives the customisations. The change tracker is cleared at the
        /// end in every case.
        /// </summary>
        public override void LoadDemo()
        {
            // Insertion de données test
            if (Category.GetAll().Count == 0)
            {
                // Six categories, all with State 1 and Position 0, distinguished by references
                // REF1 to REF6.
                var categories = new List<Category>();
                var category1 = new Category { Name = "Nos menus", State = 1, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, Reference = "REF1", Position = 0 };
                var category2 = new Category { Name = "Salades", State = 1, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, Reference = "REF2", Position = 0 };
                var category3 = new Category { Name = "Sandwichs", State = 1, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, Reference = "REF3", Position = 0 };
                var category4 = new Category { Name = "Desserts", State = 1, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, Reference = "REF4", Position = 0 };
                var category5 = new Category { Name = "Boissons", State = 1, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, Reference = "REF5", Position = 0 };
                var category6 = new Category { Name = "Petites Faims", State = 1, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, Reference = "REF6", Position = 0 };

                categories.Add(category1);
                categories.Add(category2);
                categories.Add(category3);
                categories.Add(category4);
                categories.Add(category5);
                categories.Add(category6);

                // Création des catégories
                foreach (var category in categories)
                {
                    // The categories are created before the links below, which refer to these same
                    // objects rather than to ids.
                    Category.Create(category);
                }

                // Produits
                var products = new List<Product>();

                // Every demo product has Price 5 and a TaxRate and TakeAwayTaxRate of 0.1M. Only
                // product1 has IsMenu true, and it is the product that receives the three menu
                // steps further down.
                var product1 = new Product { Reference = "101", Name = "Menu Maxi BestOf", Price = 5, State = 1, IsMenu = true, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var product2 = new Product { Reference = "102", Name = "Menu suprême de poulet tandoori", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var product3 = new Product { Reference = "103", Name = "Menu tagliatelles au saumon fumé", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var product4 = new Product { Reference = "104", Name = "Menu quiche Lorraine", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var product5 = new Product { Reference = "201", Name = "La salade basque", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var product6 = new Product { Reference = "202", Name = "La salade de légumes", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var product7 = new Product { Reference = "203", Name = "La salade italienne", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var product8 = new Product { Reference = "204", Name = "La salade tomates concombres", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var product9 = new Product { Reference = "205", Name = "La salade tomates Mozzarella", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var product10 = new Product { Reference = "301", Name = "Le sandwich charcuterie", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var product11 = new Product { Reference = "302", Name = "Le sandwich jambon tomates", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var product12 = new Product { Reference = "303", Name = "Le hamburger bacon", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var product13 = new Product { Reference = "401", Name = "Café", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var product14 = new Product { Reference = "402", Name = "Le donuts", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var product15 = new Product { Reference = "403", Name = "Le milkshake au chocolat", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var product16 = new Product { Reference = "404", Name = "Le muffin coeur fondant", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var product17 = new Product { Reference = "501", Name = "Coca Cola", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var product18 = new Product { Reference = "502", Name = "Oasis", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var product19 = new Product { Reference = "503", Name = "Perrier", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var product20 = new Product { Reference = "601", Name = "Les frites", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var product21 = new Product { Reference = "602", Name = "Les nuggets", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var product22 = new Product { Reference = "603", Name = "Le wrap poulet", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };

                products.Add(product1);
                products.Add(product2);
                products.Add(product3);
                products.Add(product4);
                products.Add(product5);
                products.Add(product6);
                products.Add(product7);
                products.Add(product8);
                products.Add(product9);
                products.Add(product10);
                products.Add(product11);
                products.Add(product12);
                products.Add(product13);
                products.Add(product14);
                products.Add(product15);
                products.Add(product16);
                products.Add(product17);
                products.Add(product18);
                products.Add(product19);
                products.Add(product20);
                products.Add(product21);
                products.Add(product22);

                // Création des produits
                foreach (var product in products)
                {
                    // Products are created before any link or menu refers to them.
                    Product.Create(product);
                }

                // Each link pairs a category object with a product object. There are 22 links over
                // the six categories, with 4, 5, 3, 4, 3 and 3 products in list order, and each
                // product appears once.
                var productsCategories = new List<ProductCategory>();

                // Création produis categories
                // Menu
                productsCategories.Add(new ProductCategory { Category = category1, Product = product1 });
                productsCategories.Add(new ProductCategory { Category = category1, Product = product2 });
                productsCategories.Add(new ProductCategory { Category = category1, Product = product3 });
                productsCategories.Add(new ProductCategory { Category = category1, Product = product4 });
                // Salades
                productsCategories.Add(new ProductCategory { Category = category2, Product = product5 });
                productsCategories.Add(new ProductCategory { Category = category2, Product = product6 });
                productsCategories.Add(new ProductCategory { Category = category2, Product = product7 });
                productsCategories.Add(new ProductCategory { Category = category2, Product = product8 });
                productsCategories.Add(new ProductCategory { Category = category2, Product = product9 });
                // Sandwichs
                productsCategories.Add(new ProductCategory { Category = category3, Product = product10 });
                productsCategories.Add(new ProductCategory { Category = category3, Product = product11 });
                productsCategories.Add(new ProductCategory { Category = category3, Product = product12 });
                // Desserts
                productsCategories.Add(new ProductCategory { Category = category4, Product = product13 });
                productsCategories.Add(new ProductCategory { Category = category4, Product = product14 });
                productsCategories.Add(new ProductCategory { Category = category4, Product = product15 });
                productsCategories.Add(new ProductCategory { Category = category4, Product = product16 });
                // Boissons
                productsCategories.Add(new ProductCategory { Category = category5, Product = product17 });
                productsCategories.Add(new ProductCategory { Category = category5, Product = product18 });
                productsCategories.Add(new ProductCategory { Category = category5, Product = product19 });
                // Petites faims
                productsCategories.Add(new ProductCategory { Category = category6, Product = product20 });
                productsCategories.Add(new ProductCategory { Category = category6, Product = product21 });
                productsCategories.Add(new ProductCategory { Category = category6, Product = product22 });

                // The whole link list goes through a single call instead of one Create per link.
                Product.CreateProductCategory(productsCategories);

                // Menu
                var menus = new List<Menu>();

                // Three steps, all attached to product1, ordered by Position 1 to 3: burger, side,
                // drink.
                menus.Add(new Menu { Title = "Choisissez votre burger", Position = 1, Product = product1 });
                menus.Add(new Menu { Title = "Choisissez votre accompagnement", Position = 2, Product = product1 });
                menus.Add(new Menu { Title = "Choisissez votre boisson", Position = 3, Product = product1 });

                // Creation des menus
                foreach (var menu in menus)
                {
                    // The menus are created before the MenuProduct rows below, which point at
                    // them.
                    Menu.Create(menu);
                }

                // Ajout des composants au menu
                var menuProducts = new List<MenuProduct>
                {
                    new MenuProduct{MenuId = 1,Product=product10,PriceExtra=0},

                    new MenuProduct{MenuId = 1,Product=product11,PriceExtra =0},
                    new MenuProduct{MenuId = 1,Product=product12,PriceExtra =0},

                    new MenuProduct{MenuId = 2,Product=product20,PriceExtra =0},
                    new MenuProduct{MenuId = 2,Product=product21,PriceExtra =0},

                    new MenuProduct{MenuId = 2,Product=product22,PriceExtra =2.50M},

                    new MenuProduct{MenuId = 3,Product=product17,PriceExtra =0},
                    new MenuProduct{MenuId = 3,Product=product18,PriceExtra =0},
                    new MenuProduct{MenuId = 3,Product=product19,PriceExtra =0}
                };

                // Creation des composants des menus
                foreach (var menuProduct in menuProducts)
                {
                    // The MenuId values 1, 2 and 3 are literal ids, not references to the menu
                    // objects created above. Each choice reaches the intended step only when those
                    // three menus were stored with ids 1, 2 and 3 in that order. Step 2 gives
                    // product22 an extra price of 2.50, and every other choice adds 0.
                    MenuProduct.Create(menuProduct);
                }
            }

            // Personalisation de produit
            if (Custom.Get().Count == 0)
            {
                // Values are collected here and created only after both Custom rows exist.
                var customValues = new List<CustomValue>();

                // Create is called before any value is attached. Each CustomValue then holds a
                // reference to this Custom object.
                var custom = new Custom { Name = "Cuisson", State = 1, Type = 1, Required = false };
                Custom.Create(custom);
                customValues.Add(new CustomValue { Custom = custom, Name = "Saignant" });
                customValues.Add(new CustomValue { Custom = custom, Name = "Bleu" });
                customValues.Add(new CustomValue { Custom = custom, Name = "A point" });
                customValues.Add(new CustomValue { Custom = custom, Name = "Bien cuit" });

                // Reassigning the variable does not move the values already added, because they
                // keep the first object. Cuisson ends with four values and Epice with two.
                custom = new Custom { Name = "Epice", State = 1, Type = 1, Required = false };
                Custom.Create(custom);
                customValues.Add(new CustomValue { Custom = custom, Name = "HOT" });
                customValues.Add(new CustomValue { Custom = custom, Name = "Doux" });

                // Création des personalisation des produits
                foreach (var customValue in customValues)
                {
                    // One Create call per value, in the order added: the four cooking values
                    // first, then the two spice values.
                    CustomValue.Create(customValue);
                }
            }
            // The demo rows were made here with new, not read as proxies: once the context forgets
            // them, the next reads load their lists.
            _context.ChangeTracker.Clear();
        }

        /// <summary>
        /// Runs one SQL script per name in Tables, in the order Tables yields them, reading each
        /// file from disk on every call. A missing or unreadable file throws and stops the loop,
        /// and the scripts already run stay applied. Inside CreateDatabase that exception becomes a
        /// false result; a direct caller receives it unchanged.
        /// </summary>
        public override void CheckIntegrity()
        {
            // Vérification de la base de donnée .
            foreach (string asset in Tables)
            {
                // The path is built from the application base directory, and the file name is the
                // table name followed by ".sql".
                string script = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "SQLite", "Script", "Tables", $"{asset}.sql"));
                // Each script is sent whole as one raw command. Nothing here checks whether the
                // table already exists, so running this on an existing database depends entirely
                // on what the script text does.
                _context.Database.ExecuteSqlRaw(script);
            }
        }
    }
}
