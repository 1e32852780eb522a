/*
 * System.Text.Json fills CustomerList from the JSON "customers" array; it stays null when that key
 * is absent.
 */
using ElneTro.UI.ViewModel;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace ElneTro.UI.Component.CashRegister.GALVONEX
{
    public class VelmetiaII_CustomerResult
    {
        [JsonPropertyName("customers")]
        public List<Customer> CustomerList { get; set; }
    }
}
