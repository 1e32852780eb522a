/*
 * Holds the customers read from the "customers" array of a JSON object.
 */
using ElneTro.UI.ViewModel;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElneTro.UI.Component.CashRegister
{
    public class VelmetiaII_CustomerResult
    {
        [JsonProperty("customers")]
        public List<Customer> CustomerList { get; set; }
    }
}
