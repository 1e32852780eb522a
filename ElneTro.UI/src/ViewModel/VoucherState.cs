namespace ElneTro.UI.ViewModel
{
    /// <summary>
    /// Values of Voucher.State, an int: a loyalty reward that is not available yet (State 0) is
    /// pending and cannot be chosen.
    /// </summary>
    public static class VoucherState
    {
        public const int Pending = 0;
    }
}
