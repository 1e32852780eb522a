using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ElneTro.UI.ViewModel
{
    /// <summary>
    /// One step of a menu product (for example "Drink") with the products offered in it.
    /// MenuCondition holds the step's conditions as a JSON list of MenuCondition; Filter 1 shows
    /// the category filter beside the step.
    /// </summary>
    public class Menu : INotifyPropertyChanged, ICloneable
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        /// <summary>
        /// The step's products are copied too, so the quantities chosen in one composition never
        /// reach the catalogue.
        /// </summary>
        public object Clone()
        {
            var clone = (Menu)this.MemberwiseClone();
            clone.ProductList = this.ProductList?.Select(p => (Product)p.Clone()).ToList();
            return clone;
        }

        public int Id { get; set; }
        public string Title { get; set; }
        public int Position { get; set; }
        public int? MaxQuantity { get; set; }
        public int? MinQuantity { get; set; }
        public int? ExtraQuantity { get; set; }
        public List<Product> ProductList { get; set; }
        /// <summary>
        /// Kept out of the order's JSON: the menu product holds this step again in its Menu.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Product Product { get; set; }
        public bool Selected { get; set; }
        public bool Hidden { get; set; }
        public int Index { get; set; }
        public string MenuCondition { get; set; }
        public int? Filter { get; set; }
    }
}
