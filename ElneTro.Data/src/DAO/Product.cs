/*
 * Maps one product row, with Id as its key by naming convention. Nullable properties become
 * nullable columns, so null is stored separately from false or zero.
 */
namespace ElneTro.Data.DAO
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class Product
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Resume { get; set; }

        /// <summary>
        /// Price uses the default decimal mapping, because only the two tax rates get an explicit
        /// precision in DatabaseEntities.
        /// </summary>
        public decimal Price { get; set; }

        public int State { get; set; }

        public int CategoryDefault { get; set; }

        public bool IsMenu { get; set; }

        public int? Position { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string Reference { get; set; }

        public string CategoryReference { get; set; }

        /// <summary>
        /// Both tax rates get decimal(18,6) precision from DatabaseEntities. A null value means no
        /// rate is stored.
        /// </summary>
        public decimal? TaxRate { get; set; }

        public decimal? TakeAwayTaxRate { get; set; }

        public int? PreparationTime { get; set; }

        public bool? HasReplacement { get; set; }

        public bool? HasSuggestion { get; set; }

        public int? Stock { get; set; }

        public int? StockAlert { get; set; }

        public bool? Composition { get; set; }

        public bool? IsGroup { get; set; }

        public int? GroupedProductLimit { get; set; }

        /// <summary>
        /// Because these collections are virtual, Entity Framework can fill them on first access
        /// when lazy loading is enabled.
        /// </summary>
        public virtual ICollection<MenuProduct> MenuProductList { get; set; }

        public virtual ICollection<ProductCategory> ProductCategoryList { get; set; }

        public virtual ICollection<CustomProduct> CustomProductList { get; set; }

        public virtual ICollection<ProductAllergen> ProductAllergenList { get; set; }

        /// <summary>
        /// ReplacementList, SuggestionList and LinkedProductList hold join rows whose composite
        /// keys pair a product with another product.
        /// </summary>
        public virtual ICollection<ReplacementProduct> ReplacementList { get; set; }

        public virtual ICollection<SuggestionProduct> SuggestionList { get; set; }

        public virtual ICollection<LinkedProduct> LinkedProductList { get; set; }

        public bool? IsFrozen { get; set; }

        public bool? FetchLater { get; set; }

        public decimal? TakeAwayPrice { get; set; }

        public int? MinExtraQuantity { get; set; }

        public bool? IsFlagship { get; set; }

        public DateTime? HourStart { get; set; }

        public DateTime? HourEnd { get; set; }

        public bool? IsRestricted { get; set; }
    }
}
