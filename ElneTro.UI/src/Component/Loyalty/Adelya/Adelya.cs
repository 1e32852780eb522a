/*
 * Implements ILoyalty against a remote loyalty web API. Every call sends a JSON document under
 * json_data to the single _url endpoint with a Basic header from Auth, then reads the reply into
 * AdelyaData, whose parts are mapped by the classes at the end of the file. GetCustomer looks a
 * member up by card number and maps it to the app's Customer. AddCustomer creates a member with
 * PUT and reads it back by its new id. SendTicket records a sale and any loyalty credit spent,
 * then returns the member's refreshed Fidelity through GetCustomer. Each request blocks on
 * .Result, and AdelyaError is the shared check that logs error replies.
 */
using Newtonsoft.Json;
using ElneTro.Common;
using ElneTro.UI.Component.Loyalty;
using ElneTro.UI.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;

namespace ElneTro.UI.Component.Loyalty.Adelya
{
    /// <summary>
    /// Holds credentials read once at construction, and Auth rebuilds the header value from them on
    /// each use. Each request creates and disposes its own HttpClient.
    /// </summary>
    public class Adelya : ILoyalty
    {
        /// <summary>
        /// The service's address; config.ini [loyalty] url may point it elsewhere.
        /// </summary>
        private readonly string _url = LocalConfig.Instance.Data["loyalty"]?["url"] ?? "https://asp.adelya.com/apiv1/webapi.do";
        private readonly Param _param;

        /// <summary>
        /// These three values, copied from Param in the constructor, are the only inputs to Auth.
        /// </summary>
        private readonly string clientId;
        private readonly string clientSecret;
        private readonly string apiKey;

        /// <summary>
        /// Basic header value: the text apiKey;clientId:clientSecret, encoded as ASCII and then
        /// Base64. For example, key K, id U and secret S give the text K;U:S before encoding.
        /// Characters outside ASCII in any of them become '?' under ASCII encoding.
        /// </summary>
        public string Auth => Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes($"{apiKey};{clientId}:{clientSecret}"));

        /// <summary>
        /// Reads the three credentials from the Param singleton once, so later changes to Param are
        /// not seen by this instance.
        /// </summary>
        public Adelya()
        {
            _param = Param.Instance;
            clientId = _param.LOYALTY_LOGIN;
            clientSecret = _param.LOYALTY_PASSWORD;
            apiKey = _param.LOYALTY_SECRET;
        }

