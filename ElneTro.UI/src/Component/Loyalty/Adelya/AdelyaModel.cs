/*
 * Data classes that Newtonsoft.Json fills from, and writes to, JSON. Each property is tied to a
 * fixed key by JsonProperty. AdelyaAdEventData links a member, a group, a details object, a cause
 * event and a list of child events, so events can nest into trees of any depth. AdelyaGroupData
 * can hold another group in the same way. AdelyaResponse carries status and error fields. Each
 * class declares an empty public constructor, which gives the serializer a parameterless way to
 * build it before setting properties.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ElneTro.UI.Component.Loyalty.Adelya {
    public class AdelyaGroupData {
        /// <summary>
        /// The wire key comes from the attribute, not the property name, so renaming a property
        /// keeps the JSON key.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("idExternal")]
        public string IdExternal { get; set; }

        [JsonProperty("codeGroup")]
        public string CodeGroup { get; set; }

        [JsonProperty("descrGroup")]
        public string DescrGroup { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// Non-nullable DateTime: a missing key leaves DateTime.MinValue, and a JSON null cannot be
        /// held here.
        /// </summary>
        [JsonProperty("dateCreate")]
        public DateTime DateCreate { get; set; }

        [JsonProperty("dateUpdate")]
        public DateTime DateUpdate { get; set; }

        [JsonProperty("dateValidUntil")]
        public DateTime DateValidUntil { get; set; }

        /// <summary>
        /// A missing key leaves false; the same holds for every bool in these classes.
        /// </summary>
        [JsonProperty("archive")]
        public bool Archive { get; set; }

        [JsonProperty("companyName")]
        public string CompanyName { get; set; }

        [JsonProperty("salesDescr")]
        public string SalesDescr { get; set; }

        [JsonProperty("shortSalesDescr")]
        public string ShortSalesDescr { get; set; }

        [JsonProperty("companyRegNumber")]
        public string CompanyRegNumber { get; set; }

        [JsonProperty("manager")]
        public string Manager { get; set; }

        [JsonProperty("sharingMember")]
        public bool SharingMember { get; set; }

        [JsonProperty("address")]
        public AdelyaAddressData Address { get; set; }

        /// <summary>
        /// Bound to "billingAddress" by the attribute, whatever the property's casing.
        /// </summary>
        [JsonProperty("billingAddress")]
        public AdelyaAddressData billingAddress { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("tel")]
        public string Tel { get; set; }

        [JsonProperty("tel2")]
        public string Tel2 { get; set; }

        [JsonProperty("mobile")]
        public string Mobile { get; set; }

        [JsonProperty("webSite")]
        public string WebSite { get; set; }

        /// <summary>
        /// Same type as its owner, so group chains nest as deep as the JSON does.
        /// </summary>
        [JsonProperty("group")]
        public AdelyaGroupData Group { get; set; }

        [JsonProperty("managementType")]
        public string ManagementType { get; set; }

        [JsonProperty("companyBrief")]
        public string CompanyBrief { get; set; }

        [JsonProperty("openingHours")]
        public string OpeningHours { get; set; }

        [JsonProperty("defaultCurrency")]
        public string DefaultCurrency { get; set; }

        [JsonProperty("defaultLanguage")]
        public string DefaultLanguage { get; set; }

        [JsonProperty("defaultImage")]
        public string DefaultImage { get; set; }

        [JsonProperty("defaultTZ")]
        public string DefaultTZ { get; set; }

        /// <summary>
        /// Tags and Services are each held as one string.
        /// </summary>
        [JsonProperty("tags")]
        public string Tags { get; set; }

        [JsonProperty("services")]
        public string Services { get; set; }

        [JsonProperty("legalFileDeclarationNumber")]
        public string LegalFileDeclarationNumber { get; set; }

        public AdelyaGroupData() {
        }
    }

    public class AdelyaEventData {

        /// <summary>
        /// A single string; nothing here splits it into items.
        /// </summary>
        [JsonProperty("list")]
        public string List { get; set; }

        public AdelyaEventData() {        
        }
    }

    public class AdelyaAdEventData {

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("date")]
        public DateTime Date { get; set; }

        [JsonProperty("idExternal")]
        public string IdExternal { get; set; }

        /// <summary>
        /// Null when the key is absent or null.
        /// </summary>
        [JsonProperty("member")]
        public AdelyaCustomerData Member { get; set; }

        /// <summary>
        /// Doubles; a missing key gives 0, which reads the same as an explicit 0.
        /// </summary>
        [JsonProperty("fvalue")]
        public double FValue { get; set; }

        [JsonProperty("fparam")]
        public double FParam { get; set; }

        [JsonProperty("sparam")]
        public string SParam { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }

        [JsonProperty("univers")]
        public string Univers { get; set; }

        /// <summary>
        /// Cause and Children reuse this type, so one event can point to others recursively;
        /// Children is null, not empty, when absent.
        /// </summary>
        [JsonProperty("cause")]
        public AdelyaAdEventData Cause { get; set; }

        [JsonProperty("children")]
        public List<AdelyaAdEventData> Children { get; set; }

        [JsonProperty("details")]
        public AdelyaDetailsData Details { get; set; }

        [JsonProperty("startDate")]
        public DateTime StartDate { get; set; }

        [JsonProperty("endDate")]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Three flags, each with its own update date further down; a missing flag reads false and
        /// its date reads DateTime.MinValue.
        /// </summary>
        [JsonProperty("status1")]
        public bool Status1 { get; set; }

        [JsonProperty("status2")]
        public bool Status2 { get; set; }

        [JsonProperty("status3")]
        public bool Status3 { get; set; }

        [JsonProperty("dateUpdateStatus1")]
        public DateTime DateUpdateStatus1 { get; set; }

        [JsonProperty("dateUpdateStatus2")]
        public DateTime DateUpdateStatus2 { get; set; }

        [JsonProperty("dateUpdateStatus3")]
        public DateTime DateUpdateStatus3 { get; set; }

        [JsonProperty("group")]
        public AdelyaGroupData Group { get; set; }

        public AdelyaAdEventData() {
        }
    }

    public class AdelyaDetailsData {

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("idExternal")]
        public string IdExternal { get; set; }

        [JsonProperty("detailType")]
        public string DetailType { get; set; }

        /// <summary>
        /// Ten parallel string slots, Class1 to Class10, each bound to its own key.
        /// </summary>
        [JsonProperty("class1")]
        public string Class1 { get; set; }

        [JsonProperty("class2")]
        public string Class2 { get; set; }

        [JsonProperty("class3")]
        public string Class3 { get; set; }

        [JsonProperty("class4")]
        public string Class4 { get; set; }

        [JsonProperty("class5")]
        public string Class5 { get; set; }

        [JsonProperty("class6")]
        public string Class6 { get; set; }

        [JsonProperty("class7")]
        public string Class7 { get; set; }

        [JsonProperty("class8")]
        public string Class8 { get; set; }

        [JsonProperty("class9")]
        public string Class9 { get; set; }

        [JsonProperty("class10")]
        public string Class10 { get; set; }

        [JsonProperty("modifier")]
        public string Modifier { get; set; }

        /// <summary>
        /// UnitValue, Quantity, Value and FinalValue are set independently; this class derives none
        /// from the others, so FinalValue is whatever the JSON supplies.
        /// </summary>
        [JsonProperty("unitValue")]
        public double UnitValue { get; set; }

        [JsonProperty("quantity")]
        public double Quantity { get; set; }

        [JsonProperty("value")]
        public double Value { get; set; }

        [JsonProperty("finalValue")]
        public double FinalValue { get; set; }

        public AdelyaDetailsData() {
        }
    }

    public class AdelyaResponse {

        /// <summary>
        /// Code is a string, so it is compared as text, not as a number.
        /// </summary>
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Separate from Code and Message; a response may fill either pair, and this class enforces
        /// no rule between them.
        /// </summary>
        [JsonProperty("errorCode")]
        public string ErrorCode { get; set; }

        [JsonProperty("errorMessage")]
        public string ErrorMessage { get; set; }

        public AdelyaResponse() { 
        }
    }
}
