/*
 * The settings page's typed copy of the Params table: ServiceParameter.GetAllManagement fills it
 * (flags "1" become true, numbers are converted), the page edits it, ServiceParameter.Update
 * writes it back. ParamManagementChoiceString is one entry of the page's printer list.
 */
namespace ElneTro.Common
{
    /// <summary>
    /// A plain property bag with no logic or validation: until it is filled, its strings are null,
    /// its ints 0 and its flags false, so an entry left unset reads as off or zero rather than as
    /// missing.
    /// </summary>
    public class ParamManagement
    {
        public string TER_TYPE { get; set; }
        public string TER_PORT { get; set; }
        public int TER_NUMBER { get; set; }
        public string HUBOS_URL { get; set; }
        public string HUBOS_LOGIN { get; set; }
        public string HUBOS_PASSWORD { get; set; }
        public string HUBOS_LICENSE { get; set; }
        public string HUBOS_SHOP { get; set; }
        public string HUBOS_TERMINAL { get; set; }
        public int HUBOS_ORDER_STATE { get; set; }
        public string CS_TYPE { get; set; }
        public string CS_POS { get; set; }
        public string CS_BEC { get; set; }
        public int CS_SELLER { get; set; }
        public int CS_PAYMENT_CARD { get; set; }
        public int CS_PAYMENT_DIF { get; set; }
        public string CS_HOST { get; set; }
        public string CS_LOGIN { get; set; }
        public string CS_PASSWORD { get; set; }
        public string CS_DB { get; set; }
        public int CS_TAX_20 { get; set; }
        public int CS_TAX_10 { get; set; }
        public int CS_TAX_7 { get; set; }
        public int CS_TAX_5 { get; set; }
        public string CS_API_URL { get; set; }
        public string CS_API_LOGIN { get; set; }
        public string CS_API_PASSWORD { get; set; }
        public string PRINTER_TYPE { get; set; }
        public string PRINTER_PORT { get; set; }
        public int PRINTER_SPEED { get; set; }
        public string PRINTER_TEMPLATE { get; set; }
        public string PRINTER_TEMPLATE_ERROR { get; set; }
        public bool PRINTER_WRITE_TAX { get; set; }
        /// <summary>
        /// Typed as bool, so this entry carries only an on or off value. It is not the per-product
        /// int? PreparationTime that Product holds.
        /// </summary>
        public bool PREPARATION_TIME { get; set; }
        public string SCHEDULE { get; set; }
        public bool PAYMENT_CASH_DISABLED { get; set; }
        public bool PAYMENT_TPE_DISABLED { get; set; }
        public bool HUBOS_SOCKET { get; set; }
        public bool CONSUMPTION_CHOICE { get; set; }
        public bool DRAGANDDROP { get; set; }
        public bool TRESTLE_MANAGEMENT { get; set; }
        public bool TRESTLE_ONLYONSPOT { get; set; }
        public bool TRESTLE_BIPPER { get; set; }
        public int PRODUCT_BY_PAGE { get; set; }
        public int CATEGORY_BY_PAGE { get; set; }
        public int ADS_TIME { get; set; }
        public string ADS_ADDRESS { get; set; }
        public int DISPLAY_MODE_FRONT { get; set; }
        public int DISPLAY_MODE_BACK { get; set; }
        public bool AUTO_MENU_STEPS { get; set; }
        public bool STOCK { get; set; }
        public bool CUSTOMER_MANAGEMENT { get; set; }
        public bool DEV_MODE { get; set; }
        public string LOYALTY_REF { get; set; }
        public string LOYALTY_LOGIN { get; set; }
        public string LOYALTY_PASSWORD { get; set; }
        public string LOYALTY_ENTITY { get; set; }
        public string LOYALTY_CLIENT { get; set; }
        public string LOYALTY_SECRET { get; set; }
        public bool LOYALTY_CUSTOMER_ADD { get; set; }
        public string LOYALTY_GLOBALDISCOUNT_PRODUCTS { get; set; }
        public string CGU { get; set; }
        public string LOYALTY_RULES { get; set; }
        public bool HOME_RETURN { get; set; }
        public int RESET_TIME { get; set; }
        public bool MAINTENANCE { get; set; }
        public bool AUTOMATIC_LAUNCH { get; set; }
        public bool LANGUAGE_VISIBILITY { get; set; }
        public bool COMPOSITION_DYNAMIC_PRICE { get; set; }
        public bool FLAGSHIP_PRODUCT_PAGE { get; set; }
        public string SHOP_NAME { get; set; }
        public string WEBSITE_ADDRESS { get; set; }
        /// <summary>
        /// Product.PriceExtraDisplay reads a string setting of the same name from
        /// Common.Param.Instance and compares it with "1". Changing this bool does not by itself
        /// change what PriceExtraDisplay returns.
        /// </summary>
        public bool COMPOSITION_DISPLAY_PRICE { get; set; }
        public bool DARK_MODE { get; set; }
        public string MAINTENANCE_ADDRESS { get; set; }
        public bool DISPLAY_RESUME { get; set; }
        public string DESIGN { get; set; }
        public int THEME { get; set; }
        public string PRIMARY_COLOR { get; set; }
        public string SECONDARY_COLOR { get; set; }
        public string FONT { get; set; }
        public string MAINTENANCE_SCHEDULE { get; set; }
        public bool PRODUCTS_DESC_REQUIRED { get; set; }
    }

    /// <summary>
    /// Carries no reference to ParamManagement. Text and Value are separate strings, so the label
    /// shown in the list can differ from its Value.
    /// </summary>
    public class ParamManagementChoiceString
    {
        public string Text { get; set; }
        public string Value { get; set; }
    }
}
