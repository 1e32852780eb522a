/*
 * Configures Entity Framework 6 migrations for DatabaseEntities and fills in its reference data.
 * The constructor turns on automatic migrations and allows them to drop data. It also makes sure a
 * data folder exists under the machine-wide application data directory. Seed takes a key/value
 * snapshot of the stored Params, has LoadParamGalvonex append a row for each key the snapshot
 * lacks, and queues those rows for insert. It then fills the allergen and history tables when they
 * are empty, sets null take-away tax rates to zero, deletes retired parameter keys and rewrites
 * HUBOS_URL. LoadParamDefault builds the same kind of list from a second set of values, and
 * neither loader changes a stored value.
 */
using ElneTro.Data.DAO;
using System;
using System.Collections.Generic;
using System.Data.Entity.Migrations;
using System.Linq;

namespace ElneTro.Data.Configuration
{
    /// <summary>
    /// Deriving from DbMigrationsConfiguration&lt;DatabaseEntities&gt; ties these settings and the
    /// Seed pass to that context whenever EF6 migrates it.
    /// </summary>
    public class DatabaseEntitiesMigration : DbMigrationsConfiguration<DatabaseEntities>
    {
        /// <summary>
        /// Runs each time this configuration is created, so the folder check below happens on every
        /// migration run and not only on a first install.
        /// </summary>
        public DatabaseEntitiesMigration()
        {
            // With automatic migrations on, EF applies differences between the model and the
            // database without a code-based migration class for each change.
            AutomaticMigrationsEnabled = true;
            // Lets an automatic migration drop columns or tables along with their data. Without
            // it, EF rejects such a change with an exception and the update stops.
            AutomaticMigrationDataLossAllowed = true;

            // CommonApplicationData is the machine-wide data folder. For example, C:\ProgramData
            // becomes C:\ProgramData\openspot\borne\data. The parts are joined with literal
            // backslashes, so the result is a Windows-style path.
            var folderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\openspot\borne\data";
            // Directory.CreateDirectory also creates any missing parent folders, so openspot and
            // borne need not exist beforehand.
            if (!System.IO.Directory.Exists(folderPath))
            {
                System.IO.Directory.CreateDirectory(folderPath);
            }
        }

