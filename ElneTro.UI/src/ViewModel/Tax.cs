/*
 * Holds a tax rate and derives its name from it, so a Rate of 0.2 gives "20%".
 */
namespace ElneTro.UI.ViewModel
{
    public class Tax
    {
        public int Id { get; set; }
        public double Rate { get; set; }
        public string Name { get { return $"{Rate*100}%"; } }
    }
}
