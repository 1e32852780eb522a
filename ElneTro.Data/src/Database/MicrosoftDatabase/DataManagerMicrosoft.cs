/*
 * Manages a relational database through one Entity Framework Core context. The constructor builds
 * that context and hands it to every query helper, so they all read and write through the same
 * change tracker. Init creates the schema when no connection can be made: it migrates, runs the
 * per-table scripts through CheckIntegrity and seeds a version row. UpgradeDatabase later runs
 * versioned update scripts and then stamps that row with the application version. ImportData seeds
 * default parameters and allergens, and LoadDemo fills a sample catalogue only into empty tables.
 * Only the first row of the version table is ever read or updated here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElneTro.Common;
using ElneTro.Data.DAO;
using Microsoft.EntityFrameworkCore;

namespace ElneTro.Data.Database.MicrosoftDatabase
{
    /// <summary>
    /// Concrete data manager. It fills the query-helper properties and version-handling members of
    /// ADataManager with one Entity Framework context and SQL scripts read from the application's
    /// base directory.
    /// </summary>
    public class DataManagerMicrosoft : ADataManager
    {
        /// <summary>
        /// The one context behind every query helper the constructor creates. Entities tracked by
        /// one helper are visible to the others, and a SaveChanges call from any of them flushes
        /// every pending change.
        /// </summary>
        public readonly DatabaseContext _context;

        /// <summary>
        /// Builds the context and the query helpers in one pass, so the manager is usable as soon
        /// as construction ends. Building the context does not connect; the first connection
        /// happens in DatabaseExist or a later query.
        /// </summary>
        public DataManagerMicrosoft(string connectionString, string applicationVersion)
        {
            // The stored ConnectionString gets the multiple-active-result-sets option appended.
            // For example, "Server=x;Database=y" becomes
            // "Server=x;Database=y;MultipleActiveResultSets=true".
            ConnectionString = connectionString + ";MultipleActiveResultSets=true";
            ApplicationVersion = applicationVersion;

            // The context receives the connection string exactly as passed in, without the suffix
            // added to ConnectionString above.
            _context = new DatabaseContext(connectionString);

            // Every helper gets the same context instance. Creating them after the context is
            // built guarantees none of them holds a null context.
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

        /// <summary>
        /// Reports whether a database connection can be opened, which Init takes as proof that the
        /// database already exists.
        /// </summary>
        public override bool DatabaseExist()
        {
            // CanConnect returns false rather than throwing when the server or database can't be
            // reached. The null-conditional with a false fallback also turns a missing Database
            // facade into "does not exist".
            return _context.Database?.CanConnect() ?? false;
        }

        /// <summary>
        /// Creation is attempted only when DatabaseExist reports no connection. CreateDatabase
        /// handles its own errors, so the exception thrown here is the only sign of a failed
        /// creation.
        /// </summary>
        public override void Init()
        {
            // An existing database is neither migrated nor checked here; schema changes on an
            // installed kiosk come only through UpgradeDatabase.
            // A failed creation, written to the service log, stops here rather than leave a
            // broken schema.
            if (!DatabaseExist() && !CreateDatabase())
            {
                throw new Error.DatabaseCreationException("La base de données n'a pas pu être créée.");
            }
        }

        /// <summary>
        /// Brings the schema to the latest migration, runs the table scripts and seeds the version
        /// row. It returns true on success and false on any exception, so callers test the result
        /// instead of catching.
        /// </summary>
        public override bool CreateDatabase()
        {
            try
            {
                // Migrate creates the database if needed and applies pending migrations before the
                // raw table scripts run. The scripts therefore execute against a database that
                // already exists.
                _context.Database.Migrate();

                // Runs every table script listed in Tables. A missing script file or a failing
                // statement throws here and ends in the catch below, returning false.
                CheckIntegrity();

                // The version row is seeded only when the table is empty, so repeating creation on
                // a database that already has a version keeps the stored version. A new row takes
                // the running application's version with IsNew false.
                if(_context.DatabaseVersion.FirstOrDefault() == null)
                {
                    _context.DatabaseVersion.Add(new DatabaseVersion { UpdatedAt = DateTime.Now, Version = ApplicationVersion, IsNew = false });
                    _context.SaveChanges();
                }

                return true;
            }
            catch (Exception e)
            {
                // Only the exception message is logged; the stack trace and any inner exception
                // are not written.
                ServiceLog.Write(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns the version held by the first version row, or null when the table is empty.
        /// </summary>
        public override string GetDatabaseVersion()
        {
            // The null-conditional yields null instead of throwing on an empty table.
            // UpgradeDatabase relies on that null to fall back to the application version.
            return _context.DatabaseVersion.FirstOrDefault()?.Version;
        }

        /// <summary>
        /// Runs the update scripts newer than the stored version, then records the application
        /// version as current. The version row is stamped even when the script folder is absent or
        /// no script qualifies.
        /// </summary>
        public override void UpgradeDatabase()
        {
            // Without an Update folder under the base directory, the method skips straight to
            // stamping the version row.
            if (Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "MicrosoftDatabase", "Script", "Update")))
            {
                // The scripts run oldest first, by the version their file name holds.
                var files = Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "MicrosoftDatabase", "Script", "Update")).OrderBy(f => new Version(Path.GetFileNameWithoutExtension(f)));

                // Sorting by Version compares numerically, so 2.10.0 comes after 2.9.0, which a
                // plain string sort would not do. A file name that is not a valid version makes
                // the Version constructor throw when the foreach starts, before any script runs.
                foreach (var file in files)
                {
                    // Each script is read before the version test, so a file is opened even when
                    // it is skipped.
                    var query = File.ReadAllText(file);
                    var info = new FileInfo(file);
                    // The file name without its extension is the version the script belongs to,
                    // e.g. a file named 2.4.0.sql is compared as "2.4.0"; only scripts newer than
                    // the version the database holds (the application's if none) are executed.
                    if (ADataManager.IsNewVersion(GetDatabaseVersion() ?? ApplicationVersion, info.Name.Replace(info.Extension, "")))
                    {
                        // An empty script file is skipped; ExecuteSqlRaw is only handed non-empty
                        // text.
                        if (!string.IsNullOrEmpty(query))
                        {
                            // The stored version does not change between scripts, because the row
                            // is updated only after the loop. With a stored 2.3.0 and files 2.2.0,
                            // 2.4.0 and 2.5.0, the test is made against 2.3.0 each time, so 2.4.0
                            // runs and then 2.5.0. A script that throws stops the loop and leaves
                            // the version unchanged.
                            _context.Database.ExecuteSqlRaw(query);
                        }
                    }
                }
            }


            // The row is updated after all scripts, so the stored version moves to the application
            // version in one SaveChanges. IsNew is reset to false in both branches.
            var databaseVersion = _context.DatabaseVersion.FirstOrDefault();
            if (databaseVersion != null)
            {
                databaseVersion.UpdatedAt = DateTime.Now;
                databaseVersion.Version = ApplicationVersion;
                databaseVersion.IsNew = false;
            }
            else
            {
                databaseVersion = new DatabaseVersion { UpdatedAt = DateTime.Now, Version = ApplicationVersion, IsNew = false };
                _context.DatabaseVersion.Add(databaseVersion);
            }
            _context.SaveChanges();
        }

        /// <summary>
        /// Sets the IsNew flag and timestamp of the version row. An existing row keeps its stored
        /// version number; only a row created here takes ApplicationVersion.
        /// </summary>
        public override void UpdateVersion(bool isNew)
        {
            // When the table is empty, a row is added instead, so after SaveChanges there is
            // always a version row to read.
            var databaseVersion = _context.DatabaseVersion.FirstOrDefault();
            if (databaseVersion != null)
            {
                databaseVersion.UpdatedAt = DateTime.Now;
                databaseVersion.IsNew = isNew;
            }
            else
            {
                databaseVersion = new DatabaseVersion { UpdatedAt = DateTime.Now, Version = ApplicationVersion, IsNew = isNew };
                _context.DatabaseVersion.Add(databaseVersion);
            }
            _context.SaveChanges();
        }

        /// <summary>
        /// Seeds the default parameter set and the allergen list through the query helpers. All
        /// parameters are written first, then all allergens, each with its own Create call.
        /// </summary>
        public override void ImportData()
        {
            // Default parameter rows as key, value and description. Values are stored as strings
            // even when they hold numbers, flags or JSON, as with the schedule entry.
            var defaultParamList = new List<Params>
            {
                 new Params { Key = "CS_HOST", Value = "", Description = "Hôte client" },
                 new Params { Key = "CS_LOGIN", Value = "Admin", Description = "Identifiant sur le réseau de la boutique" },
                 new Params { Key = "CS_PASSWORD", Value = "", Description = "Mot de passe sur le réseau de la boutique" },
                 new Params { Key = "CS_DB", Value ="VelmetiaII", Description = "Nom de la base de donnée de la caisse" },
                 new Params { Key = "CS_PAYMENT_CARD", Value = "0", Description = "Type de paiement par carte" },
                 new Params { Key = "CS_PAYMENT_DIF", Value = "0", Description = "Type de paiement dif" },
                 new Params { Key = "CS_SELLER", Value = "0", Description = "Nom ou numéro du vendeur dans la boutique" },
                 new Params { Key = "CS_TYPE", Value = "KEZIAII", Description = "Type ou nom du POS" },
                 new Params { Key = "CS_POS", Value = "", Description = "Id de POS" },
                 new Params { Key = "CS_BEC", Value = "", Description = "Id du site" },
                 new Params { Key = "CS_TAX_20", Value = "1", Description = "Numéro de la taxe 20%" },
                 new Params { Key = "CS_TAX_10", Value = "2", Description = "Numéro de la taxe 10%" },
                 new Params { Key = "CS_TAX_7", Value = "3", Description = "Numéro de la taxe 7%" },
                 new Params { Key = "CS_TAX_5", Value = "4", Description = "Numéro de la taxe 5%" },
                 new Params { Key = "CS_API_URL", Value = "", Description = "Adresse API" },
                 new Params { Key = "CS_API_LOGIN", Value = "", Description = "Identifiant API" },
                 new Params { Key = "CS_API_PASSWORD", Value = "", Description = "Mot de passe API" },
                 new Params { Key = "HUBOS_LICENSE", Value = "", Description = "License utilisée sur HUBOS" },
                 new Params { Key = "HUBOS_LOGIN", Value = "", Description = "Identifiant pour se connecter à HUBOS" },
                 new Params { Key = "HUBOS_PASSWORD", Value = "", Description = "Mot de passe pour se connecter à HUBOS" },
                 new Params { Key = "HUBOS_SHOP", Value = "", Description = "Type de système de vente utilisé sur HUBOS" },
                 new Params { Key = "HUBOS_TERMINAL", Value = "", Description = "Type de terminal utilisé sur HUBOS" },
                 new Params { Key = "HUBOS_URL", Value = "https://api.keziacloud.fr", Description = "Adresse URL de HUBOS" },
                 new Params { Key = "HUBOS_ORDER_STATE", Value = "9", Description = "Etat de commande par défaut envoyé à HUBOS" },
                 new Params { Key = "PRINTER_PORT", Value = "COM4", Description = "Port de l'imprimante" },
                 new Params { Key = "PRINTER_SPEED", Value = "115200", Description = "Vitesse d'impression de l'imprimante" },
                 new Params { Key = "PRINTER_TEMPLATE", Value = "[img]ticket.bmp[rc][br][rc][pl][date][rc][br][rc][h1][shop][rc][br][rc][h0][ticket][rc][br][rc][code128][rc][br][rc][h2]* COMMANDE *[rc][cart][br][rc][h2]*** TOTAL ***[rc][br][rc][h3][total] Euros" +
                                                              "[rc][br][rc][qrcode][website][rc][br][rc][br][rc]", Description = "Format du ticket" },
                 new Params { Key = "PRINTER_TEMPLATE_TOP", Value = "", Description = "En-tête du ticket" },
                 new Params { Key = "PRINTER_TEMPLATE_BOTTOM", Value = "", Description = "Pied du ticket" },
                 new Params { Key = "PRINTER_TEMPLATE_ERROR", Value = "[img]ticket.bmp[rc][br][rc][pl][date][rc][br][rc][h1][shop][rc][br][rc][br][rc][h2]* COMMANDE ANNULEE *[rc]", Description = "Format du ticket d'erreur" },
                 new Params { Key = "PRINTER_TYPE", Value = "SAM4S", Description = "Type ou nom de l'imprimante" },
                 new Params { Key = "PRINTER_WRITE_TAX", Value = "false", Description = "Indique si le TVA doit oui ou non être imprimée" },
                 new Params { Key = "TICKETAPI_USERNAME", Value = "", Description = "Login API démat tickets" },
                 new Params { Key = "TICKETAPI_PASSWORD", Value = "", Description = "Mot de passe API démat tickets" },
                 new Params { Key = "TER_NUMBER", Value = "1", Description = "Numéro du terminal" },
                 new Params { Key = "TER_PORT", Value = "192.168.1.1:8888", Description = "Port du terminal" },
                 new Params { Key = "TER_TYPE", Value = "NEPTING", Description = "Type ou nom du terminal" },
                 new Params { Key = "PREPARATION_TIME", Value = "0", Description = "Support des temps de préparation" },
                 new Params { Key = "SCHEDULE", Value = "{\"WorkedHour\":10,\"ClosedDay\":[0,6],\"ExceptionalClosureList\":[]}", Description = "Planning global" },
                 new Params { Key = "PAYMENT_CASH_DISABLED", Value = "0", Description = "Désactive le paiement comptoir" },
                 new Params { Key = "PAYMENT_TPE_DISABLED", Value = "0", Description = "Désactive le paiement TPE" },
                 new Params { Key = "CONSUMPTION_CHOICE", Value = "1", Description = "Active le support des lieux de consommation" },
                 new Params { Key = "CONSUMPTION_CHOICE_DEFAULT", Value = "", Description = "Lieu de consommation par défaut" },
                 new Params { Key = "CONSUMPTION_HOT_CHOICE", Value = "0", Description = "Choix du lieu de consommation à chaud" },
                 new Params { Key = "DRAGANDDROP", Value = "0", Description = "Active le support du drag & drop" },
                 new Params { Key = "TRESTLE_MANAGEMENT", Value = "0", Description = "Choisis le type de gestion de chevalet" },
                 new Params { Key = "TRESTLE_ONLYONSPOT", Value = "0", Description = "Chevalet uniquement sur place" },
                 new Params { Key = "TRESTLE_BIPPER", Value = "0", Description = "Chevalets Mode Bipper" },
                 new Params { Key = "PRODUCT_BY_PAGE", Value = "9", Description = "Nombre de produits affichés sur une page" },
                 new Params { Key = "CATEGORY_BY_PAGE", Value = "9", Description = "Nombre de catégories affichées sur une page" },
                 new Params { Key = "ADS_TIME", Value = "1", Description = "Nombre de minutes avant l'apparition de la pub" },
                 new Params { Key = "PRODUCTS_DESC_REQUIRED", Value = "0", Description = "Permet d'afficher les descriptions lors de clic sur le produit" },
            };

            // Indexing Data["general"]["sharedFolderRoot"] requires both keys to exist in the
            // local configuration; only a non-empty value gives ADS_ADDRESS a file address.
            string pathFile = LocalConfig.Instance.Data["general"]["sharedFolderRoot"];
            // The advert address is built from the shared folder configured locally. Backslashes
            // become forward slashes for a file URL, so a root of C:\Share gives
            // file:C:/Share/ads/pub.html. An empty or null root stores an empty address instead.
            if (!string.IsNullOrEmpty(pathFile))
            {
                defaultParamList.Add(
                    new Params
                    {
                        Key = "ADS_ADDRESS",
                        Value = "file:" + pathFile.Replace('\\', '/') + "/ads/pub.html",
                        Description = "Adresse HTTP de la pub",
                    }
                );
            }
            else
            {
                defaultParamList.Add(new Params { Key = "ADS_ADDRESS", Value = "", Description = "Adresse HTTP de la pub" });
            }

            // Further defaults are appended after the advert address. Their position in the list
            // only decides the order in which the Create calls run.
            defaultParamList.Add(new Params { Key = "DISPLAY_MODE_FRONT", Value = "1", Description = "Mode d'affichage du front" });
            defaultParamList.Add(new Params { Key = "DISPLAY_MODE_BACK", Value = "1", Description = "Mode d'affichage du back-office" });
            defaultParamList.Add(new Params { Key = "AUTO_MENU_STEPS", Value = "1", Description = "Active la continuation automatique des étapes du menu/composition" });
            defaultParamList.Add(new Params { Key = "STOCK", Value = "0", Description = "Active la gestion des stocks" });
            defaultParamList.Add(new Params { Key = "CUSTOMER_MANAGEMENT", Value = "0", Description = "Active le support des consommateurs" });
            defaultParamList.Add(new Params { Key = "DEV_MODE", Value = "0", Description = "Active le support du mode dév" });

            defaultParamList.Add(new Params { Key = "LOYALTY_REF", Value = "", Description = "Partenaire fidélité" });
            defaultParamList.Add(new Params { Key = "LOYALTY_LOGIN", Value = "", Description = "Identifiant API" });
            defaultParamList.Add(new Params { Key = "LOYALTY_PASSWORD", Value = "", Description = "Mot de passe API" });
            defaultParamList.Add(new Params { Key = "LOYALTY_ENTITY", Value = "", Description = "Identifiant du poste" });
            defaultParamList.Add(new Params { Key = "LOYALTY_SECRET", Value = "YOUR_LOYALTY_CLIENT_SECRET", Description = "Secret Client" });
            defaultParamList.Add(new Params { Key = "LOYALTY_CLIENT", Value = "YOUR_LOYALTY_CLIENT_ID", Description = "Client Id" });
            defaultParamList.Add(new Params { Key = "LOYALTY_GLOBALDISCOUNT_PRODUCTS", Value = "", Description = "Réf produit pour la remise globale" });
            defaultParamList.Add(new Params { Key = "LOYALTY_CUSTOMER_ADD", Value = "0", Description = "Active l'ajout des consommateurs" });
            defaultParamList.Add(new Params { Key = "LOYALTY_QRCODE", Value = "0", Description = "Active le QR code fidélité" });

            defaultParamList.Add(new Params { Key = "CGU", Value = "", Description = "CGU" });
            defaultParamList.Add(new Params { Key = "LOYALTY_RULES", Value = "", Description = "Règles de fidélité" });
            defaultParamList.Add(new Params { Key = "HOME_RETURN", Value = "1", Description = "Active le retour à l'accueil après l'ajout au panier d'un produit composé" });
            defaultParamList.Add(new Params { Key = "RESET_TIME", Value = "2", Description = "Temps avant reinitialisation" });
            defaultParamList.Add(new Params { Key = "MAINTENANCE", Value = "0", Description = "Active la maintenance de la borne" });
            defaultParamList.Add(new Params { Key = "AUTOMATIC_LAUNCH", Value = "0", Description = "Lancement automatique de ElneTro (Démarrage de la machine)" });
            defaultParamList.Add(new Params { Key = "LANGUAGE_VISIBILITY", Value = "1", Description = "Afficher la selection des langues" });
            defaultParamList.Add(new Params { Key = "COMPOSITION_DYNAMIC_PRICE", Value = "1", Description = "Afficher le prix dynamique des compositions" });
            defaultParamList.Add(new Params { Key = "FLAGSHIP_PRODUCT_PAGE", Value = "0", Description = "Afficher le prix dynamique des compositions"});
            defaultParamList.Add(new Params { Key = "SHOP_NAME", Value = "", Description = "Nom de l'enseigne commerciale" });
            defaultParamList.Add(new Params { Key = "WEBSITE_ADDRESS", Value = "", Description = "Adresse du site web" });
            defaultParamList.Add(new Params { Key = "COMPOSITION_DISPLAY_PRICE", Value = "1", Description = "Afficher le prix des produits d'une composition" });
            defaultParamList.Add(new Params { Key = "DARK_MODE", Value = "0", Description = "Activation du mode sombre" });
            defaultParamList.Add(new Params { Key = "MAINTENANCE_ADDRESS", Value = "", Description = "Adresse HTTP de l'image maintenance" });
            defaultParamList.Add(new Params { Key = "DISPLAY_RESUME", Value = "0", Description = "Afficher le résumé de la composition" });
            defaultParamList.Add(new Params { Key = "DESIGN", Value = "", Description = "Paramétrage couleurs" });
            defaultParamList.Add(new Params { Key = "THEME", Value = "3", Description = "Thème" });
            defaultParamList.Add(new Params { Key = "PRIMARY_COLOR", Value = " #FCE440", Description = "Thème Bicouleur" });
            defaultParamList.Add(new Params { Key = "SECONDARY_COLOR", Value = "Black", Description = "Thème Bicouleur" });            
            defaultParamList.Add(new Params { Key = "FONT", Value = "1", Description = "Police" });
            defaultParamList.Add(new Params { Key = "MAINTENANCE_SCHEDULE", Value = "", Description = "Planning du mode maintenance" });
            defaultParamList.Add(new Params { Key = "SHARED_FOLDER_ROOT", Value = "", Description = "Dossier partagé" });
            defaultParamList.Add(new Params { Key = "AUTOSWITCH_PRODUCT", Value = "0", Description = "Passage automatique au produit suivant" });
            // Runs after the list is complete and before anything is written, so the value it
            // overrides is the one stored. It needs the order-state key to be in the list already.
            ImportDataGALVONEX(defaultParamList);

            // One Create call per parameter; the list itself is not deduplicated by key here.
            foreach (var param in defaultParamList)
            {
                Params.Create(param);
            }

          

            // Fourteen allergens, each with a name and a hexadecimal display colour.
            var defaultAllergenList = new List<Allergen>
            {
                new Allergen { Name = "Anhydride sulfureux et sulfites", Color = "#570662" },
                new Allergen { Name = "Arachides", Color = "#8f624a" },
                new Allergen { Name = "Céleri", Color = "#0b9a3f" },
                new Allergen { Name = "Crustacés", Color = "#0088cf" },
                new Allergen { Name = "Fruits à coques", Color = "#e98bb2" },
                new Allergen { Name = "Gluten", Color = "#d03713" },
                new Allergen { Name = "Graine de sésame", Color = "#8d837b" },
                new Allergen { Name = "Lait", Color = "#00bef2" },
                new Allergen { Name = "Lupin", Color = "#c36520" },
                new Allergen { Name = "Mollusques", Color = "#00b49d" },
                new Allergen { Name = "Moutarde", Color = "#e4992c" },
                new Allergen { Name = "Oeufs", Color = "#f8cf75" },
                new Allergen { Name = "Poissons", Color = "#024d8b" },
                new Allergen { Name = "Soja", Color = "#26622f" },

            };

            foreach (var allergen in defaultAllergenList)
            {
                Allergen.Create(allergen);
            }
        }

        /// <summary>
        /// Overrides defaults in the list passed in before they are saved; the list is changed in
        /// place.
        /// </summary>
        void ImportDataGALVONEX(List<Params> defaultParamList)
        {
            // Replaces the order-state default of "9" with "8". FirstOrDefault returns null when
            // the key is absent, and setting Value would then throw NullReferenceException, so
            // this relies on ImportData having added the key.
            defaultParamList.FirstOrDefault(x => x.Key == "HUBOS_ORDER_STATE").Value = "8";

        }

        /// <summary>
        /// Seeds a sample catalogue in two independent parts. Categories, products, menus and menu
        /// items are added only when no category exists, and customisations only when no custom
        /// exists, so running it again adds nothing to tables that are already filled.
        /// </summary>
        public override void LoadDemo()
        {
            var categories = new List<Category>();


            // The whole catalogue block depends on this single count; an existing category with
            // empty product or menu tables still skips all of it.
            if (Category.GetAll().Count == 0)
            {
                // Six categories are created in a fixed order. Their list indexes, 0 for menus
                // through 5 for small snacks, are what the product-category links below rely on.
                categories.Add(new Category() { Name = "Nos menus", State = 1, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, Reference = "REF1", Position = 0 });
                categories.Add(new Category() { Name = "Salades", State = 1, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, Reference = "REF2", Position = 0 });
                categories.Add(new Category() { Name = "Sandwichs", State = 1, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, Reference = "REF3", Position = 0 });
                categories.Add(new Category() { Name = "Desserts", State = 1, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, Reference = "REF4", Position = 0 });
                categories.Add(new Category() { Name = "Boissons", State = 1, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, Reference = "REF5", Position = 0 });
                categories.Add(new Category() { Name = "Petites Faims", State = 1, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, Reference = "REF6", Position = 0 });
                foreach (var category in categories)
                {
                    Category.Create(category);
                }

                // Twenty-two demo products are created: four menus, five salads, three sandwiches,
                // four desserts, three drinks and three snacks. Only the first menu is flagged
                // IsMenu, and it is the one the menu steps below attach to.
                var products = new List<Product>();

                var productMenu1 = new Product() { Reference = "101", Name = "Menu Maxi BestOf", Price = 5, State = 1, IsMenu = true, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var productMenu2 = new Product() { Reference = "102", Name = "Menu suprême de poulet tandoori", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var productMenu3 = new Product() { Reference = "103", Name = "Menu tagliatelles au saumon fumé", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var productMenu4 = new Product() { Reference = "104", Name = "Menu quiche Lorraine", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };

                var productSalade1 = new Product() { Reference = "201", Name = "La salade basque", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var productSalade2 = new Product() { Reference = "202", Name = "La salade de légumes", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var productSalade3 = new Product() { Reference = "203", Name = "La salade italienne", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var productSalade4 = new Product() { Reference = "204", Name = "La salade tomates concombres", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var productSalade5 = new Product() { Reference = "205", Name = "La salade tomates Mozzarella", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };

                var productSandwich1 = new Product() { Reference = "301", Name = "Le sandwich charcuterie", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var productSandwich2 = new Product() { Reference = "302", Name = "Le sandwich jambon tomates", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var productSandwich3 = new Product() { Reference = "303", Name = "Le hamburger bacon", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };

                var productDessert1 = new Product() { Reference = "401", Name = "Café", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var productDessert2 = new Product() { Reference = "402", Name = "Le donuts", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var productDessert3 = new Product() { Reference = "403", Name = "Le milkshake au chocolat", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var productDessert4 = new Product() { Reference = "404", Name = "Le muffin coeur fondant", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };

                var productBoisson1 = new Product() { Reference = "501", Name = "Coca Cola", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var productBoisson2 = new Product() { Reference = "502", Name = "Oasis", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var productBoisson3 = new Product() { Reference = "503", Name = "Perrier", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };

                var productPetitesFaims1 = new Product() { Reference = "601", Name = "Les frites", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var productPetitesFaims2 = new Product() { Reference = "602", Name = "Les nuggets", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };
                var productPetitesFaims3 = new Product() { Reference = "603", Name = "Le wrap poulet", Price = 5, State = 1, IsMenu = false, Description = "", CategoryDefault = 2, TaxRate = 0.1M, TakeAwayTaxRate = 0.1M, CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now, CategoryReference = "2", Position = 0 };

                products.Add(productMenu1);
                products.Add(productMenu2);
                products.Add(productMenu3);
                products.Add(productMenu4);

                products.Add(productSalade1);
                products.Add(productSalade2);
                products.Add(productSalade3);
                products.Add(productSalade4);
                products.Add(productSalade5);

                products.Add(productSandwich1);
                products.Add(productSandwich2);
                products.Add(productSandwich3);

                products.Add(productDessert1);
                products.Add(productDessert2);
                products.Add(productDessert3);
                products.Add(productDessert4);

                products.Add(productBoisson1);
                products.Add(productBoisson2);
                products.Add(productBoisson3);

                products.Add(productPetitesFaims1);
                products.Add(productPetitesFaims2);
                products.Add(productPetitesFaims3);

                // Products are created before the category links and menu items that refer to
                // them, so those objects already exist in the shared context when linked.
                foreach (var product in products)
                {
                    Product.Create(product);
                }

                //Product PRODUCT CATEGORY
                var productCategory = new List<ProductCategory>
                {
                    new ProductCategory() { Category = categories[0], Product = productMenu1 },
                    new ProductCategory() { Category = categories[0], Product = productMenu2 },
                    new ProductCategory() { Category = categories[0], Product = productMenu3 },
                    new ProductCategory() { Category = categories[0], Product = productMenu4 },

                    new ProductCategory() { Category = categories[1], Product = productSalade1 },
                    new ProductCategory() { Category = categories[1], Product = productSalade2 },
                    new ProductCategory() { Category = categories[1], Product = productSalade3 },
                    new ProductCategory() { Category = categories[1], Product = productSalade4 },
                    new ProductCategory() { Category = categories[1], Product = productSalade5 },

                    new ProductCategory() { Category = categories[2], Product = productSandwich1 },
                    new ProductCategory() { Category = categories[2], Product = productSandwich2 },
                    new ProductCategory() { Category = categories[2], Product = productSandwich3 },

                    new ProductCategory() { Category = categories[3], Product = productDessert1 },
                    new ProductCategory() { Category = categories[3], Product = productDessert2 },
                    new ProductCategory() { Category = categories[3], Product = productDessert3 },
                    new ProductCategory() { Category = categories[3], Product = productDessert4 },

                    new ProductCategory() { Category = categories[4], Product = productBoisson1 },
                    new ProductCategory() { Category = categories[4], Product = productBoisson2 },
                    new ProductCategory() { Category = categories[4], Product = productBoisson3 },

                    new ProductCategory() { Category = categories[5], Product = productPetitesFaims1 },
                    new ProductCategory() { Category = categories[5], Product = productPetitesFaims2 },
                    new ProductCategory() { Category = categories[5], Product = productPetitesFaims3 },
                };

                // Links each product to its category by object reference, pairing list index with
                // category, e.g. categories[1] with the five salads. All links go in one call.
                Product.CreateProductCategory(productCategory);

                // Three ordered steps, at positions 1 to 3, for the first menu product: burger,
                // side and drink.
                var menus = new List<Menu>();
                menus.Add(new Menu() { Title = "Choisissez votre burger", Position = 1, Product = productMenu1 });
                menus.Add(new Menu() { Title = "Choisissez votre accompagnement", Position = 2, Product = productMenu1 });
                menus.Add(new Menu() { Title = "Choisissez votre boisson", Position = 3, Product = productMenu1 });

                foreach (var menu in menus)
                {
                    Menu.Create(menu);
                }

                // Menu items refer to their step by numeric MenuId 1, 2 and 3 rather than by
                // object. They match the three steps above only if those were given ids 1 to 3.
                // The third side carries a 2.5 extra charge; every other item has none.
                var menuProducts = new List<MenuProduct>
                {
                    new MenuProduct { MenuId = 1, Product = productSandwich1, PriceExtra = 0 },
                    new MenuProduct { MenuId = 1, Product = productSandwich2, PriceExtra = 0 },
                    new MenuProduct { MenuId = 1, Product = productSandwich3, PriceExtra = 0 },

                    new MenuProduct { MenuId = 2, Product = productPetitesFaims1, PriceExtra = 0 },
                    new MenuProduct { MenuId = 2, Product = productPetitesFaims2, PriceExtra = 0 },
                    new MenuProduct { MenuId = 2, Product = productPetitesFaims3, PriceExtra = 2.5M },

                    new MenuProduct { MenuId = 3, Product = productBoisson1, PriceExtra = 0 },
                    new MenuProduct { MenuId = 3, Product = productBoisson2, PriceExtra = 0 },
                    new MenuProduct { MenuId = 3, Product = productBoisson3, PriceExtra = 0 },
                };

                foreach (var menuProduct in menuProducts)
                {
                    MenuProduct.Create(menuProduct);
                }
            }

            // Checked separately from categories, so the customisations are added to a database
            // that already had a catalogue as long as it has no custom yet.
            if (Custom.Get().Count == 0)
            {
                var customValues = new List<CustomValue>();
                // Two customisation groups, cooking and spice, are created before their values.
                // Each value refers to its parent object, so the parent must already be created.
                var customCuisson = new Custom
                {
                    Name = "Cuisson",
                    State = 1,
                    Type = 1,
                    Required = false
                };

                Custom.Create(customCuisson);

                customValues.Add(new CustomValue { Custom = customCuisson, Name = "Saignant" });
                customValues.Add(new CustomValue { Custom = customCuisson, Name = "Bleu" });
                customValues.Add(new CustomValue { Custom = customCuisson, Name = "A point" });
                customValues.Add(new CustomValue { Custom = customCuisson, Name = "Bien cuit" });

                var customEpice = new Custom
                {
                    Name = "Epice",
                    State = 1,
                    Type = 1,
                    Required = false
                };

                Custom.Create(customEpice);

                customValues.Add(new CustomValue { Custom = customEpice, Name = "HOT" });
                customValues.Add(new CustomValue { Custom = customEpice, Name = "Doux" });

                // All six values, four for cooking and two for spice, are created after both
                // parents exist.
                foreach (var cusvalue in customValues)
                {
                    CustomValue.Create(cusvalue);
                }
            }
            // The demo rows were made here with new, not read as proxies: once the context forgets
            // them, the next reads load their lists.
            _context.ChangeTracker.Clear();
        }

        /// <summary>
        /// Executes one SQL script per name in Tables, read from Script/Tables/&lt;name&gt;.sql
        /// under the base directory. It runs after Migrate in CreateDatabase and can also be called
        /// on its own.
        /// </summary>
        public override void CheckIntegrity()
        {
            // Create tables
            foreach (var table in Tables)
            {
                // Each file is read and executed in turn. A missing file throws
                // FileNotFoundException and a failing statement throws from ExecuteSqlRaw, ending
                // the loop with later tables unprocessed. Called from CreateDatabase, that
                // exception is caught there and logged.
                _context.Database.ExecuteSqlRaw(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "MicrosoftDatabase", "Script", "Tables", table + ".sql")));
            }
        }
    }
}
