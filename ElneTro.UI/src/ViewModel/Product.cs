/*
 * Product is a screen- and basket-bound view model whose effective price follows the shared
 * FrontParam.ConsumptionChoice: it uses the takeaway price when one is set, and otherwise the base
 * price. Totals add the extras of the sub-products in ProductList, multiply by Quantity, then
 * subtract Discount. Display strings use the fr-FR culture, so prices read as "8,90 €".
 * ProductData resolves the product image under the shared folder root and falls back to the logo.
 * Voucher formats a loyalty voucher's percentage or fixed value. Some getters read global state
 * (FrontParam, Common.Param.Instance, Cart.Instance()), so they can change without any property
 * change on the object.
 */
using Microsoft.IO;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ElneTro.UI.ViewModel
{
    public class Product : INotifyPropertyChanged, ICloneable, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises only the name passed in; auto-properties here never call it, so a binding
        /// refreshes only when some caller raises that name.
        /// </summary>
        public void NotifyPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        /// <summary>
        /// MemberwiseClone copies every field shallowly. Only CustomList, and Menu when IsMenu is
        /// true, are replaced by lists of cloned items. ProductList, ReplacementList, Data and the
        /// others stay shared with the original, so Dispose on a clone clears the Thumbnail the
        /// original also uses.
        /// </summary>
        public object Clone()
        {
            var clone = (Product)this.MemberwiseClone();

            if(clone.CustomList != null)
            {
                clone.CustomList = clone.CustomList.Select(c => (Custom)c.Clone()).ToList();
            }

            if (clone.IsMenu && clone.Menu!= null)
            {
                clone.Menu = clone.Menu.Select(c => (Menu)c.Clone()).ToList();
            }

            return clone;
        }

        public void Dispose()
        {
            this.Data.Dispose();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        private decimal _price;
        /// <summary>
        /// The setter always writes the base price. For example, with _price 9.50 and TakeAwayPrice
        /// 8.90, reading gives 8.90 under "takeaway" and 9.50 under any other choice. Reading Price
        /// and writing it back in takeaway mode would therefore store 8.90 as the base price.
        /// </summary>
        public decimal Price
        {
            get
            {
                return FrontParam.ConsumptionChoice == "takeaway" && TakeAwayPrice.HasValue == true ? TakeAwayPrice.Value : _price;
            }
            set
            {
                this._price = value;
            }
        }
        public string Description { get; set; }
        public string Resume { get; set; }
        public int Quantity { get; set; }
        public int? Position { get; set; }
        public string ImageBase64 { get; set; }
        public bool? IsLast { get; set; }
        public decimal TaxValue { get; set; }
        public string TaxFormat
        {
            get
            {
                // The custom format's "%" multiplies by 100, so a TaxValue of 0.1 shows as "10 %",
                // with the decimal separator of the current culture.
                return TaxValue.ToString("0.## %");
            }
        }
        /// <summary>
        /// Write-only trigger: the assigned value is ignored. Assigning anything copies Tax.Rate
        /// into TaxValue and raises TaxFormat, so Tax must be set first. TATaxSetter does the same
        /// with TakeAwayTax.
        /// </summary>
        public int OSTaxSetter
        {
            set
            {
                TaxValue = (decimal)Tax.Rate;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("TaxFormat"));
            }
        }
        public int TATaxSetter
        {
            set
            {
                TaxValue = (decimal)TakeAwayTax.Rate;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("TaxFormat"));
            }
        }
        public string PriceFormat { get
            {
                return string.Format(CultureInfo.GetCultureInfo("fr-fr"), "{0:0.00} €", Price);
            }
        }

        public string PriceInfo { get; set; }

        /// <summary>
        /// Labels each replacement with its difference from this product's current Price. For
        /// example, a replacement at 10.40 against 9.50 gives "+ 0,90 €", and a cheaper one gives
        /// "+ -0,50 €". Because Price depends on the consumption choice, call this again after the
        /// choice changes.
        /// </summary>
        public void UpdateReplacements()
        {
            if(ReplacementList != null)
            {
                foreach (var p in ReplacementList)
                {
                    p.PriceInfo = string.Format(CultureInfo.GetCultureInfo("fr-fr"), "+ {0:0.00} €", (p.Price - Price));
                }
            }
        }

        public decimal Discount { get; set; } = 0;
        public string DiscountFormat { get; set; }
        public bool? IsGroup { get; set; }
        public int? GroupedProductLimit { get; set; }
        /// <summary>
        /// Example: Price 9.50, sub-product extras 1.00 and 0.50, Quantity 2 and Discount 1 give
        /// (9.50 + 1.50) × 2 − 1 = 21.00. The discount is taken once, not per unit, and nothing
        /// stops the result from going below zero.
        /// </summary>
        public decimal Amount { get { return (Price + (ProductList == null ? 0 : ProductList.Sum(p => p.PriceExtraTotal))) * Quantity - Discount; } }
        public decimal AmountWithoutDiscount { get { return (Price + (ProductList == null ? 0 : ProductList.Sum(p => p.PriceExtraTotal))) * Quantity; } }
        public string AmountFormat { get; set; }
        public int CategoryDefault { get; set; }
        public bool IsMenu { get; set; }
        public decimal PriceExtra { get; set; }
        public decimal PriceExtraTotal { get; set; } = 0;
        public decimal? BasePriceTax { get; set; }
        /// <summary>
        /// Shows the total extra (PriceExtraTotal). PriceExtraDisplayFormat shows the unit
        /// PriceExtra, and PriceExtraAmountFormat shows PriceExtra × Quantity.
        /// </summary>
        public string PriceExtraFormat
        {
            get
            {
                return string.Format(CultureInfo.GetCultureInfo("fr-fr"), "Supplément {0:0.00} €", PriceExtraTotal);
            }
        }
        public string PriceExtraDisplayFormat
        {
            get
            {
                return string.Format(CultureInfo.GetCultureInfo("fr-fr"), "+ {0:0.00} €", PriceExtra);
            }
        }
        public string PriceExtraAmountFormat
        {
            get
            {
                return string.Format(CultureInfo.GetCultureInfo("fr-fr"), "+ {0:0.00} €", PriceExtra * Quantity);
            }
        }

        public bool MenuSelected { get; set; }

        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string CreatedAtFormat
        {
            get
            {
                // "à" and "h" are literal and the hour is not padded, so 9:05 shows as "9h05"
                // after the date.
                return CreatedAt.ToString("dd/MM/yyyy à H'h'mm");
            }
        }
        public string UpdatedAtFormat
        {
            get
            {
                return UpdatedAt.ToString("dd/MM/yyyy à H'h'mm");
            }
        }

        public string Reference { get; set; }
        public string CategoryReference { get; set; }
        public string MenuYesNo
        {
            get
            {
                return this.IsMenu ? "Oui" : "Non";
            }
        }
        public string MenuVisibility
        {
            get
            {
                // These strings match WPF Visibility member names, so a binding can convert them
                // to Visibility.
                return this.IsMenu ? "Visible" : "Hidden";
            }
        }
        public string FichierImage
        {
            get
            {
                // File name only; ProductData.Image builds the full path from the shared root.
                return String.Format("{0}.png", this.Id);
            }
        }
        public ProductData Data { get; set; } = new ProductData();
        public List<Category> CategoryList { get; set; }
        public List<Custom> CustomList { get; set; }
        public List<Allergen> AllergenList { get; set; }
        public Tax Tax { get; set; }
        public Tax TakeAwayTax { get; set; }
        public List<Product> ProductList { get; set; }
        public List<Menu> MenuList { get; set; }
        public bool IsSelected { get; set; }
        public int? PreparationTime { get; set; } = null;
        public int MenuId { get; set; }
        public string NameWithCustom
        {
            get
            {
                // Uses Data.Name rather than Name, and keeps a trailing space when there are no
                // selected customs.
                return this.Data.Name + " " + this.CustomContent;
            }
        }
        public string MenuContent
        {
            get
            {
                // A sub-product with quantity 0 shows as "- Name", meaning it was removed.
                // Otherwise it shows as "x{n} Name", followed by its selected customs when
                // CustomList is not null. For example, fries at 1 and sauce at 0 give "x1 Fries, -
                // Sauce".
                if (ProductList != null)
                    return string.Join(", ", ProductList.Select(p => p.Quantity == 0 ? "- " + p.Name : p.CustomList != null ? $"x{p.Quantity} {p.Name} {p.CustomContent}" : $"x{p.Quantity} {p.Name}").ToList());
                return "";
            }
        }
        public decimal MenuExtra
        {
            get
            {
                // Each sub-product's PriceExtraTotal is multiplied by this product's Quantity, not
                // by the sub-product's own quantity: extras of 1.00 and 0.50 with Quantity 2 give
                // 3.00.
                if (ProductList != null)
                    return ProductList.Sum(p => p.PriceExtraTotal * Quantity);
                return decimal.Zero;
            }
        }
        public string MenuExtraFormat
        {
            get
            {
                // Returns null when there is no extra, so the bound text stays empty.
                return MenuExtra != decimal.Zero ? string.Format(CultureInfo.GetCultureInfo("fr-fr"), "+ {0:0.00} €", MenuExtra) : null;
            }
        }
        public string CustomContent
        {
            get
            {
                if (CustomList != null)
                {
                    if (CustomList.Count > 0)
                        return string.Join(", ", CustomList.SelectMany(x => x.CustomValueList.Where(c => c.Selected)).Select(x => x.Name).ToList());
                }
                return "";
            }
        }
        public int? MenuDefaultQuantity { get; set; }
        public int? MenuMinQuantity { get; set; }
        public int? MenuExtraQuantity { get; set; }
        public int? MenuMaxQuantity { get; set; }
        public string StateMenu
        {
            get
            {
                // Comparisons with a null MenuDefaultQuantity are false. With a default of 1:
                // quantity 1 gives "BASE" and quantity 0 gives "SANS". Quantity 2 gives
                // "Supplément 1,50 €" when PriceExtraTotal is 1.50, and "INCLUS" when it is 0.
                // With no default, quantity 0 and no extra fall through to "0". HasFetchLater
                // relies on the "SANS" value.
                if (Quantity == MenuDefaultQuantity)
                    return "BASE";
                else if (Quantity < MenuDefaultQuantity && Quantity == 0)
                    return "SANS";
                else if (Quantity < MenuDefaultQuantity && Quantity > 0)
                    return "INCLUS";
                else if (PriceExtraTotal > 0)
                    return PriceExtraFormat;
                else if (Quantity > 0)
                    return "INCLUS";
                else
                    return "0";
            }
        }
        public decimal PriceToAdd { get; set; } = 0;
        public string PriceToAddFormat
        {
            get
            {
                // The test is on PriceToAdd, but the text shown is PriceExtra.
                return PriceToAdd > 0 ? string.Format(CultureInfo.GetCultureInfo("fr-fr"), "{0:0.00} €", PriceExtra) : "";
            }
        }
        public bool HasReplacement { get; set; }
        /// <summary>
        /// Marked with IgnoreDataMember, so serializers that honour that attribute skip the
        /// replacement list.
        /// </summary>
        [IgnoreDataMember]
        public List<Product> ReplacementList { get; set; }
        public bool HasSuggestion { get; set; }
        public List<Product> SuggestionList { get; set; }
        public int? StockQuantity { get; set; }
        public int? StockAlert { get; set; }
        public bool IsBooking { get { return FrontParam.ConsumptionChoice == "booking"; } }
        public bool IsOutOfStock
        {
            get
            {
                // Compares the stock left after this quantity with the alert threshold. With stock
                // 5, Quantity 3 and alert 3, 2 < 3 gives true. With no alert, stock 5 and Quantity
                // 6 give −1 < 0, which is true. A null StockQuantity makes both comparisons false,
                // so the product never reads as out of stock.
                return (
                (StockAlert != null && (StockQuantity - Quantity < StockAlert))
                || (StockAlert == null && StockQuantity - Quantity < 0));
            }
        }
        public bool QuantityMaxReach { get; set; }
        public bool? ExcludeFromComposition { get; set; }
        public bool? HideQuantityAction { get; set; }
        public List<Menu> Menu { get; set; }
        public List<LinkedProduct> LinkedProductList { get; set; }
        public bool? IsFrozen { get; set; }
        public bool? FetchLater { get; set; }
        public bool? IsFetchedLater { get; set; }
        public bool HasFetchLater
        {
            get
            {
                // Counts sub-products marked FetchLater that are not removed ("SANS") and not
                // excluded from the composition. ProductFetchLater below keeps only excluded ones,
                // so the two sets never overlap.
                if (ProductList != null)
                    return ProductList.Where(p => p.FetchLater == true && p.StateMenu != "SANS" && p.ExcludeFromComposition != true).Any();
                return false;
            }
        }
        public List<Product> ProductFetchLater
        {
            get
            {
                // Returns null, not an empty list, when ProductList is null.
                return ProductList?.Where(p => p.FetchLater == true && p.ExcludeFromComposition == true).ToList();
            }
        }
        public Style ProductStyle { get; set; } = new Style();

        public decimal? TakeAwayPrice { get; set; } = null;

        public bool HasRequiredCustom
        {
            get
            {
                if (CustomList != null)
                {
                    return CustomList.Where(c => c.IsRequired).Any();
                }

                return false;
            }
        }

        public int? MinExtraQuantity { get; set; }

        public string LinkReference { get; set; }
        public bool? IsFlagship { get; set; }

        public int? PriceExtraDisplay
        {
            get
            {
                // Returns 1 only when the global COMPOSITION_DISPLAY_PRICE setting is exactly "1",
                // and 0 otherwise. The setting is read on every get.
                if (
                    !string.IsNullOrEmpty(Common.Param.Instance.COMPOSITION_DISPLAY_PRICE)
                    && Common.Param.Instance.COMPOSITION_DISPLAY_PRICE == "1"
                )
                {
                    return 1;
                }
                return 0;
            }
        }
        public bool? DisplayExtraPrice { get; set; }
        public Voucher LinkedVoucher { get; set; } = null;
        public bool Filtered { get; set; }
        public DateTime? HourStart { get; set; }
        public DateTime? HourEnd { get; set; }
        public bool? IsRestricted { get; set; }

        public bool IsInCart
        {
            get
            {
                // Matches cart lines by Id only, so a line with different customs still counts.
                // The shared cart is queried on every read.
                return Cart.Instance().ProductList.Any(x => x.Id == Id);
            }
        }
    }

    /// <summary>
    /// ProductData captures SharedFolderRoot in its constructor, so an instance keeps the root it
    /// was created with. Clone is shallow and shares Thumbnail.
    /// </summary>
    public class ProductData : INotifyPropertyChanged, ICloneable, IDisposable
    {
        [JsonIgnore]
        private RecyclableMemoryStreamManager _imageRecyclableMemoryStream = null;
        public ProductData()
        {
            this.ImageFolderRoot = Common.LocalConfig.Instance.SharedFolderRoot;
        }
        private string ImageFolderRoot { get; set; }
        public int Id { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }
        public object Clone()
        {
            return (ProductData)this.MemberwiseClone();
        }
        public int State { get; set; }
        public string StateButton
        {
            get
            {
                // State 0 offers "Activer"; states 1 and 2 both offer "Désactiver". Any other
                // value gives "".
                switch (this.State)
                {
                    case 0:
                        return "Activer";
                    case 1:
                        return "Désactiver";
                    case 2:
                        return "Désactiver";
                    default:
                        return "";
                }
            }
        }
        public string StateLabel
        {
            get
            {
                switch (this.State)
                {
                    case 0:
                        return "Inactif";
                    case 1:
                        return "Actif";
                    case 2:
                        return "Indisponible";
                    default:
                        return "";
                }
            }
            // The empty setter discards assigned values, so two-way bindings or deserializers can
            // write without effect.
            set
            { }
        }
        public string Image
        {
            get
            {
                // Always derived as <root>\img\p\<Id>.png. The setter ignores assigned values, so
                // a deserialized Image never overrides the path.
                return string.Format("{0}\\img\\p\\{1}.png", this.ImageFolderRoot, this.Id);
            }
            set
            { }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        public ImageSource Thumbnail { get; set; }

        public async System.Threading.Tasks.Task<ImageSource> ThumbnailLoadAsync()
        {
            // Contains no await, so the method runs synchronously on the calling thread. It reads
            // the whole file into memory and falls back to the logo when the product image is
            // missing. File.ReadAllBytes throws if the logo is missing too.
            byte[] result = File.ReadAllBytes(File.Exists(Image) ? Image : string.Format("{0}\\img\\logo.png", this.ImageFolderRoot));
            MemoryStream stream = new MemoryStream(result);

            ImageSourceConverter imageSourceConverter = new ImageSourceConverter();
            // Stores the decoded image in Thumbnail and raises its change, so bound views update
            // as well as the caller getting the return value.
            Thumbnail = (ImageSource)imageSourceConverter.ConvertFrom(stream);
            NotifyPropertyChanged("Thumbnail");
            return Thumbnail;
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        public System.Windows.Media.ImageSource ImagePreview
        {
            get
            {
                ImageSource source;
                if (File.Exists(Image))
                {
                    using (var fs1 = new FileStream(Image, FileMode.Open, FileAccess.Read))
                    {
                        // Each read builds a new image. BitmapCacheOption.OnLoad decodes fully
                        // before the stream is closed, so the file is not kept locked.
                        source = BitmapFrame.Create(fs1, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                    }
                }
                else
                {
                    return new BitmapImage(new Uri(string.Format("{0}\\img\\logo.png", this.ImageFolderRoot)));
                }
                return source;
            }
        }

        public string Name { get; set; }
        public string Description { get; set; }
        public string Resume { get; set; }

        public void Dispose()
        {
            // Only drops references; it releases no stream or file handle.
            this._imageRecyclableMemoryStream = null;
            this.Thumbnail = null;
        }
    }

    public class Voucher : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public string ValueType { get; set; }
        public string ValueTypeFormat
        {
            get
            {
                // Any type other than "percentage", including null, is treated as a euro amount.
                if (ValueType == "percentage")
                    return "%";
                else
                    return "€";
            }
        }
        public decimal? PointValue { get; set; }
        public string PointValueFormat
        {
            get
            {
                // A null PointValue gives " PTS".
                return String.Format("{0} PTS", PointValue);
            }
        }
        public decimal? Value { get; set; }
        public string ValueFormat
        {
            get
            {
                // No culture is passed, so separators follow the machine culture, unlike Product's
                // fr-FR prices. For example, 10 as a percentage gives "remise 10 %", and 5 as a
                // fixed value gives "remise 5.00 €" on an English-culture machine.
                if (ValueType == "percentage")
                    return String.Format("remise {0:0} %", Value);
                else
                    return String.Format("remise {0:0.00} €", Value);
            }
        }
        public decimal? Discount { get; set; }
        public string ExternalIdentifier { get; set; }
        public bool Available { get; set; }
        public string Type { get; set; }
        public bool IsSelected { get; set; }
        public int State { get; set; }
        public string StateFormat
        {
            get
            {
                // Only state 1 reads as available.
                return State == ProductState.Valid ? "Disponible" : "Non disponible";
            }
        }
        [JsonIgnore]
        public List<Product> ProductList { get; set; }
        public bool HasProductList
        {
            get
            {
                // False for both a null and an empty list.
                return ProductList != null && ProductList.Count > 0;
            }
        }
    }

    /// <summary>
    /// Values of ProductData.State.
    /// </summary>
    public static class ProductState
    {
        public const int Valid = 1;
    }
}
