/*
 * A catalogue category as the screens show it. The kiosk's Repository fills ProductList,
 * CategoryChildList (null for a leaf, as ServiceCategory leaves it) and CategoryStyle; the
 * management list binds Name, IsSelected and StateButton.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ElneTro.UI.ViewModel
{
    public class Category : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public int State { get; set; }
        public int? Position { get; set; }
        public string Reference { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public DateTime? HourStart { get; set; }
        public DateTime? HourEnd { get; set; }
        public Category CategoryParent { get; set; }
        public int? CategoryParentId { get; set; }
        public List<Category> CategoryChildList { get; set; }
        public List<Product> ProductList { get; set; }
        public bool IsSelected { get; set; }
        public bool Filtered { get; set; }
        public Style CategoryStyle { get; set; } = new Style();
        /// <summary>
        /// The label of the state switch button: ProductData.StateButton's rule.
        /// </summary>
        public string StateButton => new ProductData { State = this.State }.StateButton;
    }

    /// <summary>
    /// Values of Category.State.
    /// </summary>
    public static class CategoryState
    {
        public const int Valid = 1;
    }
}
