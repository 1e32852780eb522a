namespace ElneTro.UI.ViewModel
{
    /// <summary>
    /// StockAction
    /// </summary>
    public enum StockAction : int
    {
        /// <summary>
        /// Replace
        /// </summary>
        Replace = 0,

        /// <summary>
        /// Add
        /// </summary>
        Add = 1,

        /// <summary>
        /// Init
        /// </summary>
        Init = 2,

        /// <summary>
        /// Substract
        /// </summary>
        Substract = 3,
    }
}