        /// <summary>
        /// EF runs Seed after the schema is brought up to date, on every migration run, and saves
        /// the context afterwards. Every step must therefore be repeatable, and each insert below
        /// is guarded by a presence check so a second run adds nothing new.
        /// </summary>
        protected override void Seed(DatabaseEntities context)
        {
            // Snapshot of the stored parameters, read once before anything is added. ToDictionary
            // throws if two stored rows share a Key, which stops the whole seed. Every later key
            // test in this method uses this snapshot, so it sees the table as it was before this
            // run.
            var paramList = context.Params.ToDictionary(p => p.Key, p => p.Value);
            // Collects the rows to insert. LoadParamGalvonex appends to it, and the whole list is
            // queued in one AddRange.
            IList<Params> list = new List<Params>();

            // Only keys missing from the snapshot are appended, each once, so values edited in the
            // database survive reseeding. For example, if the table holds every key but FONT, the
            // list ends up with a single row, FONT = "1".
            LoadParamGalvonex(paramList, list);
            // AddRange only marks the rows as added. They reach the database when the context is
            // saved after Seed returns, and an empty list adds nothing.
            context.Params.AddRange(list);

            // The fourteen allergens are inserted only when the table has no rows at all. If even
            // one row exists, none are added, so later edits or deletions are never undone or
            // duplicated.
            if (context.Allergen.ToList().Count == 0)
            {
                // Each allergen pairs a French name with a display colour in #rrggbb hex form.
                context.Allergen.Add(new Allergen { Name = "Anhydride sulfureux et sulfites", Color = "#570662" });
                context.Allergen.Add(new Allergen { Name = "Arachides", Color = "#8f624a" });
                context.Allergen.Add(new Allergen { Name = "Céleri", Color = "#0b9a3f" });
                context.Allergen.Add(new Allergen { Name = "Crustacés", Color = "#0088cf" });
                context.Allergen.Add(new Allergen { Name = "Fruits à coques", Color = "#e98bb2" });
                context.Allergen.Add(new Allergen { Name = "Gluten", Color = "#d03713" });
                context.Allergen.Add(new Allergen { Name = "Graine de sésame", Color = "#8d837b" });
                context.Allergen.Add(new Allergen { Name = "Lait", Color = "#00bef2" });
                context.Allergen.Add(new Allergen { Name = "Lupin", Color = "#c36520" });
                context.Allergen.Add(new Allergen { Name = "Mollusques", Color = "#00b49d" });
                context.Allergen.Add(new Allergen { Name = "Moutarde", Color = "#e4992c" });
                context.Allergen.Add(new Allergen { Name = "Oeufs", Color = "#f8cf75" });
                context.Allergen.Add(new Allergen { Name = "Poissons", Color = "#024d8b" });
                context.Allergen.Add(new Allergen { Name = "Soja", Color = "#26622f" });
            }

            // ToList loads the matching products before the loop, so the assignments change
            // tracked entities that are saved with everything else. Once set, a product no longer
            // matches the filter on later runs.
            foreach (var item in context.Product.Where(p => p.TakeAwayTaxRate == null).ToList())
            {
                // default(decimal) is 0m, so each product without a take-away tax rate ends up
                // with a rate of zero.
                decimal test = default(decimal);
                item.TakeAwayTaxRate = test;
            }

            // These three keys are deleted only if the snapshot had them. LoadParamGalvonex adds
            // none of them, so once a key is removed it stays gone on later runs.
            if (paramList.ContainsKey("DISPLAY_MODE"))
                context.Params.Remove(context.Params.Where(p => p.Key == "DISPLAY_MODE").FirstOrDefault());
            if (paramList.ContainsKey("HUBOS_SOCKET_ALL"))
                context.Params.Remove(context.Params.Where(p => p.Key == "HUBOS_SOCKET_ALL").FirstOrDefault());
            if (paramList.ContainsKey("HUBOS_SOCKET"))
                context.Params.Remove(context.Params.Where(p => p.Key == "HUBOS_SOCKET").FirstOrDefault());

            // Mise à jour de l'URL de HUBOS
            if (paramList.ContainsKey("HUBOS_URL"))
            {
                // This is the only setting whose stored value is replaced on every run. A database
                // that had no HUBOS_URL already got the same address from LoadParamGalvonex above,
                // so both paths end with the same value.
                var param = context.Params.Where(p => p.Key == "HUBOS_URL").FirstOrDefault();
                param.Value = "https://api.tillcloud.example";
                // AddOrUpdate without a key expression matches the entity by its primary key, so
                // the existing HUBOS_URL row is updated in place and not duplicated.
                context.Params.AddOrUpdate(param);
            }

            // A single history row stamped with local time is written only while the table is
            // empty. It therefore records the first seeding, not each later run.
            if (context.DatabaseHistory.ToList().Count == 0)
            {
                context.DatabaseHistory.Add(new DatabaseHistory { UpdatedAt = DateTime.Now });
            }


            base.Seed(context);
        }
        /// <summary>
        /// Generic defaults for the same keys as LoadParamGalvonex. Like that method, it only
        /// appends Params for keys absent from paramList and never changes stored rows. Several
        /// values differ between the two sets, for example PRINTER_SPEED 38400 here versus 115200,
        /// and TER_TYPE ICT220 here versus NEPTING.
        /// </summary>
        private void LoadParamDefault(Dictionary<string, string> paramList, IList<Params> defaultParamList)
        {
            // Same shape as LoadParamGalvonex: each key is tested against the snapshot only. A key
            // added to one loader is therefore not added by the other.
            if (!paramList.ContainsKey("CS_HOST"))
            {
                defaultParamList.Add(new Params { Key = "CS_HOST", Value = "", Description = "Hôte client" });
            }

            if (!paramList.ContainsKey("CS_LOGIN"))
            {
                defaultParamList.Add(new Params { Key = "CS_LOGIN", Value = "", Description = "Identifiant sur le réseau de la boutique" });
            }

            if (!paramList.ContainsKey("CS_PASSWORD"))
            {
                defaultParamList.Add(new Params { Key = "CS_PASSWORD", Value = "", Description = "Mot de passe sur le réseau de la boutique" });
            }

            if (!paramList.ContainsKey("CS_DB"))
            {
                defaultParamList.Add(new Params { Key = "CS_DB", Value = "", Description = "Nom de la base de donnée de la caisse" });
            }

            if (!paramList.ContainsKey("CS_PAYMENT_CARD"))
            {
                defaultParamList.Add(new Params { Key = "CS_PAYMENT_CARD", Value = "0", Description = "Type de paiement par carte" });
            }

            if (!paramList.ContainsKey("CS_PAYMENT_DIF"))
            {
                defaultParamList.Add(new Params { Key = "CS_PAYMENT_DIF", Value = "0", Description = "Type de paiement dif" });
            }

            if (!paramList.ContainsKey("CS_SELLER"))
            {
                defaultParamList.Add(new Params { Key = "CS_SELLER", Value = "0", Description = "Nom ou numéro du vendeur dans la boutique" });
            }

            if (!paramList.ContainsKey("CS_TYPE"))
            {
                defaultParamList.Add(new Params { Key = "CS_TYPE", Value = "", Description = "Type ou nom du POS" });
            }

            if (!paramList.ContainsKey("CS_POS"))
            {
                defaultParamList.Add(new Params { Key = "CS_POS", Value = "", Description = "Id de POS" });
            }

            if (!paramList.ContainsKey("CS_BEC"))
            {
                defaultParamList.Add(new Params { Key = "CS_BEC", Value = "", Description = "Id du site" });
            }

            if (!paramList.ContainsKey("CS_TAX_20"))
            {
                // The tax slot numbers 1 to 4, for the 20, 10, 7 and 5 percent rates, are
                // identical in both loaders.
                defaultParamList.Add(new Params { Key = "CS_TAX_20", Value = "1", Description = "Numéro de la taxe 20%" });
            }

            if (!paramList.ContainsKey("CS_TAX_10"))
            {
                defaultParamList.Add(new Params { Key = "CS_TAX_10", Value = "2", Description = "Numéro de la taxe 10%" });
            }

            if (!paramList.ContainsKey("CS_TAX_7"))
            {
                defaultParamList.Add(new Params { Key = "CS_TAX_7", Value = "3", Description = "Numéro de la taxe 7%" });
            }

            if (!paramList.ContainsKey("CS_TAX_5"))
            {
                defaultParamList.Add(new Params { Key = "CS_TAX_5", Value = "4", Description = "Numéro de la taxe 5%" });
            }

            if (!paramList.ContainsKey("CS_API_URL"))
            {
                defaultParamList.Add(new Params { Key = "CS_API_URL", Value = "", Description = "Adresse API" });
            }

            if (!paramList.ContainsKey("CS_API_LOGIN"))
            {
                defaultParamList.Add(new Params { Key = "CS_API_LOGIN", Value = "", Description = "Identifiant API" });
            }

            if (!paramList.ContainsKey("CS_API_PASSWORD"))
            {
                defaultParamList.Add(new Params { Key = "CS_API_PASSWORD", Value = "", Description = "Mot de passe API" });
            }

            // The HUBOS licence, credentials, shop and terminal all start empty in both loaders
            // and must be filled in after seeding.
            if (!paramList.ContainsKey("HUBOS_LICENSE"))
            {
                defaultParamList.Add(new Params { Key = "HUBOS_LICENSE", Value = "", Description = "License utilisée sur HUBOS" });
            }

            if (!paramList.ContainsKey("HUBOS_LOGIN"))
            {
                defaultParamList.Add(new Params { Key = "HUBOS_LOGIN", Value = "", Description = "Identifiant pour se connecter à HUBOS" });
            }

            if (!paramList.ContainsKey("HUBOS_PASSWORD"))
            {
                defaultParamList.Add(new Params { Key = "HUBOS_PASSWORD", Value = "", Description = "Mot de passe pour se connecter à HUBOS" });
            }

            if (!paramList.ContainsKey("HUBOS_SHOP"))
            {
                defaultParamList.Add(new Params { Key = "HUBOS_SHOP", Value = "", Description = "Type de système de vente utilisé sur HUBOS" });
            }

            if (!paramList.ContainsKey("HUBOS_TERMINAL"))
            {
                defaultParamList.Add(new Params { Key = "HUBOS_TERMINAL", Value = "", Description = "Type de terminal utilisé sur HUBOS" });
            }

            if (!paramList.ContainsKey("HUBOS_URL"))
            {
                // This HUBOS_URL differs from the one in LoadParamGalvonex and from the one Seed
                // writes into existing rows.
                defaultParamList.Add(new Params { Key = "HUBOS_URL", Value = "https://api.ordercentral.example", Description = "Adresse URL de HUBOS" });
            }

            if (!paramList.ContainsKey("HUBOS_ORDER_STATE"))
            {
                // HUBOS_ORDER_STATE is stored as the text "8" in both loaders.
                defaultParamList.Add(new Params { Key = "HUBOS_ORDER_STATE", Value = "8", Description = "Etat de commande par défaut envoyé à HUBOS" });
            }

            if (!paramList.ContainsKey("PRINTER_PORT"))
            {
                // PRINTER_PORT holds a printer name, "POS80", rather than a serial port, and both
                // loaders use that value.
                defaultParamList.Add(new Params { Key = "PRINTER_PORT", Value = "POS80", Description = "Port de l'imprimante" });
            }

            if (!paramList.ContainsKey("PRINTER_SPEED"))
            {
                defaultParamList.Add(new Params { Key = "PRINTER_SPEED", Value = "38400", Description = "Vitesse d'impression de l'imprimante" });
            }

            if (!paramList.ContainsKey("PRINTER_TEMPLATE"))
            {
                // Both ticket templates are identical in the two loaders. The bracketed tokens are
                // stored as plain text, and nothing in this class parses them.
                defaultParamList.Add(new Params { Key = "PRINTER_TEMPLATE", Value = "[img]ticket.bmp[rc][br][rc][pl][date][rc][br][rc][h1][shop][rc][br][rc][h0][ticket][rc][br][rc][code128][rc][br][rc][h2]* COMMANDE *[rc][cart][br][rc][h2]*** TOTAL ***[rc][br][rc][h3][total] Euros[rc][br][rc][qrcode][website][rc][br][rc][br][rc]", Description = "Format du ticket" });
            }

            if (!paramList.ContainsKey("PRINTER_TEMPLATE_ERROR"))
            {
                defaultParamList.Add(new Params { Key = "PRINTER_TEMPLATE_ERROR", Value = "[img]ticket.bmp[rc][br][rc][pl][date][rc][br][rc][h1][shop][rc][br][rc][br][rc][h2]* COMMANDE ANNULEE *[rc]", Description = "Format du ticket d'erreur" });
            }

            if (!paramList.ContainsKey("PRINTER_TYPE"))
            {
                defaultParamList.Add(new Params { Key = "PRINTER_TYPE", Value = "EPSON-THERMAL-POS", Description = "Type ou nom de l'imprimante" });
            }

            if (!paramList.ContainsKey("PRINTER_WRITE_TAX"))
            {
                // PRINTER_WRITE_TAX is stored as the text "true", unlike the on/off keys further
                // down, which use "0" and "1".
                defaultParamList.Add(new Params { Key = "PRINTER_WRITE_TAX", Value = "true", Description = "Indique si le TVA doit oui ou non être imprimée" });
            }

            if (!paramList.ContainsKey("TER_NUMBER"))
            {
                defaultParamList.Add(new Params { Key = "TER_NUMBER", Value = "1", Description = "Numéro du terminal" });
            }

            if (!paramList.ContainsKey("TER_PORT"))
            {
                // TER_PORT here is a serial port name, while LoadParamGalvonex stores a host:port
                // pair.
                defaultParamList.Add(new Params { Key = "TER_PORT", Value = "COM3", Description = "Port du terminal" });
            }

            if (!paramList.ContainsKey("TER_TYPE"))
            {
                defaultParamList.Add(new Params { Key = "TER_TYPE", Value = "ICT220", Description = "Type ou nom du terminal" });
            }

            if (!paramList.ContainsKey("PREPARATION_TIME"))
            {
                // From here on, most switches are stored as the text "0" or "1", and numbers are
                // also stored as text.
                defaultParamList.Add(new Params { Key = "PREPARATION_TIME", Value = "0", Description = "Support des temps de préparation" });
            }

            if (!paramList.ContainsKey("SCHEDULE"))
            {
                // SCHEDULE is empty here, while LoadParamGalvonex stores a JSON document.
                defaultParamList.Add(new Params { Key = "SCHEDULE", Value = "", Description = "Planning global" });
            }

            if (!paramList.ContainsKey("PAYMENT_CASH_DISABLED"))
            {
                defaultParamList.Add(new Params { Key = "PAYMENT_CASH_DISABLED", Value = "0", Description = "Désactive le paiement comptoir" });
            }

            if (!paramList.ContainsKey("PAYMENT_TPE_DISABLED"))
            {
                defaultParamList.Add(new Params { Key = "PAYMENT_TPE_DISABLED", Value = "0", Description = "Désactive le paiement TPE" });
            }

            if (!paramList.ContainsKey("CONSUMPTION_CHOICE"))
            {
                // CONSUMPTION_CHOICE starts off ("0") here and on in LoadParamGalvonex.
                defaultParamList.Add(new Params { Key = "CONSUMPTION_CHOICE", Value = "0", Description = "Active le support des lieux de consommation" });
            }

            if (!paramList.ContainsKey("DRAGANDDROP"))
            {
                defaultParamList.Add(new Params { Key = "DRAGANDDROP", Value = "0", Description = "Active le support du drag & drop" });
            }

            if (!paramList.ContainsKey("TRESTLE_MANAGEMENT"))
            {
                defaultParamList.Add(new Params { Key = "TRESTLE_MANAGEMENT", Value = "0", Description = "Choisis le type de gestion de chevalet" });
            }

            if (!paramList.ContainsKey("TRESTLE_ONLYONSPOT"))
            {
                defaultParamList.Add(new Params { Key = "TRESTLE_ONLYONSPOT", Value = "0", Description = "Chevalet uniquement sur place" });
            }

            if (!paramList.ContainsKey("TRESTLE_BIPPER"))
            {
                defaultParamList.Add(new Params { Key = "TRESTLE_BIPPER", Value = "0", Description = "Chevalets Mode Bipper" });
            }

            if (!paramList.ContainsKey("PRODUCT_BY_PAGE"))
            {
                // Both page sizes are the text "9" in each loader.
                defaultParamList.Add(new Params { Key = "PRODUCT_BY_PAGE", Value = "9", Description = "Nombre de produits affichés sur une page" });
            }

            if (!paramList.ContainsKey("CATEGORY_BY_PAGE"))
            {
                defaultParamList.Add(new Params { Key = "CATEGORY_BY_PAGE", Value = "9", Description = "Nombre de catégories affichées sur une page" });
            }

            if (!paramList.ContainsKey("ADS_TIME"))
            {
                // ADS_TIME is "0" here and "1" in LoadParamGalvonex.
                defaultParamList.Add(new Params { Key = "ADS_TIME", Value = "0", Description = "Nombre de minutes avant l'apparition de la pub" });
            }

            if (!paramList.ContainsKey("ADS_ADDRESS"))
            {
                // No config lookup happens in this loader; ADS_ADDRESS is a literal value.
                defaultParamList.Add(new Params { Key = "ADS_ADDRESS", Value = "", Description = "Adresse HTTP de la pub" });
            }

            if (!paramList.ContainsKey("DISPLAY_MODE_FRONT"))
            {
                // DISPLAY_MODE_FRONT and DISPLAY_MODE_BACK are kept, while Seed deletes the single
                // DISPLAY_MODE key.
                defaultParamList.Add(new Params { Key = "DISPLAY_MODE_FRONT", Value = "1", Description = "Mode d'affichage du front" });
            }

            if (!paramList.ContainsKey("DISPLAY_MODE_BACK"))
            {
                defaultParamList.Add(new Params { Key = "DISPLAY_MODE_BACK", Value = "1", Description = "Mode d'affichage du back-office" });
            }

            if (!paramList.ContainsKey("AUTO_MENU_STEPS"))
            {
                defaultParamList.Add(new Params { Key = "AUTO_MENU_STEPS", Value = "1", Description = "Active la continuation automatique des étapes du menu/composition" });
            }

            if (!paramList.ContainsKey("STOCK"))
            {
                defaultParamList.Add(new Params { Key = "STOCK", Value = "0", Description = "Active la gestion des stocks" });
            }

            if (!paramList.ContainsKey("CUSTOMER_MANAGEMENT"))
            {
                defaultParamList.Add(new Params { Key = "CUSTOMER_MANAGEMENT", Value = "0", Description = "Active le support des consommateurs" });
            }

            if (!paramList.ContainsKey("DEV_MODE"))
            {
                defaultParamList.Add(new Params { Key = "DEV_MODE", Value = "0", Description = "Active le support du mode dév" });
            }

            if (!paramList.ContainsKey("LOYALTY_REF"))
            {
                // All six loyalty keys start empty here. LoadParamGalvonex fills LOYALTY_SECRET
                // and LOYALTY_CLIENT and words LOYALTY_ENTITY's description differently.
                defaultParamList.Add(new Params { Key = "LOYALTY_REF", Value = "", Description = "Partenaire fidélité" });
            }

            if (!paramList.ContainsKey("LOYALTY_LOGIN"))
            {
                defaultParamList.Add(new Params { Key = "LOYALTY_LOGIN", Value = "", Description = "Identifiant API" });
            }

            if (!paramList.ContainsKey("LOYALTY_PASSWORD"))
            {
                defaultParamList.Add(new Params { Key = "LOYALTY_PASSWORD", Value = "", Description = "Mot de passe API" });
            }

            if (!paramList.ContainsKey("LOYALTY_ENTITY"))
            {
                defaultParamList.Add(new Params { Key = "LOYALTY_ENTITY", Value = "", Description = "Device Id" });
            }

            if (!paramList.ContainsKey("LOYALTY_SECRET"))
            {
                defaultParamList.Add(new Params { Key = "LOYALTY_SECRET", Value = "", Description = "Secret Client" });
            }

            if (!paramList.ContainsKey("LOYALTY_CLIENT"))
            {
                defaultParamList.Add(new Params { Key = "LOYALTY_CLIENT", Value = "", Description = "Client Id" });
            }

            if (!paramList.ContainsKey("HOME_RETURN"))
            {
                defaultParamList.Add(new Params { Key = "HOME_RETURN", Value = "1", Description = "Active le retour à l'accueil après l'ajout au panier d'un produit composé" });
            }

            if (!paramList.ContainsKey("RESET_TIME"))
            {
                // RESET_TIME is "0" here and "2" in LoadParamGalvonex. This code does not fix its
                // unit.
                defaultParamList.Add(new Params { Key = "RESET_TIME", Value = "0", Description = "Temps avant reinitialisation" });
            }

            if (!paramList.ContainsKey("MAINTENANCE"))
            {
                defaultParamList.Add(new Params { Key = "MAINTENANCE", Value = "0", Description = "Active la maintenance de la borne" });
            }

            if (!paramList.ContainsKey("AUTOMATIC_LAUNCH"))
            {
                defaultParamList.Add(new Params { Key = "AUTOMATIC_LAUNCH", Value = "0", Description = "Lancement automatique de ElneTro (Démarrage de la machine)" });
            }

            if (!paramList.ContainsKey("LANGUAGE_VISIBILITY"))
            {
                defaultParamList.Add(new Params { Key = "LANGUAGE_VISIBILITY", Value = "1", Description = "Afficher la selection des langues" });
            }

            if (!paramList.ContainsKey("COMPOSITION_DYNAMIC_PRICE"))
            {
                defaultParamList.Add(new Params { Key = "COMPOSITION_DYNAMIC_PRICE", Value = "0", Description = "Afficher le prix dynamique des compositions" });
            }

            if (!paramList.ContainsKey("FLAGSHIP_PRODUCT_PAGE"))
            {
                defaultParamList.Add(new Params { Key = "FLAGSHIP_PRODUCT_PAGE", Value = "0", Description = "Afficher le prix dynamique des compositions" });
            }

            if (!paramList.ContainsKey("SHOP_NAME"))
            {
                defaultParamList.Add(new Params { Key = "SHOP_NAME", Value = "", Description = "Nom de l'enseigne commerciale" });
            }

            if (!paramList.ContainsKey("WEBSITE_ADDRESS"))
            {
                defaultParamList.Add(new Params { Key = "WEBSITE_ADDRESS", Value = "", Description = "Adresse du site web" });
            }

            if (!paramList.ContainsKey("COMPOSITION_DISPLAY_PRICE"))
            {
                defaultParamList.Add(new Params { Key = "COMPOSITION_DISPLAY_PRICE", Value = "0", Description = "Afficher le prix des produits d'une composition" });
            }

            if (!paramList.ContainsKey("DARK_MODE"))
            {
                defaultParamList.Add(new Params { Key = "DARK_MODE", Value = "0", Description = "Activation du mode sombre" });
            }

            if (!paramList.ContainsKey("MAINTENANCE_ADDRESS"))
            {
                // MAINTENANCE_ADDRESS is empty here and the text "NONE" in LoadParamGalvonex.
                defaultParamList.Add(new Params { Key = "MAINTENANCE_ADDRESS", Value = "", Description = "Adresse HTTP de l'image maintenance" });
            }

            if (!paramList.ContainsKey("DISPLAY_RESUME"))
            {
                defaultParamList.Add(new Params { Key = "DISPLAY_RESUME", Value = "1", Description = "Afficher le résumé de la composition" });
            }

            if (!paramList.ContainsKey("DESIGN"))
            {
                defaultParamList.Add(new Params { Key = "DESIGN", Value = "", Description = "Paramétrage couleurs" });
            }

            if (!paramList.ContainsKey("THEME"))
            {
                // THEME, PRIMARY_COLOR, SECONDARY_COLOR and FONT carry the same values in both
                // loaders.
                defaultParamList.Add(new Params { Key = "THEME", Value = "3", Description = "Thème" });
            }

            if (!paramList.ContainsKey("PRIMARY_COLOR"))
            {
                defaultParamList.Add(new Params { Key = "PRIMARY_COLOR", Value = " #FCE440", Description = "Thème Bicouleur" });
            }

            if (!paramList.ContainsKey("SECONDARY_COLOR"))
            {
                defaultParamList.Add(new Params { Key = "SECONDARY_COLOR", Value = "Black", Description = "Thème Bicouleur" });
            }

            if (!paramList.ContainsKey("FONT"))
            {
                defaultParamList.Add(new Params { Key = "FONT", Value = "1", Description = "Police" });
            }

            if (!paramList.ContainsKey("MAINTENANCE_SCHEDULE"))
            {
                defaultParamList.Add(new Params { Key = "MAINTENANCE_SCHEDULE", Value = "", Description = "Planning du mode maintenance" });
            }

            if (!paramList.ContainsKey("PRODUCTS_DESC_REQUIRED"))
            {
                // This is the last key. A new key must be added to each loader on its own, and an
                // existing database gains it on the next seed with its other values untouched.
                defaultParamList.Add(new Params { Key = "PRODUCTS_DESC_REQUIRED", Value = "0", Description = "Permet d'afficher les descriptions lors de clic sur le produit" });
            }
        }

