namespace ElneTro.UI.ViewModel
{
    /// <summary>
    /// The group of products the product page is showing in its popup; the page only holds it and
    /// clears it.
    /// </summary>
    public class GroupedProduct
    {
    }
}
