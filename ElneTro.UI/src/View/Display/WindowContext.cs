using System.Collections.Generic;
using ElneTro.UI.ViewModel;

namespace ElneTro.UI.View.Display
{
    /// <summary>
    /// DataContext of the kiosk window and of every page it shows: the display sizes, the shared
    /// cart and the trail of categories opened from the left menu.
    /// </summary>
    public class WindowContext
    {
        public IDisplay Display { get; set; }
        public Cart Cart { get; set; }
        /// <summary>
        /// The customer of the cart, read by the account page's bindings.
        /// </summary>
        public Customer Customer => Cart?.Customer;
        public List<Category> BreadCrumb { get; } = new List<Category>();

        /// <summary>
        /// Cuts the trail after the given category, so that it becomes the last entry.
        /// </summary>
        public void ChangeBreadCrumb(Category category)
        {
            var index = BreadCrumb.FindIndex(c => c.Id == category.Id);
            if (index >= 0)
            {
                BreadCrumb.RemoveRange(index + 1, BreadCrumb.Count - index - 1);
            }
        }
    }
}