        /// <summary>
        /// This is the loader Seed calls. It appends a Params row for each key in its fixed set
        /// that paramList lacks, and skips stored keys, so existing values are never overwritten.
        /// Keys are checked only against paramList, not against rows already in defaultParamList.
        /// Running it twice with the same snapshot and list would therefore append each missing key
        /// twice.
        /// </summary>
        private void LoadParamGalvonex(Dictionary<string, string> paramList, IList<Params> defaultParamList)
        {
            if (!paramList.ContainsKey("CS_HOST"))
            {
                defaultParamList.Add(new Params { Key = "CS_HOST", Value = "", Description = "Hôte client" });
            }

            if (!paramList.ContainsKey("CS_LOGIN"))
            {
                // CS_LOGIN defaults to "Admin" here, while LoadParamDefault leaves it empty.
                defaultParamList.Add(new Params { Key = "CS_LOGIN", Value = "Admin", Description = "Identifiant sur le réseau de la boutique" });
            }

            if (!paramList.ContainsKey("CS_PASSWORD"))
            {
                defaultParamList.Add(new Params { Key = "CS_PASSWORD", Value = "", Description = "Mot de passe sur le réseau de la boutique" });
            }

            if (!paramList.ContainsKey("CS_DB"))
            {
                // CS_DB and CS_TYPE, below, get named values here, while LoadParamDefault leaves
                // both empty.
                defaultParamList.Add(new Params { Key = "CS_DB", Value = "VelmetiaII", Description = "Nom de la base de donnée de la caisse" });
            }

            if (!paramList.ContainsKey("CS_PAYMENT_CARD"))
            {
                defaultParamList.Add(new Params { Key = "CS_PAYMENT_CARD", Value = "0", Description = "Type de paiement par carte" });
            }

            if (!paramList.ContainsKey("CS_PAYMENT_DIF"))
            {
                defaultParamList.Add(new Params { Key = "CS_PAYMENT_DIF", Value = "0", Description = "Type de paiement dif" });
            }

            if (!paramList.ContainsKey("CS_SELLER"))
            {
                defaultParamList.Add(new Params { Key = "CS_SELLER", Value = "0", Description = "Nom ou numéro du vendeur dans la boutique" });
            }

            if (!paramList.ContainsKey("CS_TYPE"))
            {
                defaultParamList.Add(new Params { Key = "CS_TYPE", Value = "KEZIAII", Description = "Type ou nom du POS" });
            }

            if (!paramList.ContainsKey("CS_POS"))
            {
                defaultParamList.Add(new Params { Key = "CS_POS", Value = "", Description = "Id de POS" });
            }

            if (!paramList.ContainsKey("CS_BEC"))
            {
                defaultParamList.Add(new Params { Key = "CS_BEC", Value = "", Description = "Id du site" });
            }

            if (!paramList.ContainsKey("CS_TAX_20"))
            {
                // The tax slot numbers match LoadParamDefault exactly.
                defaultParamList.Add(new Params { Key = "CS_TAX_20", Value = "1", Description = "Numéro de la taxe 20%" });
            }

            if (!paramList.ContainsKey("CS_TAX_10"))
            {
                defaultParamList.Add(new Params { Key = "CS_TAX_10", Value = "2", Description = "Numéro de la taxe 10%" });
            }

            if (!paramList.ContainsKey("CS_TAX_7"))
            {
                defaultParamList.Add(new Params { Key = "CS_TAX_7", Value = "3", Description = "Numéro de la taxe 7%" });
            }

            if (!paramList.ContainsKey("CS_TAX_5"))
            {
                defaultParamList.Add(new Params { Key = "CS_TAX_5", Value = "4", Description = "Numéro de la taxe 5%" });
            }

            // The POS API address and credentials start empty in both loaders.
            if (!paramList.ContainsKey("CS_API_URL"))
            {
                defaultParamList.Add(new Params { Key = "CS_API_URL", Value = "", Description = "Adresse API" });
            }

            if (!paramList.ContainsKey("CS_API_LOGIN"))
            {
                defaultParamList.Add(new Params { Key = "CS_API_LOGIN", Value = "", Description = "Identifiant API" });
            }

            if (!paramList.ContainsKey("CS_API_PASSWORD"))
            {
                defaultParamList.Add(new Params { Key = "CS_API_PASSWORD", Value = "", Description = "Mot de passe API" });
            }

            // The HUBOS licence, login, password, shop and terminal start empty. Only the URL and
            // order state get values.
            if (!paramList.ContainsKey("HUBOS_LICENSE"))
            {
                defaultParamList.Add(new Params { Key = "HUBOS_LICENSE", Value = "", Description = "License utilisée sur HUBOS" });
            }

            if (!paramList.ContainsKey("HUBOS_LOGIN"))
            {
                defaultParamList.Add(new Params { Key = "HUBOS_LOGIN", Value = "", Description = "Identifiant pour se connecter à HUBOS" });
            }

            if (!paramList.ContainsKey("HUBOS_PASSWORD"))
            {
                defaultParamList.Add(new Params { Key = "HUBOS_PASSWORD", Value = "", Description = "Mot de passe pour se connecter à HUBOS" });
            }

            if (!paramList.ContainsKey("HUBOS_SHOP"))
            {
                defaultParamList.Add(new Params { Key = "HUBOS_SHOP", Value = "", Description = "Type de système de vente utilisé sur HUBOS" });
            }

            if (!paramList.ContainsKey("HUBOS_TERMINAL"))
            {
                defaultParamList.Add(new Params { Key = "HUBOS_TERMINAL", Value = "", Description = "Type de terminal utilisé sur HUBOS" });
            }

            if (!paramList.ContainsKey("HUBOS_URL"))
            {
                // This literal is the same one Seed assigns to an existing HUBOS_URL. The two are
                // written separately, so a change must be made in both places or new and existing
                // databases will differ.
                defaultParamList.Add(new Params { Key = "HUBOS_URL", Value = "https://api.tillcloud.example", Description = "Adresse URL de HUBOS" });
            }

            if (!paramList.ContainsKey("HUBOS_ORDER_STATE"))
            {
                defaultParamList.Add(new Params { Key = "HUBOS_ORDER_STATE", Value = "8", Description = "Etat de commande par défaut envoyé à HUBOS" });
            }

            if (!paramList.ContainsKey("PRINTER_PORT"))
            {
                // PRINTER_PORT is the same in both loaders. PRINTER_TYPE, two blocks down,
                // differs.
                defaultParamList.Add(new Params { Key = "PRINTER_PORT", Value = "POS80", Description = "Port de l'imprimante" });
            }

            if (!paramList.ContainsKey("PRINTER_SPEED"))
            {
                defaultParamList.Add(new Params { Key = "PRINTER_SPEED", Value = "115200", Description = "Vitesse d'impression de l'imprimante" });
            }

            if (!paramList.ContainsKey("PRINTER_TEMPLATE"))
            {
                // The ticket templates are stored verbatim, and their bracketed tokens are not
                // checked here.
                defaultParamList.Add(new Params { Key = "PRINTER_TEMPLATE", Value = "[img]ticket.bmp[rc][br][rc][pl][date][rc][br][rc][h1][shop][rc][br][rc][h0][ticket][rc][br][rc][code128][rc][br][rc][h2]* COMMANDE *[rc][cart][br][rc][h2]*** TOTAL ***[rc][br][rc][h3][total] Euros[rc][br][rc][qrcode][website][rc][br][rc][br][rc]", Description = "Format du ticket" });
            }

            if (!paramList.ContainsKey("PRINTER_TEMPLATE_ERROR"))
            {
                defaultParamList.Add(new Params { Key = "PRINTER_TEMPLATE_ERROR", Value = "[img]ticket.bmp[rc][br][rc][pl][date][rc][br][rc][h1][shop][rc][br][rc][br][rc][h2]* COMMANDE ANNULEE *[rc]", Description = "Format du ticket d'erreur" });
            }

            if (!paramList.ContainsKey("PRINTER_TYPE"))
            {
                defaultParamList.Add(new Params { Key = "PRINTER_TYPE", Value = "SAM4S", Description = "Type ou nom de l'imprimante" });
            }

            if (!paramList.ContainsKey("PRINTER_WRITE_TAX"))
            {
                // Stored as the text "false", while LoadParamDefault uses "true". The "0"/"1"
                // switches below use a different text form.
                defaultParamList.Add(new Params { Key = "PRINTER_WRITE_TAX", Value = "false", Description = "Indique si le TVA doit oui ou non être imprimée" });
            }

            if (!paramList.ContainsKey("TER_NUMBER"))
            {
                defaultParamList.Add(new Params { Key = "TER_NUMBER", Value = "1", Description = "Numéro du terminal" });
            }

            if (!paramList.ContainsKey("TER_PORT"))
            {
                // TER_PORT here is a host:port pair rather than a serial port name such as the one
                // in LoadParamDefault.
                defaultParamList.Add(new Params { Key = "TER_PORT", Value = "192.168.1.1:8888", Description = "Port du terminal" });
            }

            if (!paramList.ContainsKey("TER_TYPE"))
            {
                defaultParamList.Add(new Params { Key = "TER_TYPE", Value = "NEPTING", Description = "Type ou nom du terminal" });
            }

            if (!paramList.ContainsKey("PREPARATION_TIME"))
            {
                defaultParamList.Add(new Params { Key = "PREPARATION_TIME", Value = "0", Description = "Support des temps de préparation" });
            }

            if (!paramList.ContainsKey("SCHEDULE"))
            {
                // SCHEDULE is a JSON document written as a C# string with escaped inner quotes. It
                // is stored as is and not validated here, and LoadParamDefault leaves it empty.
                defaultParamList.Add(new Params { Key = "SCHEDULE", Value = "{\"WorkedHour\":10,\"ClosedDay\":[0,6],\"ExceptionalClosureList\":[]}", Description = "Planning global" });
            }

            if (!paramList.ContainsKey("PAYMENT_CASH_DISABLED"))
            {
                defaultParamList.Add(new Params { Key = "PAYMENT_CASH_DISABLED", Value = "0", Description = "Désactive le paiement comptoir" });
            }

            if (!paramList.ContainsKey("PAYMENT_TPE_DISABLED"))
            {
                defaultParamList.Add(new Params { Key = "PAYMENT_TPE_DISABLED", Value = "0", Description = "Désactive le paiement TPE" });
            }

            if (!paramList.ContainsKey("CONSUMPTION_CHOICE"))
            {
                // CONSUMPTION_CHOICE starts on ("1") here and off in LoadParamDefault.
                defaultParamList.Add(new Params { Key = "CONSUMPTION_CHOICE", Value = "1", Description = "Active le support des lieux de consommation" });
            }

            if (!paramList.ContainsKey("DRAGANDDROP"))
            {
                defaultParamList.Add(new Params { Key = "DRAGANDDROP", Value = "0", Description = "Active le support du drag & drop" });
            }

            if (!paramList.ContainsKey("TRESTLE_MANAGEMENT"))
            {
                defaultParamList.Add(new Params { Key = "TRESTLE_MANAGEMENT", Value = "0", Description = "Choisis le type de gestion de chevalet" });
            }

            if (!paramList.ContainsKey("TRESTLE_ONLYONSPOT"))
            {
                defaultParamList.Add(new Params { Key = "TRESTLE_ONLYONSPOT", Value = "0", Description = "Chevalet uniquement sur place" });
            }

            if (!paramList.ContainsKey("TRESTLE_BIPPER"))
            {
                defaultParamList.Add(new Params { Key = "TRESTLE_BIPPER", Value = "0", Description = "Chevalets Mode Bipper" });
            }

            // The product and category page sizes are both the text "9", as in LoadParamDefault.
            if (!paramList.ContainsKey("PRODUCT_BY_PAGE"))
            {
                defaultParamList.Add(new Params { Key = "PRODUCT_BY_PAGE", Value = "9", Description = "Nombre de produits affichés sur une page" });
            }

            if (!paramList.ContainsKey("CATEGORY_BY_PAGE"))
            {
                defaultParamList.Add(new Params { Key = "CATEGORY_BY_PAGE", Value = "9", Description = "Nombre de catégories affichées sur une page" });
            }

            if (!paramList.ContainsKey("ADS_TIME"))
            {
                // ADS_TIME is "1" here and "0" in LoadParamDefault.
                defaultParamList.Add(new Params { Key = "ADS_TIME", Value = "1", Description = "Nombre de minutes avant l'apparition de la pub" });
            }

            // Read on every call, even when ADS_ADDRESS already exists, so the config must provide
            // general/sharedFolderRoot or this lookup will fail during seeding. Example: a root of
            // "\\server\share" gives the value "\\server\share\ads\".
            string folderPath = Common.LocalConfig.Instance.Data["general"]["sharedFolderRoot"];
            if (!paramList.ContainsKey("ADS_ADDRESS"))
            {
                // The value is the root read above, which already holds the share's leading
                // backslashes, with "\ads\" appended.
                defaultParamList.Add(new Params { Key = "ADS_ADDRESS", Value = folderPath + @"\ads\", Description = "Adresse HTTP de la pub" });
            }

            // Display mode, menu step, stock, customer and dev-mode switches match
            // LoadParamDefault.
            if (!paramList.ContainsKey("DISPLAY_MODE_FRONT"))
            {
                defaultParamList.Add(new Params { Key = "DISPLAY_MODE_FRONT", Value = "1", Description = "Mode d'affichage du front" });
            }

            if (!paramList.ContainsKey("DISPLAY_MODE_BACK"))
            {
                defaultParamList.Add(new Params { Key = "DISPLAY_MODE_BACK", Value = "1", Description = "Mode d'affichage du back-office" });
            }

            if (!paramList.ContainsKey("AUTO_MENU_STEPS"))
            {
                defaultParamList.Add(new Params { Key = "AUTO_MENU_STEPS", Value = "1", Description = "Active la continuation automatique des étapes du menu/composition" });
            }

            if (!paramList.ContainsKey("STOCK"))
            {
                defaultParamList.Add(new Params { Key = "STOCK", Value = "0", Description = "Active la gestion des stocks" });
            }

            if (!paramList.ContainsKey("CUSTOMER_MANAGEMENT"))
            {
                defaultParamList.Add(new Params { Key = "CUSTOMER_MANAGEMENT", Value = "0", Description = "Active le support des consommateurs" });
            }

            if (!paramList.ContainsKey("DEV_MODE"))
            {
                defaultParamList.Add(new Params { Key = "DEV_MODE", Value = "0", Description = "Active le support du mode dév" });
            }

            // LOYALTY_REF, LOYALTY_LOGIN and LOYALTY_PASSWORD start empty, as in LoadParamDefault.
            if (!paramList.ContainsKey("LOYALTY_REF"))
            {
                defaultParamList.Add(new Params { Key = "LOYALTY_REF", Value = "", Description = "Partenaire fidélité" });
            }

            if (!paramList.ContainsKey("LOYALTY_LOGIN"))
            {
                defaultParamList.Add(new Params { Key = "LOYALTY_LOGIN", Value = "", Description = "Identifiant API" });
            }

            if (!paramList.ContainsKey("LOYALTY_PASSWORD"))
            {
                defaultParamList.Add(new Params { Key = "LOYALTY_PASSWORD", Value = "", Description = "Mot de passe API" });
            }

            if (!paramList.ContainsKey("LOYALTY_ENTITY"))
            {
                // Only the Description here differs from LoadParamDefault's LOYALTY_ENTITY row.
                defaultParamList.Add(new Params { Key = "LOYALTY_ENTITY", Value = "", Description = "Identifiant du poste" });
            }

            if (!paramList.ContainsKey("LOYALTY_SECRET"))
            {
                // LOYALTY_SECRET and LOYALTY_CLIENT, below, get non-empty values here, while
                // LoadParamDefault leaves them empty.
                defaultParamList.Add(new Params { Key = "LOYALTY_SECRET", Value = "YOUR_LOYALTY_CLIENT_SECRET", Description = "Secret Client" });
            }

            if (!paramList.ContainsKey("LOYALTY_CLIENT"))
            {
                defaultParamList.Add(new Params { Key = "LOYALTY_CLIENT", Value = "YOUR_LOYALTY_CLIENT_ID", Description = "Client Id" });
            }

            if (!paramList.ContainsKey("HOME_RETURN"))
            {
                defaultParamList.Add(new Params { Key = "HOME_RETURN", Value = "1", Description = "Active le retour à l'accueil après l'ajout au panier d'un produit composé" });
            }

            if (!paramList.ContainsKey("RESET_TIME"))
            {
                // RESET_TIME is "2" here and "0" in LoadParamDefault.
                defaultParamList.Add(new Params { Key = "RESET_TIME", Value = "2", Description = "Temps avant reinitialisation" });
            }

            if (!paramList.ContainsKey("MAINTENANCE"))
            {
                defaultParamList.Add(new Params { Key = "MAINTENANCE", Value = "0", Description = "Active la maintenance de la borne" });
            }

            if (!paramList.ContainsKey("AUTOMATIC_LAUNCH"))
            {
                defaultParamList.Add(new Params { Key = "AUTOMATIC_LAUNCH", Value = "0", Description = "Lancement automatique de ElneTro (Démarrage de la machine)" });
            }

            if (!paramList.ContainsKey("LANGUAGE_VISIBILITY"))
            {
                defaultParamList.Add(new Params { Key = "LANGUAGE_VISIBILITY", Value = "1", Description = "Afficher la selection des langues" });
            }

            if (!paramList.ContainsKey("COMPOSITION_DYNAMIC_PRICE"))
            {
                defaultParamList.Add(new Params { Key = "COMPOSITION_DYNAMIC_PRICE", Value = "0", Description = "Afficher le prix dynamique des compositions" });
            }

            if (!paramList.ContainsKey("FLAGSHIP_PRODUCT_PAGE"))
            {
                defaultParamList.Add(new Params { Key = "FLAGSHIP_PRODUCT_PAGE", Value = "0", Description = "Afficher le prix dynamique des compositions" });
            }

            // SHOP_NAME and WEBSITE_ADDRESS start empty in both loaders.
            if (!paramList.ContainsKey("SHOP_NAME"))
            {
                defaultParamList.Add(new Params { Key = "SHOP_NAME", Value = "", Description = "Nom de l'enseigne commerciale" });
            }

            if (!paramList.ContainsKey("WEBSITE_ADDRESS"))
            {
                defaultParamList.Add(new Params { Key = "WEBSITE_ADDRESS", Value = "", Description = "Adresse du site web" });
            }

            if (!paramList.ContainsKey("COMPOSITION_DISPLAY_PRICE"))
            {
                defaultParamList.Add(new Params { Key = "COMPOSITION_DISPLAY_PRICE", Value = "0", Description = "Afficher le prix des produits d'une composition" });
            }

            if (!paramList.ContainsKey("DARK_MODE"))
            {
                defaultParamList.Add(new Params { Key = "DARK_MODE", Value = "0", Description = "Activation du mode sombre" });
            }

            if (!paramList.ContainsKey("MAINTENANCE_ADDRESS"))
            {
                // MAINTENANCE_ADDRESS holds the text "NONE" here rather than an empty string.
                defaultParamList.Add(new Params { Key = "MAINTENANCE_ADDRESS", Value = "NONE", Description = "Adresse HTTP de l'image maintenance" });
            }

            if (!paramList.ContainsKey("DISPLAY_RESUME"))
            {
                defaultParamList.Add(new Params { Key = "DISPLAY_RESUME", Value = "1", Description = "Afficher le résumé de la composition" });
            }

            if (!paramList.ContainsKey("DESIGN"))
            {
                defaultParamList.Add(new Params { Key = "DESIGN", Value = "", Description = "Paramétrage couleurs" });
            }

            if (!paramList.ContainsKey("THEME"))
            {
                // The theme, both colours and the font match LoadParamDefault.
                defaultParamList.Add(new Params { Key = "THEME", Value = "3", Description = "Thème" });
            }

            if (!paramList.ContainsKey("PRIMARY_COLOR"))
            {
                defaultParamList.Add(new Params { Key = "PRIMARY_COLOR", Value = " #FCE440", Description = "Thème Bicouleur" });
            }

            if (!paramList.ContainsKey("SECONDARY_COLOR"))
            {
                defaultParamList.Add(new Params { Key = "SECONDARY_COLOR", Value = "Black", Description = "Thème Bicouleur" });
            }

            if (!paramList.ContainsKey("FONT"))
            {
                defaultParamList.Add(new Params { Key = "FONT", Value = "1", Description = "Police" });
            }
			
			// The last two keys match LoadParamDefault. Keys appended here reach existing
			// databases on their next seed without touching stored values.
			if (!paramList.ContainsKey("MAINTENANCE_SCHEDULE"))
            {
                defaultParamList.Add(new Params { Key = "MAINTENANCE_SCHEDULE", Value = "", Description = "Planning du mode maintenance" });
            }
			
			if (!paramList.ContainsKey("PRODUCTS_DESC_REQUIRED"))
            {
                defaultParamList.Add(new Params { Key = "PRODUCTS_DESC_REQUIRED", Value = "0", Description = "Permet d'afficher les descriptions lors de clic sur le produit" });
            }
        }
    }
}
