namespace ElneTro.UI.ViewModel
{
    /// <summary>
    /// LockType
    /// </summary>
    public enum LockType : int
    {
        /// <summary>
        /// Card
        /// </summary>
        Card = 0,
    }
}
