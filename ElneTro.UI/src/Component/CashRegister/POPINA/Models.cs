/*
 * Newtonsoft.Json shapes for a point-of-sale catalogue export, read into one PopinaRestaurant
 * root. The root holds flat lists of macro categories, item categories, menus, shared option
 * categories, products, printers and selections. These objects refer to each other by clientID
 * strings rather than by nesting: products point to a macro category and to shared option
 * categories, while menu step positions, selection entries and category positions point to
 * products. Each JsonProperty name, not the C# name, decides which feed key binds. Lists stay null
 * when their key is absent, because no property has an initializer.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ElneTro.UI.Component.CashRegister.POPINA
{
    /// <summary>
    /// The Ticket* strings are flat text fields, and the lists carry the catalogue. Resolving any
    /// clientID means finding the entry with that Reference in the matching list.
    /// </summary>
    public class PopinaRestaurant
    {
        [JsonProperty("ticketTVA")]
        public string TicketTVA { get; set; }
        [JsonProperty("ticketAdress")]
        public string TicketAddress { get; set; }
        [JsonProperty("ticketPostalAdress")]
        public string TicketPostalAddress { get; set; }
        [JsonProperty("ticketTown")]
        public string TicketTown { get; set; }
        [JsonProperty("ticketCountry")]
        public string TicketCountry { get; set; }
        [JsonProperty("ticketWebsite")]
        public string TicketWebsite { get; set; }
        [JsonProperty("ticketFreeText")]
        public string TicketFreeText { get; set; }
        [JsonProperty("ticketNameRestaurant")]
        public string TicketNameRestaurant { get; set; }
        [JsonProperty("ticketNumSiret")]
        public string TicketNumSiret { get; set; }
        [JsonProperty("ticketNAF")]
        public string TicketNAF { get; set; }
        [JsonProperty("ticketFooterNote")]
        public string TicketFooterNote { get; set; }
        [JsonProperty("ticketCompany")]
        public string TicketCompany { get; set; }
        [JsonProperty("ticketPhone")]
        public string TicketPhone { get; set; }
        [JsonProperty("ticketImageURL")]
        public string TicketImage { get; set; }
        /// <summary>
        /// Holds the currencyLocale string as sent, not a parsed currency or culture object.
        /// </summary>
        [JsonProperty("currencyLocale")]
        public string Currency { get; set; }
        [JsonProperty("macroCategories")]
        public List<PopinaMacroCategory> MacroCategoryList { get; set; }
        [JsonProperty("menus")]
        public List<PopinaMenu> MenuList { get; set; }
        /// <summary>
        /// Shared option categories, which products name through CustomReferenceList instead of
        /// embedding copies.
        /// </summary>
        [JsonProperty("sharedOptionCategories")]
        public List<PopinaCustom> CustomList { get; set; }
        [JsonProperty("items")]
        public List<PopinaProduct> ProductList { get; set; }
        [JsonProperty("printers")]
        public List<PopinaPrinter> PrinterList { get; set; }
        [JsonProperty("selections")]
        public List<PopinaSelection> SelectionList { get; set; }
        [JsonProperty("itemCategories")]
        public List<PopinaCategory> CategoryList { get; set; }
    }

    public class PopinaMacroCategory
    {
        [JsonProperty("clientID")]
        public string Reference { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("index")]
        public Int32 Position { get; set; }
        [JsonProperty("numberOfLines")]
        public Int32 NumberOfLines { get; set; }
        [JsonProperty("colourIndex")]
        public Int32 ColourIndex { get; set; }
        [JsonProperty("defaultTaxClientID")]
        public string DefaultTaxClientID { get; set; }
        [JsonProperty("imageName")]
        public string ImageName { get; set; }
        [JsonProperty("imageUrl")]
        public string ImageUrl { get; set; }
    }

    /// <summary>
    /// A menu holds its steps and two separate prices, one read from normalMenuPrice and one from
    /// takeOutMenuPrice.
    /// </summary>
    public class PopinaMenu
    {
        [JsonProperty("menuSteps")]
        public List<PopinaMenuStep> MenuStepList { get; set; }
        [JsonProperty("normalMenuPrice")]
        public PopinaMenuPrice NormalPrice { get; set; }
        [JsonProperty("takeOutMenuPrice")]
        public PopinaMenuPrice TakeoutPrice { get; set; }
        [JsonProperty("clientID")]
        public string Reference { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("index")]
        public Int32 Position { get; set; }
        [JsonProperty("imageUrl")]
        public string ImageUrl { get; set; }
    }

    public class PopinaMenuStep
    {
        [JsonProperty("positionItems")]
        public List<PopinaItemPosition> ItemPositionList { get; set; }
        /// <summary>
        /// Nullable, so a missing or null preparationStepIndex stays null rather than reading as 0.
        /// </summary>
        [JsonProperty("preparationStepIndex")]
        public Int32? PreparationStepIndex { get; set; }
        [JsonProperty("clientID")]
        public string Reference { get; set; }
        /// <summary>
        /// This maps amountToSubstractWhenEmpty, and StepPrice below maps amountToAddWhenPicked.
        /// The C# names drop the when-empty and when-picked parts, so check the attribute before
        /// using either.
        /// </summary>
        [JsonProperty("amountToSubstractWhenEmpty")]
        public decimal AmountToSubstract { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("index")]
        public Int32 Position { get; set; }
        [JsonProperty("amountToAddWhenPicked")]
        public decimal StepPrice { get; set; }

    }

    public class PopinaItemPosition
    {
        /// <summary>
        /// Amount is stored per position, apart from the product's own PopinaPrice objects.
        /// </summary>
        [JsonProperty("amount")]
        public decimal Amount { get; set; }
        [JsonProperty("highlightLevel")]
        public int HighlightLevel { get; set; }

        /// <summary>
        /// Holds the clientID of a product in the root ProductList, while Reference below is this
        /// position's own id.
        /// </summary>
        [JsonProperty("ItemClientID")]
        public string ProductReference { get; set; } 

        [JsonProperty("clientID")]
        public string Reference { get; set; } 
        [JsonProperty("index")]
        public Int32 Position { get; set; }
    }

    /// <summary>
    /// Unlike PopinaMenuPrice this carries taxPercentage. A taxPercentage key in menu price JSON is
    /// dropped on read, because Newtonsoft ignores unknown keys by default.
    /// </summary>
    public class PopinaPrice
    {
        [JsonProperty("amount")]
        public decimal Amount { get; set; }
        [JsonProperty("clientID")]
        public string Reference { get; set; }
        [JsonProperty("unitPriceTypeProperty")]
        public Int32 UnitPriceTypeProperty { get; set; }
        [JsonProperty("taxPercentage")]
        public decimal TaxPercentage { get; set; }
    }

    public class PopinaMenuPrice
    {
        [JsonProperty("amount")]
        public decimal Amount { get; set; }
        [JsonProperty("clientID")]
        public string Reference { get; set; }
        [JsonProperty("unitPriceTypeProperty")]
        public Int32 UnitPriceTypeProperty { get; set; }
    }

    /// <summary>
    /// Used both inline in PopinaProduct.CustomList and shared in PopinaRestaurant.CustomList.
    /// IsMultiple and IsMandatory are plain flags that are read as sent.
    /// </summary>
    public class PopinaCustom
    {
        [JsonProperty("options")]
        public List<PopinaCustomValue> CustomValueList { get; set; }
        [JsonProperty("isMultiple")]
        public bool IsMultiple { get; set; }
        [JsonProperty("clientID")]
        public string Reference { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("isMandatory")]
        public bool IsMandatory { get; set; }
        /// <summary>
        /// Named Index here, although the same feed key is mapped to Position on the other classes.
        /// </summary>
        [JsonProperty("index")]
        public Int32 Index { get; set; }
    }

    /// <summary>
    /// One option of an option category; Price is in cents, like the other amounts.
    /// </summary>
    public class PopinaCustomValue
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("price")]
        public decimal Price { get; set; }
    }

    public class PopinaProduct
    {
        [JsonProperty("clientID")]
        public string Reference { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("codeBar")]
        public string CodeBar { get; set; }
        /// <summary>
        /// Maps stepIndex, not index, and is nullable, so a product without a step index has a null
        /// Position.
        /// </summary>
        [JsonProperty("stepIndex")]
        public Int32? Position { get; set; }
        [JsonProperty("isModularPrice")]
        public bool IsModularPrice { get; set; }
        [JsonProperty("kiloPrice")]
        public decimal KiloPrice { get; set; }
        [JsonProperty("takeOutUnitPrice")]
        public PopinaPrice TakeoutPrice { get; set; }
        [JsonProperty("optionCategories")]
        public List<PopinaCustom> CustomList { get; set; }
        /// <summary>
        /// Holds clientIDs of entries in PopinaRestaurant.CustomList; the inline CustomList above
        /// is a separate list.
        /// </summary>
        [JsonProperty("sharedOptionCategoriesClientID")]
        public List<string> CustomReferenceList { get; set; }
        [JsonProperty("isWeightPrice")]
        public bool IsWeightPrice { get; set; }
        /// <summary>
        /// Despite the name, this takes macroCategoryClientID, so it matches
        /// PopinaMacroCategory.Reference, not PopinaCategory.Reference. In these classes, products
        /// reach item categories only through PopinaCategory.ProductCategoryList.
        /// </summary>
        [JsonProperty("macroCategoryClientID")]
        public string CategoryReference { get; set; }
        [JsonProperty("normalUnitPrice")]
        public PopinaPrice Price { get; set; }
        /// <summary>
        /// A JSON null for a non-nullable DateTime, int, decimal or bool makes Newtonsoft throw
        /// during deserialisation. A missing key leaves the default instead, which here is
        /// DateTime.MinValue.
        /// </summary>
        [JsonProperty("creationDate")]
        public DateTime CreatedAt { get; set; }
        [JsonProperty("imageUrl")]
        public string ImageUrl { get; set; }
    }

    public class PopinaPrinter
    {
        [JsonProperty("clientID")]
        public string Reference { get; set; }
        [JsonProperty("deviceID")]
        public string DeviceId { get; set; }
        [JsonProperty("ipAddress")]
        public string IPAddress { get; set; }
        [JsonProperty("modelName")]
        public string ModelName { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        /// <summary>
        /// A non-numeric port value makes the whole deserialisation throw, not just this printer.
        /// </summary>
        [JsonProperty("port")]
        public Int32 Port { get; set; }
        [JsonProperty("isCustomerDisplay")]
        public bool IsCustomerDisplay { get; set; }
        [JsonProperty("creationDate")]
        public DateTime CreatedAt { get; set; }
        [JsonProperty("isVirtual")]
        public bool IsVirtual { get; set; }
        [JsonProperty("macAddress")]
        public string MacAddress { get; set; }
        [JsonProperty("isBluetooth")]
        public bool IsBluetooth { get; set; }
        [JsonProperty("isReverse")]
        public bool IsReverse { get; set; }

    }

    /// <summary>
    /// numberOfColumns and numberOfLines arrive as two separate counts. SelectionProductList
    /// entries link products by clientID and carry their own Position.
    /// </summary>
    public class PopinaSelection
    {
        [JsonProperty("numberOfColumns")]
        public Int32 ColumnNumber { get; set; }
        [JsonProperty("numberOfLines")]
        public Int32 LineNumber { get; set; }
        [JsonProperty("clientID")]
        public string Reference { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("index")]
        public Int32 Position { get; set; }
        [JsonProperty("imageUrl")]
        public string ImageUrl { get; set; }
        [JsonProperty("selectionItems")]
        public List<PopinaSelectionProduct> SelectionProductList { get; set; }
    }

    public class PopinaSelectionProduct
    {
        /// <summary>
        /// The key is hightlightLevel for selection and category entries but highlightLevel for
        /// menu step positions, so copying an attribute between these classes changes which key
        /// binds.
        /// </summary>
        [JsonProperty("hightlightLevel")]
        public Int32 HighlightLevel { get; set; }
        [JsonProperty("index")]
        public Int32 Position { get; set; }
        [JsonProperty("itemClientID")]
        public string ProductReference { get; set; }
        [JsonProperty("clientID")]
        public string Reference { get; set; }
    }

    /// <summary>
    /// An item category sits under a macro category through MacroCategoryReference and lists its
    /// products in ProductCategoryList.
    /// </summary>
    public class PopinaCategory
    {
        [JsonProperty("clientID")]
        public string Reference { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("index")]
        public Int32 Position { get; set; }
        [JsonProperty("numberOfLines")]
        public Int32 NumberOfLines { get; set; }
        [JsonProperty("numberOfColumns")]
        public Int32 NumberOfColumns { get; set; }
        [JsonProperty("macroCategoryClientID")]
        public string MacroCategoryReference { get; set; }
        [JsonProperty("imageUrl")]
        public string ImageUrl { get; set; }
        /// <summary>
        /// Maps positionsItemsCategory. Each entry's ProductReference is a product clientID, and
        /// Position is its place within this category.
        /// </summary>
        [JsonProperty("positionsItemsCategory")]
        public List<PopinaProductCategory> ProductCategoryList { get; set; }
    }

    public class PopinaProductCategory
    {
        [JsonProperty("clientID")]
        public string Reference { get; set; }
        [JsonProperty("itemClientID")]
        public string ProductReference { get; set; }
        [JsonProperty("index")]
        public Int32 Position { get; set; }
        [JsonProperty("hightlightLevel")]
        public Int32 HighlightLevel { get; set; }
    }
}