        /// <summary>
        /// Returns a Customer only when the reply is 200 OK, carries a FidelityMember and that
        /// member's actif value equals 1. Every other outcome gives null, so a caller cannot tell
        /// an unknown card from an inactive member or a failed call.
        /// </summary>
        public Customer GetCustomer(string reference)
        {
            // The query becomes {"FidelityCriteria":{"CardNumber":reference}}, and a null
            // reference is serialized as a JSON null.
            string param = JsonConvert.SerializeObject(new
            {
                FidelityCriteria = new
                {
                    CardNumber = reference
                }
            });

            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", this.Auth);
                var request = new HttpRequestMessage(HttpMethod.Get, _url + "?json_data=" + param);
                // Blocks the calling thread until the reply arrives. A transport failure surfaces
                // from .Result wrapped in an AggregateException.
                var response = client.SendAsync(request).Result;
                // Any status other than 200 skips the mapping and reaches the final return null.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    AdelyaData result = JsonConvert.DeserializeObject<AdelyaData>(response.Content.ReadAsStringAsync().Result);

                    // Any error is logged. Returns null whenever the service sends no member; an
                    // error that still carries a member falls through and is mapped.
                    AdelyaError(result);
                    if (result.Customer == null)
                    {
                        return null;
                    }

                    // A missing address leaves the mapped address fields empty.
                    AdelyaCustomerData customer = result.Customer;

                    // The service id string becomes both Id, parsed by Convert.ToInt32, which
                    // throws on text that is not an integer, and ExternalId. State is the criteria
                    // value cn1 read as a decimal and truncated by the int cast, so 3.7 gives 3.
                    // Amount is the credit, cast from double to decimal, and Balance is the point
                    // count. AddressList always holds exactly one entry, with only the first
                    // street line going to Line3.
                    var customerTemp = new Customer
                    {
                        Id = Convert.ToInt32(customer.Id),
                        ExternalId = customer.Id,
                        Active = customer.Actif,
                        State = (int)Convert.ToDecimal(customer.Criteria?.cn1),
                        Civility = customer.Gender,
                        Email = customer.Email,
                        Firstname = customer.FirstName,
                        Reference = customer.CardNumber,
                        Phone = customer.Telephone,
                        Lastname = customer.Name,
                        Mobile = customer.Mobile,
                        AddressList = new List<Address>
                        {
                            new Address
                            {
                                Country = customer.Address?.Country,
                                City = customer.Address?.Town,
                                Line3 = customer.Address?.Line1,
                                Zipcode = customer.Address?.Zip
                            }
                        },
                        Fidelity = new Fidelity
                        {
                            Amount = (decimal)customer.NumberCredit,
                            Balance = customer.NumberPoint,
                        }
                    };

                    // Active is compared with 1 exactly, so any other actif value, such as 0 or 2,
                    // makes the lookup return null.
                    if (customerTemp.Active == 1)
                    {
                        return customerTemp;
                    }
                    else
                    {
                        return null;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Creates a member with PUT and, on success, fetches it back by the returned id, so the
        /// result carries the service's own values such as card number and balances. Returns null
        /// on a non-200 reply, on an error reply, or when the read-back finds no member. Unlike
        /// GetCustomer, it maps Birthday and does not test the active flag.
        /// </summary>
        public Customer AddCustomer(Customer model)
        {
            // Sends gender, names, email, mobile, the first address's city and zip code, the
            // birthday, and both opt-ins as 1 or 0, plus a fixed text under cn35. Birthday must
            // have a value and AddressList must hold at least one entry, because Birthday.Value
            // and FirstOrDefault().City are read directly.
            string param = JsonConvert.SerializeObject(new
            {
                FidelityCriteria = new
                {
                    GenderCode = model.Civility,
                    LastName = model.Lastname,
                    FirstName = model.Firstname,
                    Email = model.Email,
                    Mobile = model.Mobile,
                    Address = new
                    {
                        City = model.AddressList.ToList().FirstOrDefault().City,
                        ZipCode = model.AddressList.ToList().FirstOrDefault().Zipcode
                    },
                    cn72 = model.Birthday.Value,
                    cn100 = model.OptinEmail ? 1 : 0,
                    cn102 = model.OptinMobile ? 1 : 0,
                    cn35 = "KEZIABORNE"
                }
            });

            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", this.Auth);

                // The JSON is escaped with Uri.EscapeDataString, so spaces, ampersands or accented
                // letters in names survive inside the query string.
                var request = new HttpRequestMessage(HttpMethod.Put, _url + "?json_data=" + Uri.EscapeDataString(param));

                var response = client.SendAsync(request).Result;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    AdelyaData result = JsonConvert.DeserializeObject<AdelyaData>(response.Content.ReadAsStringAsync().Result);

                    // An error reply is logged and ends the call with null. Otherwise ApiReturn's
                    // Id is read below as the new member's id.
                    if (AdelyaError(result))
                    {
                        return null;
                    }

                    // A second request on the same client looks the member up by the id from
                    // ApiReturn rather than by card number.
                    param = JsonConvert.SerializeObject(new
                    {
                        FidelityCriteria = new
                        {
                            Id = result.Response.Id
                        }
                    });


                    client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", this.Auth);
                    request = new HttpRequestMessage(HttpMethod.Get, _url + "?json_data=" + param);
                    response = client.SendAsync(request).Result;
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        AdelyaData subResult = JsonConvert.DeserializeObject<AdelyaData>(response.Content.ReadAsStringAsync().Result);

                        // The error check runs first, so an error reply is logged even when it
                        // also lacks a member.
                        if (AdelyaError(subResult) || subResult.Customer == null)
                        {
                            return null;
                        }

                        AdelyaCustomerData customer = subResult.Customer;

                        // Same mapping as GetCustomer plus Birthday. Active is copied but not
                        // tested, so an inactive new member is still returned.
                        var customerTemp = new Customer
                        {
                            Id = Convert.ToInt32(customer.Id),
                            ExternalId = customer.Id,
                            Active = customer.Actif,
                            State = (int)Convert.ToDecimal(customer.Criteria?.cn1),
                            Civility = customer.Gender,
                            Email = customer.Email,
                            Firstname = customer.FirstName,
                            Reference = customer.CardNumber,
                            Birthday = customer.Birthday,
                            Phone = customer.Telephone,
                            Lastname = customer.Name,
                            Mobile = customer.Mobile,
                            AddressList = new List<Address>
                        {
                            new Address
                            {
                                Country = customer.Address?.Country,
                                City = customer.Address?.Town,
                                Line3 = customer.Address?.Line1,
                                Zipcode = customer.Address?.Zip
                            }
                        },
                            Fidelity = new Fidelity
                            {
                                Amount = (decimal)customer.NumberCredit,
                                Balance = customer.NumberPoint,
                            }
                        };

                        return customerTemp;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// GetShop is part of ILoyalty but not offered by this implementation, and any call throws
        /// NotSupportedException.
        /// </summary>
        public ObservableCollection<Shop> GetShop(string clientId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reports a cart and returns the member's Fidelity re-read after the change, or null when
        /// nothing was sent or a step failed. Card payments, where PaymentType is "cc", record a
        /// sale with addCA, followed by an addCredit linked to that sale when credit was spent.
        /// Other payment types send only an addCredit, and only when credit was spent or a voucher
        /// is selected. The loyalty argument is not read.
        /// </summary>
        public Fidelity SendTicket(Cart cart, decimal? loyalty = null)
        {
            // Runs before the line amounts are read below, passing DiscountAmountDistribution the
            // spent credit and the total before credit. For example, with Amount 90 and 10 of
            // credit used, it receives 10 and 100.
            if (cart.LoyaltyUsed > 0)
            {
                cart.DiscountAmountDistribution(cart.LoyaltyUsed, cart.Amount + cart.LoyaltyUsed);
            }

            if (cart.PaymentType == "cc")
            {
                // Builds one CommandCalc entry per product, with the unit price derived as Amount
                // divided by Quantity. A line of 3 units totalling 30 sends PuPrelTTC 10. Line1 is
                // the first category name, or null when there is none.
                List<object> cartLineList = new List<object>();
                foreach (Product item in cart.ProductList)
                {
                    cartLineList.Add(new
                    {
                        CommandCalc = new
                        {
                            Name = item.Name,
                            Line1 = item.CategoryList?.FirstOrDefault()?.Name,
                            Line2 = item.Reference,
                            Qte = item.Quantity,
                            PuPrelTTC = item.Amount / item.Quantity,
                            Montant = item.Amount
                        }
                    });
                }

                // The addCA request carries the member id, the cart reference as the order number,
                // the cart total, the lines and the same fixed Line1 text used by the other
                // requests.
                string param = JsonConvert.SerializeObject(new
                {
                    FidelityTransaction = new
                    {
                        Action = "addCA",
                        Member = new
                        {
                            Id = cart.Customer.Id
                        },
                        N_Cmd = cart.Reference,
                        Montant = cart.Amount,
                        CommandLines = cartLineList,
                        Line1 = "KEZIABORNE"
                    }
                });

                using (var client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", this.Auth);

                    // Here the JSON travels in a form-encoded body under json_data, and
                    // FormUrlEncodedContent takes care of its escaping.
                    var request = new HttpRequestMessage(HttpMethod.Put, _url)
                    {
                        Content = new FormUrlEncodedContent(new[]
                        {
                    new KeyValuePair<string, string>("json_data", param),
                        }),
                    };

                    var response = client.SendAsync(request).Result;

                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        // result is reused below to hold the debit reply, after its ApiReturn id
                        // has been placed in that request.
                        var result = JsonConvert.DeserializeObject<AdelyaData>(response.Content.ReadAsStringAsync().Result);

                        // An error on the sale returns null before any credit is debited.
                        if (AdelyaError(result))
                        {
                            return null;
                        }

                        // The debit is sent only after the sale succeeded and references the
                        // sale's id. Montant is negated, so 10 of credit used is sent as -10.
                        if (cart.LoyaltyUsed > 0)
                        {
                            param = JsonConvert.SerializeObject(new
                            {
                                FidelityTransaction = new
                                {
                                    Action = "addCredit",
                                    Montant = -cart.LoyaltyUsed,
                                    Member = new
                                    {
                                        Id = cart.Customer.Id
                                    },
                                    Transaction = new
                                    {
                                        Id = result.Response.Id
                                    },
                                    Line1 = "KEZIABORNE"
                                }
                            });

                            client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", this.Auth);

                            request = new HttpRequestMessage(HttpMethod.Put, _url)
                            {
                                Content = new FormUrlEncodedContent(new[]
                                {
                            new KeyValuePair<string, string>("json_data", param),
                        }),
                            };

                            response = client.SendAsync(request).Result;

                            if (response.StatusCode == HttpStatusCode.OK)
                            {
                                // Overwrites result with the debit reply. The sale id it held was
                                // already copied into the request.
                                result = JsonConvert.DeserializeObject<AdelyaData>(response.Content.ReadAsStringAsync().Result);

                                if (!AdelyaError(result))
                                {
                                    // Blocks the calling thread for five seconds before reading
                                    // the balance back.
                                    Thread.Sleep(5000);

                                    // GetCustomer returns null for an inactive member, an unknown
                                    // card or a failed call, and null is returned here in those
                                    // cases.
                                    return GetCustomer(cart.Customer.Reference)?.Fidelity;
                                }

                                // A failed debit returns null even though the sale was already
                                // recorded.
                                return null;
                            }

                            return null;
                        }

                        // With no credit used, the balance is read back at once, without the
                        // five-second wait.
                        return GetCustomer(cart.Customer.Reference)?.Fidelity;
                    }
                    return null;
                }
            }
            else if (cart.LoyaltyUsed != 0 || (cart.Customer.Fidelity.VoucherList != null && cart.Customer.Fidelity.VoucherList.Count() > 0 && cart.Customer.Fidelity.VoucherList.Where(v => v.IsSelected == true).Count() > 0))
            {
                // Reached for non-card payments when LoyaltyUsed is nonzero or at least one
                // voucher has IsSelected true; a null VoucherList counts as having none. This
                // addCredit has no Transaction link, and its amount is -LoyaltyUsed, which is 0
                // when only a voucher is selected.
                string param = JsonConvert.SerializeObject(new
                {
                    FidelityTransaction = new
                    {
                        Action = "addCredit",
                        Montant = -cart.LoyaltyUsed,
                        Member = new
                        {
                            Id = cart.Customer.Id
                        },
                        Line1 = "KEZIABORNE"
                    }
                });

                using (var client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", this.Auth);

                    var request = new HttpRequestMessage(HttpMethod.Put, _url)
                    {
                        Content = new FormUrlEncodedContent(new[]
                        {
                    new KeyValuePair<string, string>("json_data", param),
                }),
                    };

                    var response = client.SendAsync(request).Result;
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        AdelyaData result = JsonConvert.DeserializeObject<AdelyaData>(response.Content.ReadAsStringAsync().Result);

                        if (!AdelyaError(result))
                        {
                            // Same five-second wait and read-back as the card path, and it yields
                            // null if GetCustomer does.
                            Thread.Sleep(5000);
                            return GetCustomer(cart.Customer.Reference)?.Fidelity;
                        }
                        return null;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            // A non-card payment with no credit used and no selected voucher sends nothing.
            return null;
        }

        /// <summary>
        /// Treats a reply as failed only when ApiReturn is present and its Code is exactly "ERROR",
        /// writing the error message, error code and message text to ServiceLog. A reply without
        /// ApiReturn counts as success. result itself must not be null.
        /// </summary>
        private bool AdelyaError(AdelyaData result)
        {
            if (result.Response != null && result.Response.Code == "ERROR")
            {
                ServiceLog.Write<string>($"ADELYA ERROR : {result.Response.ErrorMessage}, Code : {result.Response.ErrorCode}, Message : {result.Response.Message}", false);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Reply envelope the three calls deserialize into. FidelityMember holds a member when one is
    /// returned, ApiReturn holds the status and ids, and AdEvent is mapped but not read in this
    /// file. Parts absent from the JSON stay null.
    /// </summary>
    public class AdelyaData
    {
        [JsonProperty("FidelityMember")]
        public AdelyaCustomerData Customer { get; set; }
        [JsonProperty("ApiReturn")]
        public AdelyaResponse Response { get; set; }
        [JsonProperty("AdEvent")]
        public AdelyaAdEventData AdEvent { get; set; }
    }
    /// <summary>
    /// Member record as sent by the service, of which only a subset reaches Customer. Criteria is
    /// dynamic, so numbered keys such as cn1 are read without a fixed class. Non-nullable DateTime,
    /// int, bool and double members keep their defaults when the JSON omits them, but an explicit
    /// JSON null for one of them makes Newtonsoft throw.
    /// </summary>
    public class AdelyaCustomerData
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("idExternal")]
        public string IdExternal { get; set; }
        [JsonProperty("uniqueId")]
        public string UniqueId { get; set; }
        [JsonProperty("actif")]
        public int Actif { get; set; }
        [JsonProperty("type")]
        public string Type { get; set; }
        [JsonProperty("src")]
        public string Source { get; set; }
        [JsonProperty("dateCreate")]
        public DateTime DateCreate { get; set; }
        [JsonProperty("dateUpdate")]
        public DateTime DateUpdate { get; set; }
        [JsonProperty("gender")]
        public string Gender { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("secondName")]
        public string SecondName { get; set; }
        [JsonProperty("firstname")]
        public string FirstName { get; set; }
        [JsonProperty("maritalState")]
        public string MaritalState { get; set; }
        [JsonProperty("image")]
        public string Image { get; set; }
        [JsonProperty("uid")]
        public string Uid { get; set; }
        [JsonProperty("cardnumber")]
        public string CardNumber { get; set; }
        [JsonProperty("previousCardNumber")]
        public string PreviousCardNumber { get; set; }
        [JsonProperty("fidProgramCode")]
        public string FidProgramCode { get; set; }
        [JsonProperty("dateRenew")]
        public DateTime DateRenew { get; set; }
        [JsonProperty("login")]
        public string Login { get; set; }
        [JsonProperty("password")]
        public string Password { get; set; }
        [JsonProperty("email")]
        public string Email { get; set; }
        [JsonProperty("tel")]
        public string Telephone { get; set; }
        [JsonProperty("tel2")]
        public string Telephone2 { get; set; }
        [JsonProperty("mobile")]
        public string Mobile { get; set; }
        [JsonProperty("website")]
        public string Website { get; set; }
        [JsonProperty("address")]
        public AdelyaAddressData Address { get; set; }
        [JsonProperty("emailOptinStatus")]
        public int EmailOptinStatus { get; set; }
        [JsonProperty("smsOptinStatus")]
        public int SmsOptinStatus { get; set; }
        [JsonProperty("mailOptinStatus")]
        public int MailOptinStatus { get; set; }
        [JsonProperty("telOptinStatus")]
        public int TelOptinStatus { get; set; }
        [JsonProperty("partnerOptinStatus")]
        public int PartnerOptinStatus { get; set; }
        [JsonProperty("defaultLanguage")]
        public string DefaultLanguage { get; set; }
        [JsonProperty("birthday")]
        public DateTime Birthday { get; set; }
        [JsonProperty("job")]
        public string Job { get; set; }
        [JsonProperty("group")]
        public AdelyaGroupData Group { get; set; }
        [JsonProperty("company")]
        public string Company { get; set; }
        [JsonProperty("sponsor")]
        public string Sponsor { get; set; }
        [JsonProperty("sponsored")]
        public bool Sponsored { get; set; }
        [JsonProperty("nbPoint")]
        public int NumberPoint { get; set; }
        [JsonProperty("cumulPoint")]
        public int CumulPoint { get; set; }
        [JsonProperty("nbCredit")]
        public double NumberCredit { get; set; }
        [JsonProperty("cumulCredit")]
        public double CumulCredit { get; set; }
        [JsonProperty("montantCA")]
        public double MontantCA { get; set; }
        [JsonProperty("cumulCA")]
        public double CumulCA { get; set; }
        [JsonProperty("dateBill")]
        public DateTime DateBill { get; set; }
        [JsonProperty("dateLastPositiveEvent")]
        public DateTime DateLastPositiveEvent { get; set; }
        [JsonProperty("criteria")]
        public dynamic Criteria { get; set; }
    }
    /// <summary>
    /// Postal address of a member. The mapping code reads only Line1, Zip, Town and Country, and a
    /// null Address leaves those Customer fields null.
    /// </summary>
    public class AdelyaAddressData
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("addrType")]
        public string AddressType { get; set; }
        [JsonProperty("streetNumber")]
        public string StreetNumber { get; set; }
        [JsonProperty("streetType")]
        public string StreetType { get; set; }
        [JsonProperty("region")]
        public string Region { get; set; }
        [JsonProperty("fax")]
        public string Fax { get; set; }
        [JsonProperty("rnvpStatus")]
        public int RnvpStatus { get; set; }
        [JsonProperty("qualityStatus")]
        public int QualityStatus { get; set; }
        [JsonProperty("npai")]
        public bool Npai { get; set; }
        [JsonProperty("line1")]
        public string Line1 { get; set; }
        [JsonProperty("line2")]
        public string Line2 { get; set; }
        [JsonProperty("zip")]
        public string Zip { get; set; }
        [JsonProperty("town")]
        public string Town { get; set; }
        [JsonProperty("state")]
        public string State { get; set; }
        [JsonProperty("country")]
        public string Country { get; set; }
        [JsonProperty("clat")]
        public double CLat { get; set; }
        [JsonProperty("clong")]
        public double CLong { get; set; }
    }
}
