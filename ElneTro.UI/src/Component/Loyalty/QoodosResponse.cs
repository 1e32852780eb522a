using System;
using System.Collections.Generic;

namespace ElneTro.UI.Component.Loyalty
{
    /// <summary>
    /// Envelope for calls that return a list of users under "data".
    /// </summary>
    public class QoodosResponse
    {
        [Newtonsoft.Json.JsonProperty("data")]
        public List<QoodosResponseData> DataList { get; set; }
    }
    /// <summary>
    /// Envelope for calls that return one user under "data". It shares the element type with
    /// QoodosResponse, so both envelopes deserialise to the same user model.
    /// </summary>
    public class QoodosResponseSingle
    {
        [Newtonsoft.Json.JsonProperty("data")]
        public QoodosResponseData Data { get; set; }
    }

    /// <summary>
    /// Infos sur un utilisateur
    /// </summary>
    public class QoodosResponseData
    {
        /// <summary>
        /// ID
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        [Newtonsoft.Json.JsonProperty("email")]
        public string Email { get; set; }

        /// <summary>
        /// Optin email
        /// </summary>
        [Newtonsoft.Json.JsonProperty("optin_email")]
        public bool OptinEmail { get; set; }

        /// <summary>
        /// Email valide
        /// </summary>
        [Newtonsoft.Json.JsonProperty("valid_email")]
        public bool ValidEmail { get; set; }

        /// <summary>
        /// Téléphone
        /// </summary>
        [Newtonsoft.Json.JsonProperty("phone")]
        public string Phone { get; set; }

        /// <summary>
        /// Optin SMS
        /// </summary>
        [Newtonsoft.Json.JsonProperty("optin_phone")]
        public bool OptinPhone { get; set; }

        /// <summary>
        /// SMS valide
        /// </summary>
        [Newtonsoft.Json.JsonProperty("valid_phone")]
        public bool ValidPhone { get; set; }

        /// <summary>
        /// Firstname
        /// </summary>
        [Newtonsoft.Json.JsonProperty("firstname")]
        public string Firstname { get; set; }

        /// <summary>
        /// Lastname
        /// </summary>
        [Newtonsoft.Json.JsonProperty("lastname")]
        public string Lastname { get; set; }

        /// <summary>
        /// Gender
        /// </summary>
        [Newtonsoft.Json.JsonProperty("gender")]
        public string Gender { get; set; }

        /// <summary>
        /// Address
        /// </summary>
        [Newtonsoft.Json.JsonProperty("address")]
        public string Address { get; set; }

        /// <summary>
        /// City
        /// </summary>
        [Newtonsoft.Json.JsonProperty("city")]
        public string City { get; set; }

        /// <summary>
        /// Postcode
        /// </summary>
        [Newtonsoft.Json.JsonProperty("postcode")]
        public string Postcode { get; set; }

        /// <summary>
        /// Country
        /// </summary>
        [Newtonsoft.Json.JsonProperty("country")]
        public string Country { get; set; }

        /// <summary>
        /// Registered
        /// </summary>
        [Newtonsoft.Json.JsonProperty("registered")]
        public bool Registered { get; set; }

        /// <summary>
        /// Birthday
        /// </summary>
        [Newtonsoft.Json.JsonProperty("birth_date")]
        public DateTime? Birthday { get; set; }

        /// <summary>
        /// Points
        /// </summary>
        [Newtonsoft.Json.JsonProperty("balance")]
        public decimal Balance { get; set; }

        /// <summary>
        /// Euros
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cash_back")]
        public decimal Euros { get; set; }

        /// <summary>
        /// Can start checkin
        /// </summary>
        [Newtonsoft.Json.JsonProperty("can_start_checkin")]
        public bool? CanStartCheckin { get; set; }

        /// <summary>
        /// Next checkin
        /// </summary>
        [Newtonsoft.Json.JsonProperty("next_checkin")]
        public DateTime? NextCheckin { get; set; }

        /// <summary>
        /// Call to action url
        /// </summary>
        [Newtonsoft.Json.JsonProperty("call_to_action")]
        public string CallToAction { get; set; }

        /// <summary>
        /// Cartes associées
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cards")]
        public List<QoodosResponseCard> CardList { get; set; }

        /// <summary>
        /// Liste des récompenses dispos pour l'utilisateur
        /// </summary>
        [Newtonsoft.Json.JsonProperty("available_rewards")]
        public List<QoodosResponseReward> RewardList { get; set; }

        /// <summary>
        /// Liste des réductions disponibles pour l'utilisateur
        /// </summary>
        [Newtonsoft.Json.JsonProperty("discounts")]
        public List<QoodosResponseDiscount> DiscountList { get; set; }
    }

