namespace ElneTro.UI.ViewModel
{
    /// <summary>
    /// Class modèle des boutiques correspondant aux bornes
    /// </summary>
    public class Shop
    {
        /// <summary>
        /// Identifiant unique de la boutique
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// Nom de la boutique
        /// </summary>
        public string Name { get; set; }
    }
}
