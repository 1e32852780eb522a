/*
 * Keeps one shared cart of Product lines for the kiosk screens and raises change notifications so
 * bound views refresh the total and the line count. The add and remove methods merge lines that
 * share Id, CustomContent and MenuContent by changing Quantity, while AddMenu always appends a new
 * line. The Amount getter does the main work: on every read it clears each line's discount, sums
 * the lines, then applies the selected voucher or the customer's fidelity percentage, and writes
 * per-line Discount and display strings as it goes. DeliveryWeek builds a seven-day pickup grid
 * from DeliveryDate, the JSON schedule parameter and PreparationTime, and StockUpdate refreshes
 * the stock values that StockControl then checks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using Newtonsoft.Json;

namespace ElneTro.UI.ViewModel;

/// <summary>
/// Views bind to AmountFormat and ItemCountFormat, which have no setters. Every method that changes
/// the lines raises both names so the bound getters run again.
/// </summary>
public class Cart : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// The order of the lines matters: the distribution methods put any rounding remainder on the
    /// first line.
    /// </summary>
    public ObservableCollection<Product> ProductList { get; set; }
    public int Id { get; set; }
    public string Reference { get; set; }
    public string BarCode { get; set; }
    /// <summary>
    /// Amount searches this list by Key for LOYALTY_GLOBALDISCOUNT_PRODUCTS. The constructor starts
    /// it empty, so the fidelity percentage covers the whole cart until that entry is added.
    /// </summary>
    public List<ElneTro.Common.Parameter> ParamList { get; set; }
    /// <summary>
    /// DateTime.MinValue means no pickup has been chosen yet, and DeliverySelectedString tests for
    /// that value.
    /// </summary>
    public DateTime DeliverySelected { get; set; }
    /// <summary>
    /// Anchors the week that DeliveryWeek builds. Its time of day is carried into every generated
    /// day.
    /// </summary>
    public DateTime DeliveryDate { get; set; }
    public string ConsumptionChoice { get; set; }
    public Dictionary<string, string> PaymentInfo { get; set; }
    public string PaymentType { get; set; }

    /// <summary>
    /// Created lazily by Instance and then shared by every caller of Instance.
    /// </summary>
    private static Cart _instance;

    /// <summary>
    /// Resources must provide the keys cartInfo, confirm and pickUpDate, which ItemCountFormat and
    /// DeliverySelectedString read later.
    /// </summary>
    public Cart(ResourceDictionary resources)
    {
        this.ProductList = new ObservableCollection<Product>();
        this.Resources = resources;
        this.ParamList = new List<ElneTro.Common.Parameter>();
        this.PaymentInfo = new Dictionary<string, string>();
    }

    private ResourceDictionary Resources { get; set; }
    /// <summary>
    /// Only the call that creates the cart uses the resources argument. Later calls return that
    /// same cart and ignore the argument.
    /// </summary>
    public static Cart Instance(ResourceDictionary resources = null)
    {
        if (_instance == null)
        {
            _instance = new Cart(resources);
        }

        return _instance;
    }

    /// <summary>
    /// Writes 0 to TATaxSetter on the lines already in the cart. Lines added afterwards are not
    /// touched.
    /// </summary>
    public void SetTATaxRate()
    {
        foreach (Product item in this.ProductList)
        {
            item.TATaxSetter = 0;
        }
    }

    /// <summary>
    /// Writes 0 to OSTaxSetter on the lines already in the cart. Lines added afterwards are not
    /// touched.
    /// </summary>
    public void SetOSTaxRate()
    {
        foreach (Product item in this.ProductList)
        {
            item.OSTaxSetter = 0;
        }
    }

    /// <summary>
    /// Callers also use this to refresh computed properties such as AmountFormat. With no
    /// subscribers it does nothing.
    /// </summary>
    public void NotifyPropertyChanged(string propName)
    {
        if (this.PropertyChanged != null)
        {
            this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }
    }

    /// <summary>
    /// Callers check that Customer is not null, because this method reads Customer.Fidelity
    /// directly. If the first selected voucher lists the product's Id, Discount becomes the
    /// voucher's Value, or the full Price when Value is null or zero. Example: Price 4.50 and a
    /// null Value give a Discount of 4.50. The next read of Amount resets Discount to zero and
    /// works it out again from SelectedVoucher.
    /// </summary>
    private void UpdateDiscount(Product product)
    {
        if (this.Customer.Fidelity != null && this.Customer.Fidelity.VoucherList != null &&
            this.Customer.Fidelity.VoucherList.Count > 0)
        {
            Voucher voucher = this.Customer.Fidelity.VoucherList.Where(v => v.IsSelected).FirstOrDefault();
            if (voucher != null && voucher.ProductList != null && voucher.ProductList.Count > 0 &&
                voucher.ProductList.Where(p => p.Id == product.Id).FirstOrDefault() != null)
            {
                product.Discount = voucher.Value == null || voucher.Value == decimal.Zero || string.IsNullOrEmpty(voucher.Value.ToString()) ? product.Price : voucher.Value.Value;
            }
        }
    }

    /// <summary>
    /// A line matches only when Id, CustomContent and MenuContent all match, so the same product
    /// with different customisation becomes a separate line. On a match the passed object is not
    /// stored, and only the existing line's Quantity goes up.
    /// </summary>
    public void AddProduct(Product product)
    {
        Product item = this.ProductList.Where(p => p.Id == product.Id && p.CustomContent == product.CustomContent && p.MenuContent == product.MenuContent).FirstOrDefault();
        if (item == null)
        {
            if (this.Customer != null)
            {
                this.UpdateDiscount(product);
            }

            // Quantity is forced to 1 whatever the caller set, and the passed object itself
            // becomes the cart line.
            product.Quantity = 1;
            this.ProductList.Add(product);
        }
        else
        {
            if (this.Customer != null)
            {
                this.UpdateDiscount(item);
            }

            item.Quantity++;
            // These row-level notifications refresh the bound fields of the changed row, since
            // changing Quantity alone raises nothing here.
            item.NotifyPropertyChanged("Quantity");
            item.NotifyPropertyChanged("AmountFormat");
            item.NotifyPropertyChanged("MenuExtraFormat");
        }

        // Raising AmountFormat makes bound views read Amount again, which recalculates every
        // line's discount.
        this.NotifyPropertyChanged("AmountFormat");
        this.NotifyPropertyChanged("ItemCountFormat");
    }

    /// <summary>
    /// Uses the same merge rules as the single-product overload but never calls UpdateDiscount. The
    /// cart-level notifications are raised once per product in the list.
    /// </summary>
    public void AddProduct(List<Product> productList)
    {
        foreach (Product product in productList)
        {
            Product item = this.ProductList.Where(p => p.Id == product.Id && p.CustomContent == product.CustomContent && p.MenuContent == product.MenuContent).FirstOrDefault();
            if (item == null)
            {
                product.Quantity = 1;
                this.ProductList.Add(product);
            }
            else
            {
                item.Quantity++;
                item.NotifyPropertyChanged("Quantity");
                item.NotifyPropertyChanged("AmountFormat");
                item.NotifyPropertyChanged("MenuExtraFormat");
            }

            this.NotifyPropertyChanged("AmountFormat");
            this.NotifyPropertyChanged("ItemCountFormat");
        }
    }

    /// <summary>
    /// Whether the line is removed depends on the argument's Quantity, not the matched line's.
    /// Callers usually pass the cart line itself. A Quantity of 1 drops the line, and anything else
    /// takes one unit off. A matching line is expected to exist.
    /// </summary>
    public void RemoveProduct(Product product)
    {
        Product item = this.ProductList.Where(p => p.Id == product.Id && p.CustomContent == product.CustomContent && p.MenuContent == product.MenuContent).FirstOrDefault();
        if (product.Quantity == 1)
        {
            this.ProductList.Remove(item);
        }
        else
        {
            item.Quantity--;
            item.NotifyPropertyChanged("Quantity");
            item.NotifyPropertyChanged("AmountFormat");
            item.NotifyPropertyChanged("MenuExtraFormat");
        }

        this.NotifyPropertyChanged("AmountFormat");
        this.NotifyPropertyChanged("ItemCountFormat");
    }

    /// <summary>
    /// Applies the same rule as the single-product overload to each product in turn, raising the
    /// cart-level notifications after each one.
    /// </summary>
    public void RemoveProduct(List<Product> productList)
    {
        foreach (Product product in productList)
        {
            Product item = this.ProductList.Where(p => p.Id == product.Id && p.CustomContent == product.CustomContent && p.MenuContent == product.MenuContent).FirstOrDefault();
            if (product.Quantity == 1)
            {
                this.ProductList.Remove(item);
            }
            else
            {
                item.Quantity--;
                item.NotifyPropertyChanged("Quantity");
                item.NotifyPropertyChanged("AmountFormat");
                item.NotifyPropertyChanged("MenuExtraFormat");
            }

            this.NotifyPropertyChanged("AmountFormat");
            this.NotifyPropertyChanged("ItemCountFormat");
        }
    }

    /// <summary>
    /// Always appends, even when an identical menu is already in the cart, so each menu is its own
    /// line with Quantity 1. This lets Amount find several lines with the same Id.
    /// </summary>
    public void AddMenu(Product product)
    {
        product.Quantity = 1;
        if (this.Customer != null)
        {
            this.UpdateDiscount(product);
        }

        this.ProductList.Add(product);
        this.NotifyPropertyChanged("AmountFormat");
        this.NotifyPropertyChanged("ItemCountFormat");
    }

    /// <summary>
    /// Only Discount, the lines and PaymentInfo are reset. Customer, LoyaltyUsed, DiscountFormat,
    /// DeliverySelected and ParamList keep their values.
    /// </summary>
    public void Clear()
    {
        this.Discount = decimal.Zero;
        this.ProductList.Clear();
        this.PaymentInfo = new Dictionary<string, string>();
        this.NotifyPropertyChanged("AmountFormat");
        this.NotifyPropertyChanged("ItemCountFormat");
    }

    /// <summary>
    /// With no Customer or no Fidelity, the result is just the sum of the line amounts minus
    /// LoyaltyUsed. Reading this getter changes line state and raises events.
    /// </summary>
    public decimal Amount
    {
        get
        {
            decimal amount = decimal.Zero;
            this.Discount = decimal.Zero;
            foreach (Product product in this.ProductList)
            {
                // The line's amount text is rebuilt from product.Amount before any discount. A
                // line made free further down has this text blanked.
                product.AmountFormat = string.Format(CultureInfo.GetCultureInfo("fr-fr"), "{0:0.00} €", product.Amount);
                // Each line's discount is cleared so that nothing from an earlier read or from
                // UpdateDiscount carries over; every read starts from scratch.
                product.Discount = decimal.Zero;
                product.DiscountFormat = string.Empty;
                product.NotifyPropertyChanged("AmountFormat");
                product.NotifyPropertyChanged("DiscountFormat");
                amount += product.Amount;
            }

            if (this.Customer != null && this.Customer.Fidelity != null)
            {
                this.DiscountFormat = string.Empty;
                decimal discount = decimal.Zero;
                // An empty array means any percentage discount applies to the whole cart rather
                // than to chosen lines.
                string[] globalProductDiscount = { };
                if (this.Customer.Fidelity.Discount != null)
                {
                    // The percentage is stored as a whole number, so 10 becomes a rate of 0.10.
                    discount = this.Customer.Fidelity.Discount.Value / 100;
                    // The parameter value is a comma-separated list of product References. These
                    // are compared with Reference by exact string equality, which limits the
                    // fidelity percentage to those lines.
                    ElneTro.Common.Parameter param = this.ParamList.Where(x => x.Key == "LOYALTY_GLOBALDISCOUNT_PRODUCTS").FirstOrDefault();
                    if (param != null && !string.IsNullOrEmpty(param.Value))
                    {
                        globalProductDiscount = param.Value.Split(',');
                    }
                }

                // Becomes true once a line with Quantity 1 is made free, and from then on the
                // free-item branch discounts nothing more. A line with a larger Quantity that gets
                // one unit free leaves it false.
                bool firstTheFree = false;
                if (this.SelectedVoucher != null)
                {
                    // A "money" voucher takes off a fixed sum. A "percentage" voucher only sets
                    // the rate used further down. Any other ValueType takes nothing off.
                    if (this.SelectedVoucher.ValueType == "money")
                    {
                        // Records the voucher as the customer's used voucher, and does so again on
                        // every read.
                        this.Customer.UsedVoucherList = new List<Voucher> { this.SelectedVoucher };
                        
                        if (this.SelectedVoucher.HasProductList)
                        {
                            // Replaces any fidelity restriction with the voucher's references, so
                            // a non-zero fidelity rate is then applied below only to the voucher's
                            // products.
                            globalProductDiscount = this.SelectedVoucher.ProductList.Select(x => x.Reference).ToArray();
                            foreach (var product in this.ProductList
                                         .Where(x => globalProductDiscount.Contains(x.Reference)).ToList())
                            {
                                // A positive voucher Discount smaller than the line Amount is
                                // taken off once per matching line, not once per unit. Example:
                                // Discount 2 on a line of 7.50 lowers the total by 2 and shows
                                // -2,00 €. A zero or larger Discount falls through to the
                                // free-item branch.
                                if (this.SelectedVoucher.Discount > decimal.Zero && product.Amount > this.SelectedVoucher.Discount.Value)
                                {
                                    amount -= this.SelectedVoucher.Discount.Value;
                                    product.Discount = this.SelectedVoucher.Discount.Value;
                                    product.DiscountFormat = string.Format(CultureInfo.GetCultureInfo("fr-fr"), "-{0:0.00} €", this.SelectedVoucher.Discount.Value);
                                }
                                else
                                {
                                    if (!firstTheFree)
                                    {
                                        // Menus sharing an Id sit on separate lines because of
                                        // AddMenu. Only the first of them can be made free, and
                                        // only while none of them already carries a discount.
                                        if (product.IsMenu && this.ProductList.Where(p => p.Id == product.Id).ToList().Count > 1)
                                        {
                                            var lp = this.ProductList.Where(p => p.Id == product.Id).ToList()
                                                .Where(p => p.Discount != decimal.Zero).FirstOrDefault();
                                            if (lp == null)
                                            {
                                                int pos = 0;
                                                foreach (var g in this.ProductList.Where(p => p.Id == product.Id).ToList())
                                                {
                                                    if (pos == 0 && !firstTheFree)
                                                    {
                                                        // Only one unit's Price is taken off. Example: Price
                                                        // 5 and Quantity 3 lower the total by 5, and the
                                                        // line shows -5,00 €.
                                                        g.Discount = g.Price;
                                                        amount -= g.Price;
                                                        if (g.Quantity == 1)
                                                        {
                                                            // A line with a single unit shows no amount and the
                                                            // literal GRATUIT label instead.
                                                            g.AmountFormat = string.Empty;
                                                            g.DiscountFormat = "GRATUIT";
                                                            g.NotifyPropertyChanged("AmountFormat");
                                                            firstTheFree = true;
                                                        }
                                                        else
                                                        {
                                                            g.DiscountFormat = string.Format(
                                                                CultureInfo.GetCultureInfo("fr-fr"), "-{0:0.00} €",
                                                                g.Price);
                                                        }
                                                    }

                                                    pos++;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // This is the same one-unit free rule used for menus,
                                            // applied to a non-menu line or a menu that appears
                                            // only once.
                                            product.Discount = product.Price;
                                            amount -= product.Price;
                                            if (product.Quantity == 1)
                                            {
                                                product.AmountFormat = string.Empty;
                                                product.DiscountFormat = "GRATUIT";
                                                product.NotifyPropertyChanged("AmountFormat");
                                                firstTheFree = true;
                                            }
                                            else
                                            {
                                                product.DiscountFormat = string.Format(
                                                    CultureInfo.GetCultureInfo("fr-fr"), "-{0:0.00} €",
                                                    product.Price);
                                            }
                                        }
                                    }
                                }

                                product.NotifyPropertyChanged("DiscountFormat");
                                this.DiscountFormat = string.Format(CultureInfo.GetCultureInfo("fr-fr"), "-{0:0} €", this.Discount);
                            }
                        }
                        else
                        {
                            // A money voucher without a product list applies to the whole cart, so
                            // it must carry a Discount value.
                            this.Discount = this.SelectedVoucher.Discount.Value;
                            this.DiscountFormat = string.Format(CultureInfo.GetCultureInfo("fr-fr"), "-{0:0.00} €", this.Discount);
                            // The lines share the discount according to the total before
                            // deduction. The total is then floored at zero: a voucher of 20 on a
                            // cart of 15 gives 0.
                            DiscountAmountDistribution(this.Discount, amount);
                            amount = amount >= this.SelectedVoucher.Discount.Value ? amount - this.SelectedVoucher.Discount.Value : decimal.Zero;
                        }
                    }
                    else if (this.SelectedVoucher.ValueType == "percentage")
                    {
                        // A percentage voucher replaces the fidelity rate, so 15 becomes 0.15. A
                        // null Discount gives 0, and nothing is applied.
                        discount = this.SelectedVoucher.Discount == null ? decimal.Zero : this.SelectedVoucher.Discount.Value / 100;
                    }
                }

                if (discount > decimal.Zero)
                {
                    // With a restriction, only the matching lines lose Amount × rate, for example
                    // 8.00 × 0.10 = 0.80, and they show the rate rather than a sum.
                    if (globalProductDiscount.Length > 0)
                    {
                        foreach (var product in ProductList
                                     .Where(x => globalProductDiscount.Contains(x.Reference)).ToList())
                        {
                            decimal lineDiscount = product.Amount * discount;
                            product.DiscountFormat = string.Format(CultureInfo.GetCultureInfo("fr-fr"), "-{0:0.00} %", discount * 100);
                            product.NotifyPropertyChanged("DiscountFormat");
                            amount -= lineDiscount;
                            product.Discount += lineDiscount;
                        }
                    }
                    else
                    {
                        // Without a restriction, the cart-level Discount is the rate applied to
                        // the running total, which may already be reduced by a money voucher.
                        // Example: 40 × 0.10 = 4 leaves 36, and 36 is what is passed on to the
                        // distribution.
                        this.Discount = amount * discount;
                        amount -= this.Discount;
                        DiscountPercentDistribution(discount, amount);
                    }

                    // This percent text replaces any euro text that a money voucher set above.
                    DiscountFormat = string.Format(CultureInfo.GetCultureInfo("fr-fr"), "-{0:0.00} %", discount * 100);
                }

                NotifyPropertyChanged("Discount");
                NotifyPropertyChanged("DiscountFormat");
            }

            // LoyaltyUsed is taken off after every discount, and the result is not clamped here.
            return amount - LoyaltyUsed;
        }
    }

    /// <summary>
    /// Each line gets AmountWithoutDiscount × ratio, with no rounding. Example: lines of 10 and 30
    /// at 0.10 get 1 and 3. An empty cart returns early, so the first line always exists below.
    /// </summary>
    public void DiscountPercentDistribution(decimal percentRatio, decimal cartAmountWithoutDiscount)
    {
        if (this.ProductList.Count == 0)
        {
            return;
        }

        foreach (var product in this.ProductList)
        {
            product.Discount = product.AmountWithoutDiscount * percentRatio;
            product.DiscountFormat = string.Format(CultureInfo.GetCultureInfo("fr-fr"), "-{0:0.00} €", product.Discount);
            product.NotifyPropertyChanged("DiscountFormat");
        }

        var sum = this.ProductList.Sum(p => p.AmountWithoutDiscount - p.Discount);
        // The caller's figure is compared with the sum of the lines after their discounts. When
        // they differ, that sum minus the caller's figure is added to the first line's Discount.
        if (cartAmountWithoutDiscount != sum)
        {
            var firstProduct = this.ProductList.FirstOrDefault();
            firstProduct.Discount += (sum - cartAmountWithoutDiscount);
            firstProduct.DiscountFormat = string.Format(CultureInfo.GetCultureInfo("fr-fr"), "-{0:0.00} €", firstProduct.Discount);
            firstProduct.NotifyPropertyChanged("DiscountFormat");
        }
    }

    /// <summary>
    /// If the discount covers the whole cart, every line is fully discounted. Otherwise each line
    /// gets its share of the discount in proportion to its AmountWithoutDiscount, rounded to two
    /// places, and any remainder goes to the first line.
    /// </summary>
    public void DiscountAmountDistribution(decimal discount, decimal cartAmountWithoutDiscount)
    {
        if (this.ProductList.Count == 0)
        {
            return;
        }

        if (cartAmountWithoutDiscount <= discount)
        {
            foreach (var product in this.ProductList)
            {
                product.Discount = product.AmountWithoutDiscount;
                product.DiscountFormat = string.Format(CultureInfo.GetCultureInfo("fr-fr"), "-{0:0.00} €", product.Discount);
                product.NotifyPropertyChanged("DiscountFormat");
            }
        }
        else
        {
            // The share is worked out from the lines' own AmountWithoutDiscount sum. The second
            // argument is used only for the full-cover test above.
            var cartAmount = this.ProductList.Sum(x => x.AmountWithoutDiscount);
            foreach (var product in this.ProductList)
            {
                // Math.Round uses banker's rounding by default. Example: a discount of 5 over
                // lines of 10 and 20 gives 1.67 and 3.33, which add up to exactly 5.
                product.Discount = Math.Round(discount * product.AmountWithoutDiscount / cartAmount, 2);
                product.DiscountFormat = string.Format(CultureInfo.GetCultureInfo("fr-fr"), "-{0:0.00} €", product.Discount);
                product.NotifyPropertyChanged("DiscountFormat");
            }

            var sumDiscount = this.ProductList.Sum(x => x.Discount);
            // Example: a discount of 1 over three lines of 1 gives 0.33 each, a sum of 0.99, so
            // the first line becomes 0.34.
            if (sumDiscount != discount)
            {
                this.ProductList[0].Discount += discount - sumDiscount;
                this.ProductList[0].DiscountFormat = string.Format(CultureInfo.GetCultureInfo("fr-fr"), "-{0:0.00} €", this.ProductList[0].Discount);
                this.ProductList[0].NotifyPropertyChanged("DiscountFormat");
            }
        }
    }

    /// <summary>
    /// Each read runs Amount again, with all its side effects. The #0 pattern keeps a leading zero
    /// for amounts under one.
    /// </summary>
    public string AmountFormat
    {
        get
        {
            return string.Format(CultureInfo.GetCultureInfo("fr-fr"), "{0:#0.00} €", this.Amount);
        }
    }

    /// <summary>
    /// Set by Amount only in the cart-wide voucher and cart-wide percentage cases, and zeroed by
    /// Clear.
    /// </summary>
    public decimal Discount { get; set; }
    public string DiscountFormat { get; set; }
    public string CustomerDiscountFormat
    {
        get
        {
            return this.DiscountFormat;
        }
    }

    /// <summary>
    /// Counts lines, not units: three of the same product on one line count as 1.
    /// </summary>
    public int ItemCount => ProductList.Count;

    public string ItemCountFormat
    {
        get
        {
            // The cartInfo resource is a format string whose {0} receives the number of lines.
            return string.Format(this.Resources["cartInfo"].ToString(), ProductList.Count);
        }
    }

    /// <summary>
    /// Shows the pickUpDate resource until a date is chosen, then the confirm resource followed by
    /// the date.
    /// </summary>
    public string DeliverySelectedString
    {
        get
        {
            if (DeliverySelected != DateTime.MinValue)
            {
                string beginning = (string)(this.Resources["confirm"]);
                string separator = " ";
                string end;
                // A time of exactly midnight is read as a day-only choice and shown without the
                // time.
                if (DeliverySelected.Hour == 0 && DeliverySelected.Minute == 0)
                {
                    end = DeliverySelected.ToString("dd/MM/yyyy");
                }
                else
                {
                    end = DeliverySelected.ToString("dd/MM/yyyy HH:mm");
                }

                return beginning + separator + end;
            }

            return (string)(this.Resources["pickUpDate"]);
        }
    }

    /// <summary>
    /// Returns the largest preparation time in minutes across the lines and the components of each
    /// menu, and never less than 1. Example: a line of 15 and a menu with components of 10 and 25
    /// give 25.
    /// </summary>
    public int PreparationTime()
    {
        int maxPreparationTimeInMinute = 1;
        foreach (Product product in this.ProductList)
        {
            // The lifted comparison is false when PreparationTime is null, so a null keeps the
            // current maximum.
            maxPreparationTimeInMinute = product.PreparationTime > maxPreparationTimeInMinute ? product.PreparationTime.Value : maxPreparationTimeInMinute;
            if (product.IsMenu)
            {
                // The default comparer puts null below any value, so descending order leaves nulls
                // last. The result is null only when every component is null or there are no
                // components.
                var ppt = product.ProductList.OrderByDescending(p => p.PreparationTime).Select(p => p.PreparationTime)
                    .FirstOrDefault();
                maxPreparationTimeInMinute = ppt != null && ppt.Value > maxPreparationTimeInMinute ? ppt.Value : maxPreparationTimeInMinute;
            }
        }

        return maxPreparationTimeInMinute;
    }

    /// <summary>
    /// Returns null when the SCHEDULE parameter is empty. The schedule is deserialised again on
    /// every read.
    /// </summary>
    public DeliveryWeek DeliveryWeek
    {
        get
        {
            CultureInfo ci = CultureInfo.CurrentCulture;
            // The week number and month name use the current culture, with weeks starting on
            // Monday and counted by the FirstDay rule.
            DeliveryWeek deliveryWeek = new DeliveryWeek()
            {
                Number = ci.Calendar.GetWeekOfYear(DeliveryDate,
                  CalendarWeekRule.FirstDay, DayOfWeek.Monday),
                MonthName = DeliveryDate.ToString("MMMM").ToUpper(),
                Year = DeliveryDate.Year,
                DayList = new List<DeliveryDay>()
            };

            DateTime deliveryDate = DeliveryDate;
            // DayOfWeek counts Sunday as 0. Tuesday to Saturday rewind to Monday, for example
            // Thursday (4) goes back 3 days. A Sunday or Monday DeliveryDate starts the week on
            // that same day.
            int weekOfDay = (int)DeliveryDate.DayOfWeek;
            if (weekOfDay > 1)
            {
                deliveryDate = deliveryDate.AddDays((weekOfDay - 1) * -1);
            }

            Schedule schedule;
            if (!string.IsNullOrEmpty(ElneTro.Common.Param.Instance.SCHEDULE))
            {
                schedule = JsonConvert.DeserializeObject<Schedule>(ElneTro.Common.Param.Instance.SCHEDULE);
            }
            else
            {
                return null;
            }

            int preparationTimeInMin = this.PreparationTime();
            DateTime minDeliveryDate;
            if (preparationTimeInMin == 0)
            {
                var date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                minDeliveryDate = date;
            }
            else
            {
                // Preparation minutes are divided by WorkedHour, rounded up and added as whole
                // days to today at midnight. Example: 30 and 60 give 1, which means tomorrow. A
                // WorkedHour of 0 adds no days.
                decimal hourToWait = schedule.WorkedHour == 0 ? decimal.Zero : Math.Ceiling((decimal)preparationTimeInMin / (decimal)schedule.WorkedHour);
                minDeliveryDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                minDeliveryDate = minDeliveryDate.AddDays((int)hourToWait);
            }
            
            for (int i = 0; i < 7; i++)
            {
                bool available = true;
                // ClosedDay holds DayOfWeek numbers, with Sunday as 0.
                if (schedule.ClosedDay != null && schedule.ClosedDay.Contains((int)deliveryDate.DayOfWeek))
                {
                    available = false;
                }
                else if (schedule.ExceptionalClosureList != null && schedule.ExceptionalClosureList.Contains(deliveryDate))
                {
                    available = false;
                }

                deliveryWeek.DayList.Add(new DeliveryDay()
                {
                    Number = deliveryDate.Day,
                    Name = deliveryDate.ToString("dddd"),
                    Position = (int)deliveryDate.DayOfWeek,
                    ShortName = deliveryDate.ToString("ddd"),
                    MonthShortName = deliveryDate.ToString("MMM"),
                    MonthNumber = deliveryDate.Month,
                    YearNumber = deliveryDate.Year,
                    Available = deliveryDate >= minDeliveryDate && available,
                    IsSelected = false
                });
                deliveryDate = deliveryDate.AddDays(1);
            }

            return deliveryWeek;
        }
    }

    /// <summary>
    /// Reads through the program's data manager and runs one query per line, or per component for
    /// menus. A menu refreshes only its components, not the menu line itself. Every Id is expected
    /// to exist in the Product table.
    /// </summary>
    public void StockUpdate()
    {
        var context = ElneTro.Data.DataManagerFactory.Instance;
        foreach (Product product in this.ProductList)
        {
            if (product.IsMenu)
            {
                foreach (Product productMenu in product.ProductList)
                {
                    ElneTro.Data.DAO.Product prod = context.Product.Get(productMenu.Id);
                    productMenu.StockAlert = prod.StockAlert;
                    productMenu.StockQuantity = prod.Stock;
                }
            }
            else
            {
                ElneTro.Data.DAO.Product prod = context.Product.Get(product.Id);
                product.StockAlert = prod.StockAlert;
                product.StockQuantity = prod.Stock;
            }
        }
    }

    /// <summary>
    /// Reports a menu when any of its components is out of stock, and any other line when it is out
    /// of stock itself. StockUpdate refreshes the stock values these lines hold.
    /// </summary>
    public List<Product> StockControl()
    {
        List<Product> lp = new List<Product>();
        foreach (Product product in this.ProductList)
        {
            if (product.IsMenu)
            {
                Product pMenuOutOfStock = product.ProductList.Where(p => p.IsOutOfStock).FirstOrDefault();
                if (pMenuOutOfStock != null)
                {
                    lp.Add(product);
                }
            }
            else
            {
                if (product.IsOutOfStock)
                {
                    lp.Add(product);
                }
            }
        }

        return lp;
    }

    /// <summary>
    /// A null Customer turns off every discount in Amount and in the add methods.
    /// </summary>
    public Customer Customer { get; set; }
    public string TrestleNumber { get; set; }

    /// <summary>
    /// True when the selected voucher lists products and its Discount equals zero. A null Discount
    /// compares false and gives false. This is the free-item case that Amount handles in its else
    /// branch.
    /// </summary>
    public bool FreeItem()
    {
        if (this.SelectedVoucher != null
            && this.SelectedVoucher.ProductList != null && this.SelectedVoucher.ProductList.Count > 0
            && this.SelectedVoucher.Discount == decimal.Zero)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Works out the result on every access. When several vouchers are selected, the first in list
    /// order wins.
    /// </summary>
    public Voucher SelectedVoucher
    {
        get
        {
            if (this.Customer != null && this.Customer.Fidelity != null && this.Customer.Fidelity.VoucherList != null && this.Customer.Fidelity.VoucherList.Count > 0)
            {
                if (this.Customer.Fidelity.VoucherList.Where(v => v.IsSelected).FirstOrDefault() != null)
                {
                    return this.Customer.Fidelity.VoucherList.Where(v => v.IsSelected).FirstOrDefault();
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Taken off the total at the end of Amount. Clear does not reset it.
    /// </summary>
    public decimal LoyaltyUsed { get; set; }
}
