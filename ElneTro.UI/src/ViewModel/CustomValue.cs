using System.ComponentModel;

namespace ElneTro.UI.ViewModel
{
    /// <summary>
    /// One value of a product option; Selected is the customer's choice and PriceExtra what it adds.
    /// </summary>
    public class CustomValue : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public bool Selected { get; set; }
        public int CustomId { get; set; }
        public decimal? PriceExtra { get; set; }
    }
}
