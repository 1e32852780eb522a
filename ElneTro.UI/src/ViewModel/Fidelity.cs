using System.Collections.ObjectModel;
using System.Globalization;

namespace ElneTro.UI.ViewModel
{
    /// <summary>
    /// A customer's loyalty account: Amount is the money pool, Balance the points, Discount the
    /// member's percentage (Value 10 for 10 %), VoucherList the rewards offered.
    /// </summary>
    public class Fidelity
    {
        public decimal Amount { get; set; }
        public string AmountFormat
        {
            get
            {
                return string.Format(CultureInfo.GetCultureInfo("fr-fr"), "{0:0.00} €", Amount);
            }
        }
        public decimal Balance { get; set; }
        /// <summary>
        /// Written like Voucher.PointValueFormat: 120 points read "120 PTS".
        /// </summary>
        public string BalanceFormat
        {
            get
            {
                return string.Format("{0} PTS", Balance);
            }
        }
        public string Message { get; set; }
        public Discount Discount { get; set; }
        public ObservableCollection<Voucher> VoucherList { get; set; }
    }
}
