/*
 * Holds a postal address as seven settable text properties with no validation, so any of them may
 * stay null.
 */
namespace ElneTro.UI.ViewModel
{
    public class Address
    {
        public string Country { get; set; }
        public string City { get; set; }
        public string Line1 { get; set; }
        public string Line2 { get; set; }
        public string Line3 { get; set; }
        public string Line4 { get; set; }
        public string Zipcode { get; set; }
    }
}
