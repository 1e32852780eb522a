/*
 * Defines the JSON shapes read from the register service, the full catalog reply and the
 * till-status reply, mapped through JsonProperty names.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System;


namespace ElneTro.UI.Component.CashRegister.POPINA
{
    public class PopinaData
    {
        [JsonProperty("lastCatalogUpdateDate")]
        public DateTime LastUpdate { get; set; }

        [JsonProperty("restaurantDTO")]
        public PopinaRestaurant Restaurant { get; set; }
    }

    public class PopinaUpdateData
    {
        /// <summary>
        /// Items stay untyped objects, so their shape is not checked during deserialization.
        /// </summary>
        [JsonProperty("itemStockStatus")]
        public List<object> ItemStock { get; set; }

        [JsonProperty("lastCatalogUpdateDate")]
        public DateTime LastUpdate { get; set; }

        [JsonProperty("tillClientID")]
        public string ClientID { get; set; }
    }
}
