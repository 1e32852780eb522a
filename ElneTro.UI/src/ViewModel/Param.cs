/*
 * Loads the application's settings from the data layer into a lazily created, lock-guarded
 * singleton whose string properties mirror the stored keys one for one. The first read of Instance
 * builds the object, whose constructor calls LoadData; LoadData fetches all key/value rows,
 * indexes them by key and copies each required key into its property. Values are kept as raw text,
 * so callers parse them. The second namespace adds two plain data classes for special prices and
 * their products.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ElneTro.Data;

namespace ElneTro.Common
{
    /// <summary>
    /// The only construction path is Instance, so all code shares one object and sees every write
    /// made through its public setters.
    /// </summary>
    public class Param
    {
        /// <summary>
        /// Stays null until the first successful construction; if LoadData throws inside the
        /// constructor, nothing is assigned and the next access tries again.
        /// </summary>
        private static Param _instance = null;
        /// <summary>
        /// System.Threading.Lock; EnterScope returns a scope whose disposal releases the lock,
        /// including when construction throws.
        /// </summary>
        private static readonly Lock locker = new();
        /// <summary>
        /// Private so Instance is the only way to get an object, and each object is filled by
        /// LoadData before it is published.
        /// </summary>
        private Param()
        {
            LoadData();
        }

        /// <summary>
        /// Returns the same object on every call once built; nothing here drops or replaces it.
        /// </summary>
        public static Param Instance
        {
            get
            {
                // The lock is taken on every read, not just the first, so two threads arriving
                // together build only one object.
                using (locker.EnterScope())
                {
                    if (_instance == null)
                    {
                        _instance = new Param();
                    }
                    return _instance;
                }
            }
        }

        /// <summary>
        /// Public so settings can be reread at runtime; each call overwrites every property with
        /// the stored value, discarding any value set through a setter.
        /// </summary>
        public void LoadData()
        {
            // Params.Get() is enumerated once; ToDictionary throws ArgumentException if two rows
            // share a key, and an empty result leaves the dictionary empty so the first lookup
            // below throws.
            var result = DataManagerFactory.Instance.Params.Get()
            .ToDictionary(p => p.Key, p => p.Value);


            // Each lookup uses the indexer, so a missing key throws KeyNotFoundException;
            // properties assigned before it keep their new values and those after keep their old
            // ones, which on first load leaves Instance unset.
            SHARED_FOLDER_ROOT = result["SHARED_FOLDER_ROOT"];
            TER_TYPE = result["TER_TYPE"];
            TER_PORT = result["TER_PORT"];
            TER_NUMBER = result["TER_NUMBER"];
            HUBOS_URL = result["HUBOS_URL"];
            HUBOS_LOGIN = result["HUBOS_LOGIN"];
            HUBOS_PASSWORD = result["HUBOS_PASSWORD"];
            HUBOS_LICENSE = result["HUBOS_LICENSE"];
            HUBOS_SHOP = result["HUBOS_SHOP"];
            HUBOS_TERMINAL = result["HUBOS_TERMINAL"];
            HUBOS_ORDER_STATE = result["HUBOS_ORDER_STATE"];
            CS_TYPE = result["CS_TYPE"];
            CS_POS = result["CS_POS"];
            CS_BEC = result["CS_BEC"];
            CS_SELLER = result["CS_SELLER"];
            CS_PAYMENT_CARD = result["CS_PAYMENT_CARD"];
            CS_PAYMENT_DIF = result["CS_PAYMENT_DIF"];
            CS_HOST = result["CS_HOST"];
            CS_LOGIN = result["CS_LOGIN"];
            CS_PASSWORD = result["CS_PASSWORD"];
            CS_DB = result["CS_DB"];
            CS_TAX_20 = result["CS_TAX_20"];
            CS_TAX_10 = result["CS_TAX_10"];
            CS_TAX_7 = result["CS_TAX_7"];
            CS_TAX_5 = result["CS_TAX_5"];
            CS_API_URL = result["CS_API_URL"];
            CS_API_PASSWORD = result["CS_API_PASSWORD"];
            CS_API_LOGIN = result["CS_API_LOGIN"];
            PRINTER_TYPE = result["PRINTER_TYPE"];
            PRINTER_PORT = result["PRINTER_PORT"];
            PRINTER_SPEED = result["PRINTER_SPEED"];
            PRINTER_TEMPLATE = result["PRINTER_TEMPLATE"];
            PRINTER_TEMPLATE_ERROR = result["PRINTER_TEMPLATE_ERROR"];
            PRINTER_TEMPLATE_TOP = result["PRINTER_TEMPLATE_TOP"];
            PRINTER_TEMPLATE_BOTTOM = result["PRINTER_TEMPLATE_BOTTOM"];
            PRINTER_WRITE_TAX = result["PRINTER_WRITE_TAX"];
            PREPARATION_TIME = result["PREPARATION_TIME"];
            SCHEDULE = result["SCHEDULE"];
            PAYMENT_CASH_DISABLED = result["PAYMENT_CASH_DISABLED"];
            PAYMENT_TPE_DISABLED = result["PAYMENT_TPE_DISABLED"];
            // HUBOS_SOCKET is not read from the store: every load resets it to "0", whatever a
            // setter wrote before.
            HUBOS_SOCKET = "0";
            CONSUMPTION_HOT_CHOICE = result["CONSUMPTION_HOT_CHOICE"];
            CONSUMPTION_CHOICE = result["CONSUMPTION_CHOICE"];
            CONSUMPTION_CHOICE_DEFAULT = result["CONSUMPTION_CHOICE_DEFAULT"];
            DRAGANDDROP = result["DRAGANDDROP"];
            TRESTLE_MANAGEMENT = result["TRESTLE_MANAGEMENT"];
            TRESTLE_ONLYONSPOT = result["TRESTLE_ONLYONSPOT"];
            TRESTLE_BIPPER = result["TRESTLE_BIPPER"];
            PRODUCT_BY_PAGE = result["PRODUCT_BY_PAGE"];
            CATEGORY_BY_PAGE = result["CATEGORY_BY_PAGE"];
            ADS_ADDRESS = result["ADS_ADDRESS"];
            ADS_TIME = result["ADS_TIME"];
            DISPLAY_MODE_FRONT = result["DISPLAY_MODE_FRONT"];
            DISPLAY_MODE_BACK = result["DISPLAY_MODE_BACK"];
            AUTO_MENU_STEPS = result["AUTO_MENU_STEPS"];
            STOCK = result["STOCK"];
            CUSTOMER_MANAGEMENT = result["CUSTOMER_MANAGEMENT"];
            DEV_MODE = result["DEV_MODE"];
            LOYALTY_REF = result["LOYALTY_REF"];
            LOYALTY_LOGIN = result["LOYALTY_LOGIN"];
            LOYALTY_PASSWORD = result["LOYALTY_PASSWORD"];
            LOYALTY_ENTITY = result["LOYALTY_ENTITY"];
            LOYALTY_CLIENT = result["LOYALTY_CLIENT"];
            LOYALTY_SECRET = result["LOYALTY_SECRET"];
            LOYALTY_GLOBALDISCOUNT_PRODUCTS = result["LOYALTY_GLOBALDISCOUNT_PRODUCTS"];
            HOME_RETURN = result["HOME_RETURN"];
            RESET_TIME = result["RESET_TIME"];
            MAINTENANCE = result["MAINTENANCE"];
            AUTOMATIC_LAUNCH = result["AUTOMATIC_LAUNCH"];
            LANGUAGE_VISIBILITY = result["LANGUAGE_VISIBILITY"];
            COMPOSITION_DYNAMIC_PRICE = result["COMPOSITION_DYNAMIC_PRICE"];
            FLAGSHIP_PRODUCT_PAGE = result["FLAGSHIP_PRODUCT_PAGE"];
            SHOP_NAME = result["SHOP_NAME"];
            WEBSITE_ADDRESS = result["WEBSITE_ADDRESS"];
            COMPOSITION_DISPLAY_PRICE = result["COMPOSITION_DISPLAY_PRICE"];
            DARK_MODE = result["DARK_MODE"];
            MAINTENANCE_ADDRESS = result["MAINTENANCE_ADDRESS"];
            DISPLAY_RESUME = result["DISPLAY_RESUME"];
            DESIGN = result["DESIGN"];
            LOYALTY_CUSTOMER_ADD = result["LOYALTY_CUSTOMER_ADD"];
            LOYALTY_QRCODE = result["LOYALTY_QRCODE"];
            CGU = result["CGU"];
            LOYALTY_RULES = result["LOYALTY_RULES"];
            THEME = result["THEME"];
            PRIMARY_COLOR = result["PRIMARY_COLOR"];
            SECONDARY_COLOR = result["SECONDARY_COLOR"];
            FONT = result["FONT"];
            MAINTENANCE_SCHEDULE = result["MAINTENANCE_SCHEDULE"];
            PRODUCTS_DESC_REQUIRED = result["PRODUCTS_DESC_REQUIRED"];
            AUTOSWITCH_PRODUCT = result["AUTOSWITCH_PRODUCT"];
        }

        /// <summary>
        /// All settings are strings holding the stored text unchanged; a page size stored as 12
        /// reads back as "12", and any numeric or boolean meaning is left to the code that uses
        /// them.
        /// </summary>
        public string SHARED_FOLDER_ROOT { get; set; }
        public string TER_TYPE { get; set; }
        public string TER_PORT { get; set; }
        public string TER_NUMBER { get; set; }

        public string HUBOS_URL { get; set; }
        public string HUBOS_LOGIN { get; set; }
        public string HUBOS_PASSWORD { get; set; }
        public string HUBOS_LICENSE { get; set; }
        public string HUBOS_SHOP { get; set; }
        public string HUBOS_TERMINAL { get; set; }
        public string HUBOS_ORDER_STATE { get; set; }
        public string CS_TYPE { get; set; }
        public string CS_POS { get; set; }
        public string CS_BEC { get; set; }
        public string CS_SELLER { get; set; }
        public string CS_PAYMENT_CARD { get; set; }
        public string CS_PAYMENT_DIF { get; set; }
        public string CS_HOST { get; set; }
        public string CS_LOGIN { get; set; }
        public string CS_PASSWORD { get; set; }
        public string CS_DB { get; set; }
        /// <summary>
        /// The four CS_TAX_ values are kept as text like the rest; nothing here parses or checks
        /// them.
        /// </summary>
        public string CS_TAX_20 { get; set; }
        public string CS_TAX_10 { get; set; }
        public string CS_TAX_7 { get; set; }
        public string CS_TAX_5 { get; set; }
        public string CS_API_URL { get; set; }
        public string CS_API_LOGIN { get; set; }
        public string CS_API_PASSWORD { get; set; }
        public string PRINTER_TYPE { get; set; }
        public string PRINTER_PORT { get; set; }
        public string PRINTER_SPEED { get; set; }
        public string PRINTER_TEMPLATE { get; set; }
        public string PRINTER_TEMPLATE_ERROR { get; set; }
        public string PRINTER_TEMPLATE_TOP { get; set; }
        public string PRINTER_TEMPLATE_BOTTOM { get; set; }
        public string PRINTER_WRITE_TAX { get; set; }
        public string PREPARATION_TIME { get; set; }
        public string SCHEDULE { get; set; }
        public string PAYMENT_CASH_DISABLED { get; set; }
        public string PAYMENT_TPE_DISABLED { get; set; }
        /// <summary>
        /// Although its setter is public, any later LoadData call puts it back to "0".
        /// </summary>
        public string HUBOS_SOCKET { get; set; }
        public string CONSUMPTION_HOT_CHOICE { get; set; }
        public string CONSUMPTION_CHOICE { get; set; }
        public string CONSUMPTION_CHOICE_DEFAULT { get; set; }
        public string DRAGANDDROP { get; set; }
        public string TRESTLE_MANAGEMENT { get; set; }
        public string TRESTLE_ONLYONSPOT { get; set; }
        public string TRESTLE_BIPPER { get; set; }
        /// <summary>
        /// PRODUCT_BY_PAGE and CATEGORY_BY_PAGE are text too, so any paging code must parse them
        /// and handle a non-numeric value itself.
        /// </summary>
        public string PRODUCT_BY_PAGE { get; set; }
        public string CATEGORY_BY_PAGE { get; set; }
        public string ADS_TIME { get; set; }
        public string ADS_ADDRESS { get; set; }
        public string DISPLAY_MODE_FRONT { get; set; }
        public string DISPLAY_MODE_BACK { get; set; }
        public string AUTO_MENU_STEPS { get; set; }
        public string STOCK { get; set; }
        public string CUSTOMER_MANAGEMENT { get; set; }
        public string DEV_MODE { get; set; }
        public string LOYALTY_REF { get; set; }
        public string LOYALTY_LOGIN { get; set; }
        public string LOYALTY_PASSWORD { get; set; }
        public string LOYALTY_ENTITY { get; set; }
        public string LOYALTY_SECRET { get; set; }
        public string LOYALTY_CLIENT { get; set; }
        public string LOYALTY_GLOBALDISCOUNT_PRODUCTS { get; set; }
        public string LOYALTY_QRCODE { get; set; }
        public string HOME_RETURN { get; set; }
        public string RESET_TIME { get; set; }
        public string MAINTENANCE { get; set; }
        public string AUTOMATIC_LAUNCH { get; set; }
        public string LANGUAGE_VISIBILITY { get; set; }
        public string COMPOSITION_DYNAMIC_PRICE { get; set; }
        public string FLAGSHIP_PRODUCT_PAGE { get; set; }
        public string SHOP_NAME { get; set; }
        public string WEBSITE_ADDRESS { get; set; }
        public string COMPOSITION_DISPLAY_PRICE { get; set; }
        public string DARK_MODE { get; set; }
        public string MAINTENANCE_ADDRESS { get; set; }
        public string DISPLAY_RESUME { get; set; }
        public string DESIGN { get; set; }
        public string LOYALTY_CUSTOMER_ADD { get; set; }
        public string CGU { get; set; }
        public string LOYALTY_RULES { get; set; }
        public string THEME { get; set; }
        public string PRIMARY_COLOR { get; set; }
        public string SECONDARY_COLOR { get; set; }
        public string FONT { get; set; }
        public string MAINTENANCE_SCHEDULE  { get; set; }
        public string PRODUCTS_DESC_REQUIRED { get; set; }
        public string AUTOSWITCH_PRODUCT { get; set; }
    }
}

namespace ElneTro.UI.ViewModel
{
    /// <summary>
    /// Plain data with no behaviour; nothing in this class checks that hours or products are
    /// present or consistent.
    /// </summary>
    public class SpecialPrice
    {
        public int Id { get; set; }
        public int PriceId { get; set; }
        /// <summary>
        /// DOW is a plain integer with no range check here.
        /// </summary>
        public int DOW { get; set; }
        /// <summary>
        /// Hour bounds are left as text, so a value like "11:30" must be parsed by the caller
        /// before any comparison.
        /// </summary>
        public string? HourStart { get; set; }
        public string? HourEnd { get; set; }
        /// <summary>
        /// Products may be null as well as empty, so callers should test for both.
        /// </summary>
        public List<SpecialPriceProduct>? Products { get; set; }
    }
    
    /// <summary>
    /// An entry of SpecialPrice.Products pairing an Id with a Price.
    /// </summary>
    public class SpecialPriceProduct
    {
        public int Id { get; set; }
        /// <summary>
        /// decimal stores base-ten values exactly, so 2.10 stays 2.10 rather than a nearby binary
        /// fraction.
        /// </summary>
        public decimal Price { get; set; }
    }
}
