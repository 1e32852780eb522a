/*
 * Bindable item with name, image and selection flag; setters raise nothing, so callers must call
 * NotifyPropertyChanged after changing a value.
 */
using System.ComponentModel;

namespace ElneTro.UI.ViewModel
{
    public class DatabaseType : INotifyPropertyChanged
    {
        public string Name { get; set; }
        public string Image { get; set; }
        public bool IsSelected { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string propName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }
    }
}
