namespace ElneTro.UI.Component.ThermalPrinter
{
    #region using

    using ElneTro.UI.ViewModel;

    #endregion

    /// <summary>
    /// Interface IThermalPrinter
    /// </summary>
    public interface IThermalPrinter
    {
        /// <summary>
        /// Test
        /// </summary>
        bool Test();

        /// <summary>
        /// Print
        /// </summary>
        /// <param name="value">value</param>
        void Print(Cart value);

        /// <summary>
        /// PrintError
        /// </summary>
        /// <param name="value">value</param>
        void PrintError(Cart value);
    }
}
