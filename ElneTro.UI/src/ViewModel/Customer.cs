using System;
using System.Collections.Generic;

namespace ElneTro.UI.ViewModel
{
    /// <summary>
    /// The customer identified by a loyalty card or by the cash register; State 1 is an active
    /// member. Fidelity holds the loyalty balance and vouchers, UsedVoucherList the voucher spent
    /// on the current cart.
    /// </summary>
    public class Customer
    {
        public int Id { get; set; }
        public string ExternalId { get; set; }
        public int Active { get; set; }
        public int State { get; set; }
        public string Civility { get; set; }
        public string Email { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Reference { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public DateTime? Birthday { get; set; }
        public DateTime CreatedAt { get; set; }
        public List<Address> AddressList { get; set; }
        public bool OptinEmail { get; set; }
        public bool OptinMobile { get; set; }
        public Fidelity Fidelity { get; set; }
        public List<Voucher> UsedVoucherList { get; set; }
    }
}
