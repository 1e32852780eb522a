using System;
using System.Collections.Generic;
using System.Linq;

namespace ElneTro.UI.ViewModel
{
    /// <summary>
    /// A product option (for example a sauce choice) with its values; Type tells whether one or
    /// several values may be chosen.
    /// </summary>
    public class Custom : ICloneable
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsSelected { get; set; }
        public bool IsRequired { get; set; }
        public int Type { get; set; }
        public string Reference { get; set; }
        public List<CustomValue> CustomValueList { get; set; }

        /// <summary>
        /// The values are copied too, so a cart line's choices never change the catalogue's.
        /// </summary>
        public object Clone()
        {
            var clone = (Custom)this.MemberwiseClone();
            clone.CustomValueList = this.CustomValueList?.Select(v => new CustomValue
            {
                Id = v.Id,
                Name = v.Name,
                Selected = v.Selected,
                CustomId = v.CustomId,
                PriceExtra = v.PriceExtra
            }).ToList();
            return clone;
        }
    }

    /// <summary>
    /// Values of Custom.Type: one value, or several toggled on their own.
    /// </summary>
    public static class CustomType
    {
        public const int Unique = 1;
        public const int Multiple = 2;
    }
}
