/*
 * Reads and saves application settings that are stored as key/value rows in the database, some of
 * which a local config.ini overrides; LocalConfig holds that file's parsed contents in memory.
 * Get, GetAll and GetProduct copy rows into Parameter objects. GetAllManagement turns the rows
 * into a typed ParamManagement and then lays the printer, terminal and trestle INI values over it.
 * Update(ParamManagement) writes the printer, terminal, trestle, cash register and HUBOS terminal
 * values to config.ini, replaces LocalConfig's in-memory INI data, and then saves the rest through
 * Update(List<Parameter>), which only changes rows that already exist. The static Merge lays INI
 * values over a Common.Param, sets several LocalConfig properties, and fills
 * LocalConfig.DesignParamList once from the design section.
 */
using IniParser;
using IniParser.Model;
using ElneTro.Common;
using ElneTro.Data;
using ElneTro.UI.ViewModel;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace ElneTro.UI.Service
{
    /// <summary>
    /// Service over the settings table. _db is not declared in this class, so it is inherited from
    /// AService. Get, GetAll, GetProduct and GetAllManagement only read. The two Update overloads
    /// write. Merge is static and touches only LocalConfig and the object it is given.
    /// </summary>
    public class ServiceParameter : AService
    {
        /// <summary>
        /// Opened once per instance for the running executable's configuration file. In this class
        /// its only use is the Save at the end of Update(ParamManagement), and no line here changes
        /// it.
        /// </summary>
        readonly Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

        /// <summary>
        /// Looks up one stored row by key and returns a new Parameter holding its key, value and
        /// description; Type is not set. The result is a separate object, so editing it changes
        /// nothing stored until it is passed to Update(List&lt;Parameter&gt;).
        /// </summary>
        public Parameter Get(string paramKey)
        {
            var p = _db.Params.Get(paramKey);
            return new Parameter
            {
                Key = p.Key,
                Value = p.Value,
                Description = p.Description
            };
        }

        /// <summary>
        /// Copies every stored row the same way Get copies one. ToList runs the query at once, so
        /// the returned list is a snapshot and later table changes do not appear in it.
        /// </summary>
        public List<Parameter> GetAll()
        {
            return _db.Params.Get().Select(p => new Parameter
            {
                Key = p.Key,
                Value = p.Value,
                Description = p.Description
            }).ToList();
        }

        /// <summary>
        /// Builds the typed settings model used for editing. Every row is first indexed by key, and
        /// each listed key is converted to its field's type. Then the printer, terminal and trestle
        /// entries from LocalConfig's INI data replace the database values wherever the INI gives
        /// non-empty text. Update(ParamManagement) is the matching write.
        /// </summary>
        public ParamManagement GetAllManagement()
        {
            // ToDictionary throws ArgumentException when two rows share a key. Each paramList[...]
            // read below throws KeyNotFoundException when its row is absent, so every key named in
            // the initializer must exist in the table for this method to return.
            var paramList = _db.Params.Get().ToDictionary(p => p.Key, p => p.Value);

            // Numeric fields go through Convert. A null value gives 0, but empty or non-numeric
            // text throws FormatException, and a value outside the target range throws
            // OverflowException, e.g. "40000" for an Int16 field. Flags are true only for the
            // exact text "1", so "true" or " 1" reads as false. PRINTER_SPEED alone turns empty
            // text into 0 instead of throwing. HUBOS_SOCKET is set to false rather than read from
            // a row.
            var model = new ParamManagement
            {
                TER_TYPE = paramList["TER_TYPE"],
                TER_PORT = paramList["TER_PORT"],
                TER_NUMBER = Convert.ToInt16(paramList["TER_NUMBER"]),
                HUBOS_URL = paramList["HUBOS_URL"],
                HUBOS_LOGIN = paramList["HUBOS_LOGIN"],
                HUBOS_PASSWORD = paramList["HUBOS_PASSWORD"],
                HUBOS_LICENSE = paramList["HUBOS_LICENSE"],
                HUBOS_SHOP = paramList["HUBOS_SHOP"],
                HUBOS_TERMINAL = paramList["HUBOS_TERMINAL"],
                HUBOS_ORDER_STATE = Convert.ToInt16(paramList["HUBOS_ORDER_STATE"]),
                CS_TYPE = paramList["CS_TYPE"],
                CS_POS = paramList["CS_POS"],
                CS_BEC = paramList["CS_BEC"],
                CS_SELLER = Convert.ToInt16(paramList["CS_SELLER"]),
                CS_PAYMENT_CARD = Convert.ToInt32(paramList["CS_PAYMENT_CARD"]),
                CS_PAYMENT_DIF = Convert.ToInt16(paramList["CS_PAYMENT_DIF"]),
                CS_HOST = paramList["CS_HOST"],
                CS_LOGIN = paramList["CS_LOGIN"],
                CS_PASSWORD = paramList["CS_PASSWORD"],
                CS_DB = paramList["CS_DB"],
                CS_TAX_20 = Convert.ToInt16(paramList["CS_TAX_20"]),
                CS_TAX_10 = Convert.ToInt16(paramList["CS_TAX_10"]),
                CS_TAX_7 = Convert.ToInt16(paramList["CS_TAX_7"]),
                CS_TAX_5 = Convert.ToInt16(paramList["CS_TAX_5"]),
                CS_API_URL = paramList["CS_API_URL"],
                CS_API_LOGIN = paramList["CS_API_LOGIN"],
                CS_API_PASSWORD = paramList["CS_API_PASSWORD"],
                PRINTER_TYPE = paramList["PRINTER_TYPE"],
                PRINTER_PORT = paramList["PRINTER_PORT"],
                PRINTER_SPEED = !string.IsNullOrEmpty(paramList["PRINTER_SPEED"]) ? Convert.ToInt32(paramList["PRINTER_SPEED"]) : 0,
                PRINTER_TEMPLATE = paramList["PRINTER_TEMPLATE"],
                PRINTER_TEMPLATE_ERROR = paramList["PRINTER_TEMPLATE_ERROR"],
                PRINTER_WRITE_TAX = paramList["PRINTER_WRITE_TAX"] == "1",
                PREPARATION_TIME = paramList["PREPARATION_TIME"] == "1",
                SCHEDULE = paramList["SCHEDULE"],
                PAYMENT_CASH_DISABLED = paramList["PAYMENT_CASH_DISABLED"] == "1",
                PAYMENT_TPE_DISABLED = paramList["PAYMENT_TPE_DISABLED"] == "1",
                HUBOS_SOCKET = false,
                CONSUMPTION_CHOICE = paramList["CONSUMPTION_CHOICE"]== "1",
                DRAGANDDROP = paramList["DRAGANDDROP"] == "1",
                TRESTLE_MANAGEMENT = paramList["TRESTLE_MANAGEMENT"] == "1",
                TRESTLE_ONLYONSPOT = paramList["TRESTLE_ONLYONSPOT"] == "1",
                TRESTLE_BIPPER = paramList["TRESTLE_BIPPER"] == "1",
                PRODUCT_BY_PAGE = Convert.ToInt16(paramList["PRODUCT_BY_PAGE"]),
                CATEGORY_BY_PAGE = Convert.ToInt16(paramList["CATEGORY_BY_PAGE"]),
                ADS_TIME = Convert.ToInt16(paramList["ADS_TIME"]),
                ADS_ADDRESS = paramList["ADS_ADDRESS"],
                DISPLAY_MODE_FRONT = Convert.ToInt16(paramList["DISPLAY_MODE_FRONT"]),
                DISPLAY_MODE_BACK = Convert.ToInt16(paramList["DISPLAY_MODE_BACK"]),
                AUTO_MENU_STEPS = paramList["AUTO_MENU_STEPS"] == "1",
                STOCK = paramList["STOCK"] == "1",                
                CUSTOMER_MANAGEMENT = paramList["CUSTOMER_MANAGEMENT"] == "1",
                DEV_MODE = paramList["DEV_MODE"] == "1",
                LOYALTY_REF = paramList["LOYALTY_REF"],
                LOYALTY_LOGIN = paramList["LOYALTY_LOGIN"],
                LOYALTY_PASSWORD = paramList["LOYALTY_PASSWORD"],
                LOYALTY_ENTITY = paramList["LOYALTY_ENTITY"],
                LOYALTY_CLIENT = paramList["LOYALTY_CLIENT"],
                LOYALTY_SECRET = paramList["LOYALTY_SECRET"],
                LOYALTY_CUSTOMER_ADD = paramList["LOYALTY_CUSTOMER_ADD"] == "1",
                LOYALTY_GLOBALDISCOUNT_PRODUCTS = paramList["LOYALTY_GLOBALDISCOUNT_PRODUCTS"],
                CGU = paramList["CGU"],
                LOYALTY_RULES = paramList["LOYALTY_RULES"],
                HOME_RETURN = paramList["HOME_RETURN"] == "1",
                RESET_TIME = Convert.ToInt16(paramList["RESET_TIME"]),
                MAINTENANCE = paramList["MAINTENANCE"] == "1",
                AUTOMATIC_LAUNCH = paramList["AUTOMATIC_LAUNCH"] == "1",
                LANGUAGE_VISIBILITY = paramList["LANGUAGE_VISIBILITY"] == "1",
                COMPOSITION_DYNAMIC_PRICE = paramList["COMPOSITION_DYNAMIC_PRICE"] == "1",
                FLAGSHIP_PRODUCT_PAGE = paramList["FLAGSHIP_PRODUCT_PAGE"] == "1",
                SHOP_NAME = paramList["SHOP_NAME"],
                WEBSITE_ADDRESS = paramList["WEBSITE_ADDRESS"],
                COMPOSITION_DISPLAY_PRICE = paramList["COMPOSITION_DISPLAY_PRICE"] == "1",
                DARK_MODE = paramList["DARK_MODE"] == "1",
                MAINTENANCE_ADDRESS = paramList["MAINTENANCE_ADDRESS"],
                DISPLAY_RESUME = paramList["DISPLAY_RESUME"] == "1",
                DESIGN = paramList["DESIGN"],
                THEME = Convert.ToInt16(paramList["THEME"]),
                PRIMARY_COLOR = paramList["PRIMARY_COLOR"],
                SECONDARY_COLOR = paramList["SECONDARY_COLOR"],
                FONT = paramList["FONT"],
                MAINTENANCE_SCHEDULE = paramList["MAINTENANCE_SCHEDULE"],
                PRODUCTS_DESC_REQUIRED = paramList["PRODUCTS_DESC_REQUIRED"] == "1"
            };

            // This is the parsed INI that LocalConfig holds in memory, not the file on disk. After
            // Update(ParamManagement) it is the data just written, so a read right after a save
            // already sees the new INI values.
            IniData data = LocalConfig.Instance.Data;
            // The whole block is skipped when the section lookup gives null. Inside it, a key
            // whose text is null or empty leaves the database value in place, so only a filled INI
            // entry wins.
            if (data["printer"] != null)
            {
                model.PRINTER_PORT = !string.IsNullOrEmpty(data["printer"]["port"]) ? data["printer"]["port"] : model.PRINTER_PORT;
                model.PRINTER_TYPE = !string.IsNullOrEmpty(data["printer"]["type"]) ? data["printer"]["type"] : model.PRINTER_TYPE;
                // The INI speed is parsed with Convert.ToInt32, which throws FormatException on
                // non-numeric text. Example: database PRINTER_SPEED "19200" with INI speed=9600
                // gives 9600, while an INI line speed= with nothing after it keeps 19200.
                model.PRINTER_SPEED = !string.IsNullOrEmpty(data["printer"]["speed"]) ? Convert.ToInt32(data["printer"]["speed"]) : model.PRINTER_SPEED;
            }
            // Terminal values follow the same rule as the printer ones: non-empty INI text
            // replaces what the table gave, and anything else keeps it.
            if (data["terminal"] != null)
            {
                model.TER_PORT = !string.IsNullOrEmpty(data["terminal"]["port"]) ? data["terminal"]["port"] : model.TER_PORT;
                // TER_NUMBER is parsed from the INI with Convert.ToInt32. INI number=3 replaces
                // the table's value with 3, and non-numeric INI text throws.
                model.TER_NUMBER = !string.IsNullOrEmpty(data["terminal"]["number"]) ? Convert.ToInt32(data["terminal"]["number"]) : model.TER_NUMBER;
                model.TER_TYPE = !string.IsNullOrEmpty(data["terminal"]["type"]) ? data["terminal"]["type"] : model.TER_TYPE;
            }
            if (data["general"] != null)
            {
                // A non-empty INI entry decides the flag outright. "1" gives true, and any other
                // text, "0" included, gives false even when the table holds "1". Only a missing or
                // empty INI entry leaves the table's flag.
                model.TRESTLE_MANAGEMENT = !string.IsNullOrEmpty(data["general"]["trestle"]) ? data["general"]["trestle"] == "1" : model.TRESTLE_MANAGEMENT;
                model.TRESTLE_ONLYONSPOT = !string.IsNullOrEmpty(data["general"]["trestleOnlyOnspot"]) ? data["general"]["trestleOnlyOnspot"] == "1" : model.TRESTLE_ONLYONSPOT;
                model.TRESTLE_BIPPER = !string.IsNullOrEmpty(data["general"]["trestleBipper"]) ? data["general"]["trestleBipper"] == "1" : model.TRESTLE_BIPPER;
            }


            // Of the INI overrides that Merge applies, only the printer, terminal and trestle ones
            // are applied here. The cash register site and point of sale, the HUBOS terminal, and
            // the general payment, display, dev and maintenance flags come from the table alone in
            // this model.
            return model;
        }

        /// <summary>
        /// Returns the rows for three named keys only, copied into Parameter objects the same way
        /// Get does, again without Type.
        /// </summary>
        public List<Parameter> GetProduct()
        {
            var checkList = new string[] { "PREPARATION_TIME", "STOCK", "LOYALTY_GLOBALDISCOUNT_PRODUCTS" };
            return _db.Params.Get(checkList).Select(p => new Parameter
            {
                Key = p.Key,
                Value= p.Value,
                Description = p.Description,
            }).ToList();
        }

        /// <summary>
        /// Writes new values for rows that already exist. The loop walks the stored rows, not
        /// modelList, so an entry whose key has no stored row is ignored and no row is ever added.
        /// Only Value is copied; Description and other stored fields stay as they were.
        /// </summary>
        public void Update(List<Parameter> modelList)
        {
            // The try covers the whole loop, so the first exception stops it, and rows written
            // before that point are not undone here.
            try
            {
                foreach (var entity in _db.Params.Get())
                {
                    // This is a linear search for each stored row. When modelList holds the same
                    // key twice, the first entry wins and the later one has no effect.
                    var model = modelList.Where(m => m.Key == entity.Key).FirstOrDefault();
                    // Rows with no matching entry are left unchanged and are not written back.
                    if (model is not null)
                    {
                        entity.Value = model.Value;
                        // Each matched row is written on its own as soon as its value is set, not
                        // in one batch after the loop.
                        _db.Params.Update(entity);
                    }
                }
            }
            catch (Exception exc)
            {
                // Only the exception message is logged and nothing is rethrown, so callers,
                // Update(ParamManagement) included, cannot tell that part or all of the save
                // failed.
                ServiceLog.Write(exc.Message, false);
            }
        }

        /// <summary>
        /// Saves the edited settings in two places. Printer, terminal, trestle, register site and
        /// point-of-sale and HUBOS terminal values go to the local INI file, and everything in the
        /// list goes to the database. The INI write is needed
        /// because GetAllManagement and Merge let the INI override the database. Writing only the
        /// database would leave the old INI value masking the new one on the next read.
        /// </summary>
        public void Update(ParamManagement p)
        {
            // This is the database side of the save. Flags are stored as "1" or "0", the text
            // GetAllManagement tests for, and numbers as their ToString text, which Convert reads
            // back. The TER_* fields, PRINTER_TYPE, PRINTER_PORT and PRINTER_SPEED are absent, so
            // this method leaves their table rows unchanged, and HUBOS_SOCKET is not saved at all.
            // CS_BEC, CS_POS, HUBOS_TERMINAL and the three trestle flags are saved both here and
            // in the INI.
            var modelList = new List<Parameter>
            {
                new Parameter { Key = "CS_HOST", Value = p.CS_HOST },
                new Parameter { Key = "CS_LOGIN", Value = p.CS_LOGIN},
                new Parameter { Key = "CS_PASSWORD", Value = p.CS_PASSWORD},
                new Parameter { Key = "CS_DB", Value = p.CS_DB },
                new Parameter { Key = "CS_PAYMENT_CARD", Value = p.CS_PAYMENT_CARD.ToString() },
                new Parameter { Key = "CS_PAYMENT_DIF", Value = p.CS_PAYMENT_DIF.ToString() },
                new Parameter { Key = "CS_SELLER", Value = p.CS_SELLER.ToString() },
                new Parameter { Key = "CS_TAX_10", Value = p.CS_TAX_10.ToString() },
                new Parameter { Key = "CS_TAX_20", Value = p.CS_TAX_20.ToString() },
                new Parameter { Key = "CS_TAX_5", Value = p.CS_TAX_5.ToString() },
                new Parameter { Key = "CS_TAX_7", Value = p.CS_TAX_7.ToString() },
                new Parameter { Key = "CS_API_URL", Value = p.CS_API_URL },
                new Parameter { Key = "CS_API_LOGIN", Value = p.CS_API_LOGIN },
                new Parameter { Key = "CS_API_PASSWORD", Value = p.CS_API_PASSWORD },
                new Parameter { Key = "CS_TYPE", Value = p.CS_TYPE },
                new Parameter { Key = "CS_POS", Value = p.CS_POS },
                new Parameter { Key = "CS_BEC", Value = p.CS_BEC },
                new Parameter { Key = "HUBOS_LICENSE", Value = p.HUBOS_LICENSE },
                new Parameter { Key = "HUBOS_LOGIN", Value = p.HUBOS_LOGIN },
                new Parameter { Key = "HUBOS_PASSWORD", Value = p.HUBOS_PASSWORD},
                new Parameter { Key = "HUBOS_SHOP", Value = p.HUBOS_SHOP },
                new Parameter { Key = "HUBOS_TERMINAL", Value = p.HUBOS_TERMINAL},
                new Parameter { Key = "HUBOS_URL", Value = p.HUBOS_URL },
                new Parameter { Key = "HUBOS_ORDER_STATE", Value = p.HUBOS_ORDER_STATE.ToString() },
                new Parameter { Key = "PAYMENT_CASH_DISABLED", Value = p.PAYMENT_CASH_DISABLED ? "1": "0" },
                new Parameter { Key = "PAYMENT_TPE_DISABLED", Value = p.PAYMENT_TPE_DISABLED ? "1" : "0" },
                new Parameter { Key = "PREPARATION_TIME", Value = p.PREPARATION_TIME ? "1": "0" },
                new Parameter { Key = "PRINTER_TEMPLATE", Value = p.PRINTER_TEMPLATE },
                new Parameter { Key = "PRINTER_TEMPLATE_ERROR", Value = p.PRINTER_TEMPLATE_ERROR },
                new Parameter { Key = "PRINTER_WRITE_TAX", Value = p.PRINTER_WRITE_TAX ? "1": "0" },
                new Parameter { Key = "SCHEDULE", Value = p.SCHEDULE },
                new Parameter { Key = "CONSUMPTION_CHOICE", Value = p.CONSUMPTION_CHOICE ? "1" : "0" },
                new Parameter { Key = "DRAGANDDROP", Value = p.DRAGANDDROP ? "1" : "0" },
                new Parameter { Key = "TRESTLE_MANAGEMENT", Value = p.TRESTLE_MANAGEMENT ? "1" : "0" },
                new Parameter { Key = "TRESTLE_ONLYONSPOT", Value = p.TRESTLE_ONLYONSPOT ? "1" : "0" },
                new Parameter { Key = "TRESTLE_BIPPER", Value = p.TRESTLE_BIPPER ? "1" : "0" },
                new Parameter { Key = "PRODUCT_BY_PAGE", Value = p.PRODUCT_BY_PAGE.ToString() },  
                new Parameter { Key = "CATEGORY_BY_PAGE", Value = p.CATEGORY_BY_PAGE.ToString() },    
                new Parameter { Key = "ADS_TIME", Value = p.ADS_TIME.ToString() },    
                new Parameter { Key = "ADS_ADDRESS", Value = p.ADS_ADDRESS },    
                new Parameter { Key = "DISPLAY_MODE_FRONT", Value = p.DISPLAY_MODE_FRONT.ToString() },    
                new Parameter { Key = "DISPLAY_MODE_BACK", Value = p.DISPLAY_MODE_BACK.ToString() },
                new Parameter { Key = "AUTO_MENU_STEPS", Value = p.AUTO_MENU_STEPS ? "1" : "0" },
                new Parameter { Key = "STOCK", Value = p.STOCK ? "1" : "0" },
                new Parameter { Key = "CUSTOMER_MANAGEMENT", Value = p.CUSTOMER_MANAGEMENT ? "1" : "0" },
                new Parameter { Key = "DEV_MODE", Value = p.DEV_MODE ? "1" : "0" },
                new Parameter { Key = "LOYALTY_REF", Value = p.LOYALTY_REF },
                new Parameter { Key = "LOYALTY_LOGIN", Value = p.LOYALTY_LOGIN },
                new Parameter { Key = "LOYALTY_PASSWORD", Value = p.LOYALTY_PASSWORD },
                new Parameter { Key = "LOYALTY_ENTITY", Value = p.LOYALTY_ENTITY },
                new Parameter { Key = "LOYALTY_SECRET", Value = p.LOYALTY_SECRET },
                new Parameter { Key = "LOYALTY_CLIENT", Value = p.LOYALTY_CLIENT },
                new Parameter { Key = "LOYALTY_CUSTOMER_ADD", Value = p.LOYALTY_CUSTOMER_ADD ? "1" : "0" },
                new Parameter { Key = "LOYALTY_GLOBALDISCOUNT_PRODUCTS", Value = p.LOYALTY_GLOBALDISCOUNT_PRODUCTS },
                new Parameter { Key = "CGU", Value = p.CGU },
                new Parameter { Key = "LOYALTY_RULES", Value = p.LOYALTY_RULES },
                new Parameter { Key = "DEV_MODE", Value = p.DEV_MODE ? "1" : "0" },
                new Parameter { Key = "RESET_TIME", Value = p.RESET_TIME.ToString() },
                new Parameter { Key = "HOME_RETURN", Value = p.HOME_RETURN ? "1" : "0" },
                new Parameter { Key = "MAINTENANCE", Value = p.MAINTENANCE ? "1" : "0" },
                new Parameter { Key = "AUTOMATIC_LAUNCH", Value = p.AUTOMATIC_LAUNCH ? "1" : "0" },
                new Parameter { Key = "LANGUAGE_VISIBILITY", Value = p.LANGUAGE_VISIBILITY ? "1" : "0" },
                new Parameter { Key = "COMPOSITION_DYNAMIC_PRICE", Value = p.COMPOSITION_DYNAMIC_PRICE ? "1" : "0" },
                new Parameter { Key = "FLAGSHIP_PRODUCT_PAGE", Value = p.FLAGSHIP_PRODUCT_PAGE ? "1" : "0" },
                new Parameter { Key = "SHOP_NAME", Value = p.SHOP_NAME },
                new Parameter { Key = "WEBSITE_ADDRESS", Value = p.WEBSITE_ADDRESS },
                new Parameter { Key = "COMPOSITION_DISPLAY_PRICE", Value = p.COMPOSITION_DISPLAY_PRICE ? "1" : "0" },
                new Parameter { Key = "DARK_MODE", Value = p.DARK_MODE ? "1" : "0" },
                new Parameter { Key = "MAINTENANCE_ADDRESS", Value = p.MAINTENANCE_ADDRESS},
                new Parameter { Key = "DISPLAY_RESUME", Value = p.DISPLAY_RESUME ? "1" : "0" },
                new Parameter { Key = "DESIGN", Value = p.DESIGN },
                new Parameter { Key = "THEME", Value = p.THEME.ToString() },
                new Parameter { Key = "PRIMARY_COLOR", Value = p.PRIMARY_COLOR },
                new Parameter { Key = "SECONDARY_COLOR", Value = p.SECONDARY_COLOR },
                new Parameter { Key = "FONT", Value = p.FONT },
                new Parameter { Key = "MAINTENANCE_SCHEDULE", Value = p.MAINTENANCE_SCHEDULE},
                new Parameter { Key = "PRODUCTS_DESC_REQUIRED", Value = p.PRODUCTS_DESC_REQUIRED ? "1": "0" }
            };

            // The singleton supplies the folder path for the file and receives the new in-memory
            // data.
            LocalConfig localConfig = LocalConfig.Instance;

            FileIniDataParser parser = new FileIniDataParser();
            // The file is read fresh from disk rather than taken from LocalConfig.Data, and the
            // same object is written back. Keys and sections this method does not set therefore
            // keep their current file values.
            IniData data = parser.ReadFile(localConfig.UserFolderRoot + "\\config.ini");

            // The printer values go only to the INI. After this save GetAllManagement takes them
            // from the file, while the table's printer rows stay as they were.
            data["printer"]["type"] = p.PRINTER_TYPE;
            data["printer"]["port"] = p.PRINTER_PORT;
            // Speed is written as plain integer text so Convert.ToInt32 in GetAllManagement can
            // parse it back. A speed of 0 is written as "0", which is non-empty, so it still
            // overrides the table.
            data["printer"]["speed"] = p.PRINTER_SPEED.ToString();

            data["terminal"]["type"] = p.TER_TYPE;
            // The terminal number is stored the same way: GetAllManagement reads it back with
            // Convert.ToInt32, and Merge copies it as text.
            data["terminal"]["number"] = p.TER_NUMBER.ToString();
            data["terminal"]["port"] = p.TER_PORT;

            // Flags are written as "1" or "0" because both readers treat only "1" as on. Writing
            // "0" rather than leaving the key empty lets a switched-off flag override a table
            // value of "1".
            data["general"]["trestle"] = p.TRESTLE_MANAGEMENT ? "1" : "0";
            data["general"]["trestleOnlyOnspot"] = p.TRESTLE_ONLYONSPOT ? "1" : "0";
            data["general"]["trestleBipper"] = p.TRESTLE_BIPPER ? "1" : "0";

            // CS_BEC and CS_POS are stored under siteId and pointOfSaleId, the keys Merge reads
            // back into CS_BEC and CS_POS.
            data["cashregister"]["siteId"] = p.CS_BEC;
            data["cashregister"]["pointOfSaleId"] = p.CS_POS;

            // Merge reads this key back from [hubos] terminal into HUBOS_TERMINAL.
            data["hubos"]["terminal"] = p.HUBOS_TERMINAL;

            // The INI is written before the table. If the table update then fails, the failure is
            // only logged, so the INI keeps the new values while some table rows may keep old
            // ones.
            parser.WriteFile(localConfig.UserFolderRoot+"\\config.ini", data);
            // The settings in memory follow the file, so the Merge that follows a save lays the
            // new values, not the old ones, over the database.
            localConfig.Data = data;

            // Saves the executable configuration opened when this service was created;
            // ConfigurationSaveMode.Modified limits the write to settings marked as changed.
            config.Save(ConfigurationSaveMode.Modified);

            // The table write comes last and goes through the list overload, which only changes
            // rows that already exist.
            Update(modelList);
        }

        /// <summary>
        /// Lays INI values over a Common.Param in place and sets several LocalConfig properties
        /// from the same data. The Param fields assigned here take the INI text unchanged, with no
        /// parsing, so numbers and flags stay strings. Each override needs non-empty INI text;
        /// otherwise the existing value is kept. Nothing is returned, and nothing is written to
        /// disk or to the table.
        /// </summary>
        public static void Merge(Common.Param paramList)
        {
            LocalConfig localConfig = LocalConfig.Instance;

            // Terminal values are copied as raw text, so TER_NUMBER stays a string here, unlike
            // the Convert.ToInt32 parse in GetAllManagement.
            if (localConfig.Data["terminal"] != null)
            {
                paramList.TER_PORT = !string.IsNullOrEmpty(localConfig.Data["terminal"]["port"]) ? localConfig.Data["terminal"]["port"] : paramList.TER_PORT;
                paramList.TER_NUMBER = !string.IsNullOrEmpty(localConfig.Data["terminal"]["number"]) ? localConfig.Data["terminal"]["number"] : paramList.TER_NUMBER;
                paramList.TER_TYPE = !string.IsNullOrEmpty(localConfig.Data["terminal"]["type"]) ? localConfig.Data["terminal"]["type"] : paramList.TER_TYPE;
            }
            // Without a [general] section, this block does not touch SharedFolderRoot, Debug,
            // BetaMode, MessageOrderSuccess or RepositoryTimer; they keep whatever values they had
            // before the call.
            if (localConfig.Data["general"] != null)
            {
                // Falls back to UserFolderRoot when sharedFolderRoot is missing or empty. The else
                // branch of the printer check further down can still reset it to UserFolderRoot
                // afterwards.
                localConfig.SharedFolderRoot = !string.IsNullOrEmpty(localConfig.Data["general"]["sharedFolderRoot"]) ? localConfig.Data["general"]["sharedFolderRoot"] : localConfig.UserFolderRoot;

                // Debug is true only for the exact text "true" or "1". The comparison is ordinal
                // and case-sensitive, so "True" or "yes" gives false. A missing key also gives
                // false, replacing any earlier value.
                localConfig.Debug = !string.IsNullOrEmpty(localConfig.Data["general"]["debug"]) && (localConfig.Data["general"]["debug"] == "true" || localConfig.Data["general"]["debug"] == "1");
                // BetaMode follows the same rule as Debug.
                localConfig.BetaMode = !string.IsNullOrEmpty(localConfig.Data["general"]["betaMode"]) && (localConfig.Data["general"]["betaMode"] == "true" || localConfig.Data["general"]["betaMode"]  == "1");
                // This is set on every call that finds a [general] section, so removing the key
                // clears an earlier message to empty text.
                localConfig.MessageOrderSuccess = !string.IsNullOrEmpty(localConfig.Data["general"]["messageOrderSuccess"]) ? localConfig.Data["general"]["messageOrderSuccess"] : "";

                // The payment entries are copied as is, so a value such as "true" reaches
                // paramList unchanged rather than being turned into "1" or "0".
                paramList.PAYMENT_TPE_DISABLED = !string.IsNullOrEmpty(localConfig.Data["general"]["paymentTpeDisabled"]) ? localConfig.Data["general"]["paymentTpeDisabled"] : paramList.PAYMENT_TPE_DISABLED;
                paramList.PAYMENT_CASH_DISABLED = !string.IsNullOrEmpty(localConfig.Data["general"]["paymentCashDisabled"]) ? localConfig.Data["general"]["paymentCashDisabled"] : paramList.PAYMENT_CASH_DISABLED;
                // Display modes are kept as text here. GetAllManagement reads the table values
                // with Convert.ToInt16 and does not apply these INI entries.
                paramList.DISPLAY_MODE_FRONT = !string.IsNullOrEmpty(localConfig.Data["general"]["displayModeFront"]) ? localConfig.Data["general"]["displayModeFront"] : paramList.DISPLAY_MODE_FRONT;
                paramList.DISPLAY_MODE_BACK = !string.IsNullOrEmpty(localConfig.Data["general"]["displayModeBack"]) ? localConfig.Data["general"]["displayModeBack"] : paramList.DISPLAY_MODE_BACK;

                // Like the payment entries above, devMode and maintenance have no INI override in
                // GetAllManagement, so the model built there and the Param filled here can hold
                // different values for them.
                paramList.DEV_MODE = !string.IsNullOrEmpty(localConfig.Data["general"]["devMode"]) ? localConfig.Data["general"]["devMode"] : paramList.DEV_MODE;
                paramList.MAINTENANCE = !string.IsNullOrEmpty(localConfig.Data["general"]["maintenance"]) ? localConfig.Data["general"]["maintenance"] : paramList.MAINTENANCE;
                // The trestle keys are the ones Update(ParamManagement) writes, so after a save
                // this copies the "1" or "0" text written there.
                paramList.TRESTLE_MANAGEMENT = !string.IsNullOrEmpty(localConfig.Data["general"]["trestle"]) ? localConfig.Data["general"]["trestle"] : paramList.TRESTLE_MANAGEMENT;
                paramList.TRESTLE_ONLYONSPOT = !string.IsNullOrEmpty(localConfig.Data["general"]["trestleOnlyOnspot"]) ? localConfig.Data["general"]["trestleOnlyOnspot"] : paramList.TRESTLE_ONLYONSPOT;
                paramList.TRESTLE_BIPPER = !string.IsNullOrEmpty(localConfig.Data["general"]["trestleBipper"]) ? localConfig.Data["general"]["trestleBipper"] : paramList.TRESTLE_BIPPER;
                
                // A comma is swapped for a decimal point and the text is parsed with the invariant
                // culture, so "1.5" and "1,5" both read as 1.5 on any machine. A missing or empty
                // entry gives 1.
                localConfig.RepositoryTimer = !string.IsNullOrEmpty(localConfig.Data["general"]["repositoryTimer"]) ? Convert.ToDecimal(localConfig.Data["general"]["repositoryTimer"]?.Replace(",", "."), CultureInfo.InvariantCulture) : 1;
            }

            if (localConfig.Data["printer"] != null)
            {
                // Printer values are copied as text, so PRINTER_SPEED stays a string here.
                paramList.PRINTER_PORT = !string.IsNullOrEmpty(localConfig.Data["printer"]["port"]) ? localConfig.Data["printer"]["port"] : paramList.PRINTER_PORT;
                paramList.PRINTER_TYPE = !string.IsNullOrEmpty(localConfig.Data["printer"]["type"]) ? localConfig.Data["printer"]["type"] : paramList.PRINTER_TYPE;
                paramList.PRINTER_SPEED = !string.IsNullOrEmpty(localConfig.Data["printer"]["speed"]) ? localConfig.Data["printer"]["speed"] : paramList.PRINTER_SPEED;
            }
            else
            {
                // With no [printer] section, SharedFolderRoot is reset to UserFolderRoot
                // regardless of [general]. Example: an INI that sets [general] sharedFolderRoot to
                // a shared path but has no [printer] section ends this call with SharedFolderRoot
                // equal to UserFolderRoot.
                localConfig.SharedFolderRoot = localConfig.UserFolderRoot;
            }
            if (localConfig.Data["hubos"] != null)
            {
                // Reads back the [hubos] terminal key that Update(ParamManagement) writes.
                paramList.HUBOS_TERMINAL = !string.IsNullOrEmpty(localConfig.Data["hubos"]["terminal"]) ? localConfig.Data["hubos"]["terminal"] : paramList.HUBOS_TERMINAL;
            }
            if (localConfig.Data["cashregister"] != null)
            {
                // siteId fills CS_BEC and pointOfSaleId fills CS_POS, matching the names used on
                // save.
                paramList.CS_BEC = !string.IsNullOrEmpty(localConfig.Data["cashregister"]["siteId"]) ? localConfig.Data["cashregister"]["siteId"] : paramList.CS_BEC;
                paramList.CS_POS = !string.IsNullOrEmpty(localConfig.Data["cashregister"]["pointOfSaleId"]) ? localConfig.Data["cashregister"]["pointOfSaleId"] : paramList.CS_POS;
            }
            // The design list is filled only while it is empty, so repeated Merge calls add no
            // duplicates. It also means a later change to the [design] section in LocalConfig.Data
            // is not picked up until something empties the list.
            if (localConfig.Data["design"] != null && localConfig.DesignParamList.Count == 0)
            {                
                // Each block adds one entry only when its INI key has non-empty text, so the list
                // holds anywhere from none to all of these entries, in the order of the checks.
                // The stored Key is the INI key with the dot removed and the next letter
                // capitalised, e.g. mode.textColor becomes modeTextColor.
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["mode.textColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter {
                        Key = "modeTextColor",
                        Value = localConfig.Data["design"]["mode.textColor"],
                        Type = "Color"
                    });
                }
                // The INI text is stored as the Value unchanged; nothing here checks that it is a
                // valid colour.
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["mode.titleColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "modeTitleColor",
                        Value = localConfig.Data["design"]["mode.titleColor"],
                        Type = "Color"
                    });
                }
                // A missing product.titleColor simply leaves productTitleColor out of the list
                // rather than adding an entry with an empty value.
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["product.textColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "productTextColor",
                        Value = localConfig.Data["design"]["product.textColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["product.titleColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "productTitleColor",
                        Value = localConfig.Data["design"]["product.titleColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["category.textColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "categoryTextColor",
                        Value = localConfig.Data["design"]["category.textColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["category.titleColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "categoryTitleColor",
                        Value = localConfig.Data["design"]["category.titleColor"],
                        Type = "Color"
                    });
                }
                // category.paginationColor becomes categoryPaginationColor by the same dot-removal
                // rule.
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["category.paginationColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "categoryPaginationColor",
                        Value = localConfig.Data["design"]["category.paginationColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["payment.textColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "paymentTextColor",
                        Value = localConfig.Data["design"]["payment.textColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["payment.titleColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "paymentTitleColor",
                        Value = localConfig.Data["design"]["payment.titleColor"],
                        Type = "Color"
                    });
                }
                // popup1 and popup2 keep their digits in the stored key, so popup1.textColor
                // becomes popup1TextColor.
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["popup1.textColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "popup1TextColor",
                        Value = localConfig.Data["design"]["popup1.textColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["popup2.textColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "popup2TextColor",
                        Value = localConfig.Data["design"]["popup2.textColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["cartConfirm.textColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "cartConfirmTextColor",
                        Value = localConfig.Data["design"]["cartConfirm.textColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["cartCancel.textColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "cartCancelTextColor",
                        Value = localConfig.Data["design"]["cartCancel.textColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["allergen.textColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "allergenTextColor",
                        Value = localConfig.Data["design"]["allergen.textColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["home.textColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "homeTextColor",
                        Value = localConfig.Data["design"]["home.textColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["cart.titleColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "cartTitleColor",
                        Value = localConfig.Data["design"]["cart.titleColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["cartPrice.textColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "cartPriceTextColor",
                        Value = localConfig.Data["design"]["cartPrice.textColor"],
                        Type = "Color"
                    });
                }
                // A camel-cased INI prefix carries through unchanged: categoryBreadcrumb.textColor
                // becomes categoryBreadcrumbTextColor.
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["categoryBreadcrumb.textColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "categoryBreadcrumbTextColor",
                        Value = localConfig.Data["design"]["categoryBreadcrumb.textColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["categoryBreadcrumb.backgroundColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "categoryBreadcrumbBackgroundColor",
                        Value = localConfig.Data["design"]["categoryBreadcrumb.backgroundColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["cartHeader.backgroundColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "cartHeaderBackgroundColor",
                        Value = localConfig.Data["design"]["cartHeader.backgroundColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["regular.textColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "regularTextColor",
                        Value = localConfig.Data["design"]["regular.textColor"],
                        Type = "Color"
                    });
                }
                // The default.* keys are not grouped together in this sequence.
                // default.borderColor and default.color sit here, and default.buttonColor,
                // default.buttonBackground and default.backgroundColor come further down, so their
                // list positions follow that order.
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["default.borderColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "defaultBorderColor",
                        Value = localConfig.Data["design"]["default.borderColor"],
                        Type = "Color"
                    });
                }
                // default.color becomes defaultColor, with nothing between the prefix and the
                // suffix.
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["default.color"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "defaultColor",
                        Value = localConfig.Data["design"]["default.color"],
                        Type = "Color"
                    });
                }
                // Button colours follow the same rule, e.g. home.buttonColor becomes
                // homeButtonColor.
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["home.buttonColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "homeButtonColor",
                        Value = localConfig.Data["design"]["home.buttonColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["allergen.buttonColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "allergenButtonColor",
                        Value = localConfig.Data["design"]["allergen.buttonColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["category.buttonColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "categoryButtonColor",
                        Value = localConfig.Data["design"]["category.buttonColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["confirm.buttonColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "confirmButtonColor",
                        Value = localConfig.Data["design"]["confirm.buttonColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["cancel.buttonColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "cancelButtonColor",
                        Value = localConfig.Data["design"]["cancel.buttonColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["cartConfirm.buttonColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "cartConfirmButtonColor",
                        Value = localConfig.Data["design"]["cartConfirm.buttonColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["cartCancel.buttonColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "cartCancelButtonColor",
                        Value = localConfig.Data["design"]["cartCancel.buttonColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["noThanks.buttonColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "noThanksButtonColor",
                        Value = localConfig.Data["design"]["noThanks.buttonColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["default.buttonColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "defaultButtonColor",
                        Value = localConfig.Data["design"]["default.buttonColor"],
                        Type = "Color"
                    });
                }
                // default.buttonBackground is still tagged Type "Color", even though its key does
                // not end in Color.
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["default.buttonBackground"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "defaultButtonBackground",
                        Value = localConfig.Data["design"]["default.buttonBackground"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["default.backgroundColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "defaultBackgroundColor",
                        Value = localConfig.Data["design"]["default.backgroundColor"],
                        Type = "Color"
                    });
                }
                // Background colours follow, each stored as <prefix>BackgroundColor, e.g.
                // cartTotal.backgroundColor becomes cartTotalBackgroundColor.
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["cartTotal.backgroundColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "cartTotalBackgroundColor",
                        Value = localConfig.Data["design"]["cartTotal.backgroundColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["cartProduct.backgroundColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "cartProductBackgroundColor",
                        Value = localConfig.Data["design"]["cartProduct.backgroundColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["product.backgroundColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "productBackgroundColor",
                        Value = localConfig.Data["design"]["product.backgroundColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["popup.backgroundColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "popupBackgroundColor",
                        Value = localConfig.Data["design"]["popup.backgroundColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["payment.backgroundColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "paymentBackgroundColor",
                        Value = localConfig.Data["design"]["payment.backgroundColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["header.backgroundColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "headerBackgroundColor",
                        Value = localConfig.Data["design"]["header.backgroundColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["stepProcess.backgroundColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "stepProcessBackgroundColor",
                        Value = localConfig.Data["design"]["stepProcess.backgroundColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["headerAction.backgroundColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "headerActionBackgroundColor",
                        Value = localConfig.Data["design"]["headerAction.backgroundColor"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["filter.backgroundColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "filterBackgroundColor",
                        Value = localConfig.Data["design"]["filter.backgroundColor"],
                        Type = "Color"
                    });
                }
                // The two opacity keys end in .color, so they become headerOpacityColor and
                // headerCompoOpacityColor, and both are tagged Type "Color".
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["headerOpacity.color"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "headerOpacityColor",
                        Value = localConfig.Data["design"]["headerOpacity.color"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["headerCompoOpacity.color"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "headerCompoOpacityColor",
                        Value = localConfig.Data["design"]["headerCompoOpacity.color"],
                        Type = "Color"
                    });
                }
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["leftMenu.backgroundColor"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "leftMenuBackgroundColor",
                        Value = localConfig.Data["design"]["leftMenu.backgroundColor"],
                        Type = "Color"
                    });
                }
                // The two display.* entries have an empty Type instead of "Color", which is the
                // only field that sets them apart from the colour entries. Their Value is the INI
                // text as is.
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["display.compositionGridFull"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "displayCompositionGridFull",
                        Value = localConfig.Data["design"]["display.compositionGridFull"],
                        Type = ""
                    });
                }
                // This is the last check, so when the key is present its entry ends the list;
                // displayHideCategoryName also has an empty Type.
                if (!string.IsNullOrEmpty(localConfig.Data["design"]["display.hideCategoryName"]))
                {
                    localConfig.DesignParamList.Add(new Parameter
                    {
                        Key = "displayHideCategoryName",
                        Value = localConfig.Data["design"]["display.hideCategoryName"],
                        Type = ""
                    });
                }
            }
        }
    }
}
