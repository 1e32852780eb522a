/*
 * Allergen data item holding an id, name and color, plus a checkbox selection flag.
 */
namespace ElneTro.UI.ViewModel
{
    public class Allergen
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Color { get; set; }

        //check Box du CRUD
        public bool IsSelected { get; set; } = false;

        public Allergen() { }    
    }
}