    /// <summary>
    /// Une carte associée à un user
    /// </summary>
    public class QoodosResponseCard
    {
        /// <summary>
        /// ID
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// QR
        /// </summary>
        [Newtonsoft.Json.JsonProperty("qrcode")]
        public string Qrcode { get; set; }

        /// <summary>
        /// Type
        /// </summary>
        [Newtonsoft.Json.JsonProperty("type")]
        public string Type { get; set; }
    }
    /// <summary>
    /// Une récompense
    /// </summary>
    public class QoodosResponseReward
    {
        /// <summary>
        /// ID
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Title
        /// </summary>
        [Newtonsoft.Json.JsonProperty("title")]
        public string Title { get; set; }

        /// <summary>
        /// Cout
        /// </summary>
        [Newtonsoft.Json.JsonProperty("points")]
        public decimal Points { get; set; }

        /// <summary>
        /// Value entiere ?
        /// </summary>
        [Newtonsoft.Json.JsonProperty("value")]
        public decimal? Value { get; set; }

        /// <summary>
        /// Valeur de reduction
        /// </summary>
        [Newtonsoft.Json.JsonProperty("discount")]
        public decimal? Discount { get; set; }

        /// <summary>
        /// Identifier
        /// </summary>
        [Newtonsoft.Json.JsonProperty("external_identifier")]
        public string ExternalIdentifier { get; set; }

        /// <summary>
        /// Available
        /// </summary>
        [Newtonsoft.Json.JsonProperty("available")]
        public bool Available { get; set; }

        /// <summary>
        /// Type
        /// </summary>
        [Newtonsoft.Json.JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// Discount type
        /// </summary>
        [Newtonsoft.Json.JsonProperty("discount_type")]
        public string DiscountType { get; set; }
    }
    /// <summary>
    /// Une réduction
    /// </summary>
    public class QoodosResponseDiscount
    {
        /// <summary>
        /// ID
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Title
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Rate
        /// </summary>
        [Newtonsoft.Json.JsonProperty("rate")]
        public decimal Rate { get; set; }
    }

    /// <summary>
    /// Infos d'un ticket
    /// </summary>
    public class QoodosResponseTicketAdd
    {
        /// <summary>
        /// ID
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Total du ticket
        /// </summary>
        [Newtonsoft.Json.JsonProperty("total")]
        public decimal Total { get; set; }

        /// <summary>
        /// Euros conso sur le ticket
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cash_back")]
        public decimal Money { get; set; }
    }

    /// <summary>
    /// Infos d'un magasin
    /// </summary>
    public class QoodosResponseShop
    {
        /// <summary>
        /// ID
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Nom
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        [Newtonsoft.Json.JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Phone
        /// </summary>
        [Newtonsoft.Json.JsonProperty("phone")]
        public string Phone { get; set; }

        /// <summary>
        /// Latitude
        /// </summary>
        [Newtonsoft.Json.JsonProperty("latitude")]
        public float Latitude { get; set; }

        /// <summary>
        /// Longitude
        /// </summary>
        [Newtonsoft.Json.JsonProperty("longitude")]
        public float Longitude { get; set; }

        /// <summary>
        /// Street
        /// </summary>
        [Newtonsoft.Json.JsonProperty("street")]
        public string Street { get; set; }

        /// <summary>
        /// Code postal
        /// </summary>
        [Newtonsoft.Json.JsonProperty("postcode")]
        public string Postcode { get; set; }

        /// <summary>
        /// City
        /// </summary>
        [Newtonsoft.Json.JsonProperty("city")]
        public string City { get; set; }

        /// <summary>
        /// Liste de devices
        /// </summary>
        [Newtonsoft.Json.JsonProperty("devices")]
        public List<QoodosResponseDevice> DeviceList { get; set; }
    }


    /// <summary>
    /// Liste des retours des franchises
    /// </summary>
    public class QoodosResponseFranchiseList
    {
        /// <summary>
        /// A missing "data" leaves DataList null rather than empty.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("data")]
        public List<QoodosResponseFranchise> DataList { get; set; }
    }

    /// <summary>
    /// Infos d'une franchise
    /// </summary>
    public class QoodosResponseFranchise
    {
        /// <summary>
        /// ID
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Liste des magasins
        /// </summary>
        [Newtonsoft.Json.JsonProperty("shops")]
        public List<QoodosResponseShop> ShopList { get; set; }
    }

    /// <summary>
    /// Infos d'un device
    /// </summary>
    public class QoodosResponseDevice
    {
        /// <summary>
        /// ID
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Nom
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get; set; }
    }
}
