/*
 * Talks to the loyalty service over HTTP for the kiosk. The constructor signs in once with the
 * configured login and password and keeps the bearer token. Every later call sends that token plus
 * fixed version and source headers. GetCustomer turns the user found by QR code into a local
 * Customer and links each reward voucher to repository products. SendTicket posts a check-in built
 * from the cart's selected vouchers, GetShop flattens shops and devices into a pick list, and
 * AddCustomer creates a user and then reads back its card code. All calls block on their results,
 * and any exception is logged and rethrown.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ElneTro.Common;
using ElneTro.UI.Service;
using ElneTro.UI.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace ElneTro.UI.Component.Loyalty
{
	public class Qoodos : ILoyalty
	{
		/// <summary>
		/// The service's address; config.ini [loyalty] url may point it elsewhere.
		/// </summary>
		private readonly string _url = LocalConfig.Instance.Data["loyalty"]?["url"] ?? "https://api2.qoodos.fr/";

		private readonly Param _param;

		/// <summary>
		/// Holds the bearer token from GetToken, or null when sign-in returned a non-OK status.
		/// Only GetShop signs in again when it is null; the other calls send whatever value it
		/// holds.
		/// </summary>
		private string Token { get; set; }

		private readonly string clientId;

		private readonly string clientSecret;

		private const string version = "2.3.0";

		private const string source = "velmetia_terminal";

		public Qoodos()
		{
			_param = Param.Instance;
			clientId = _param.LOYALTY_CLIENT;
			clientSecret = _param.LOYALTY_SECRET;
			// Because GetToken rethrows, a network failure during sign-in escapes the constructor.
			Token = GetToken();
		}

		private string GetToken()
		{
			try
			{
				using HttpClient httpClient = new HttpClient();
				HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, $"{_url}oauth/access_token");
				// This is an OAuth password grant with franchise scope, using the class's client
				// credentials and the kiosk login and password from Param.
				JObject tokenRequest = (JObject)JToken.FromObject(new
				{
					client_id = clientId,
					client_secret = clientSecret,
					grant_type = "password",
					scope = "franchise",
					username = _param.LOYALTY_LOGIN,
					password = _param.LOYALTY_PASSWORD
				});
				httpRequestMessage.Content = new StringContent(tokenRequest.ToString(), Encoding.UTF8, "application/json");
				HttpResponseMessage result = httpClient.SendAsync(httpRequestMessage).Result;
				// Only status 200 counts as success; any other status is logged and gives null
				// instead of an exception.
				if (result.StatusCode == System.Net.HttpStatusCode.OK)
				{
					JObject tokenResponse = JObject.Parse(result.Content.ReadAsStringAsync().Result);
					return tokenResponse.Value<string>("access_token");
				}
				ServiceLog.Write($"qoodos error - get token {result.StatusCode}");
				return null;
			}
			catch (Exception ex)
			{
				ServiceLog.Write(ex.Message);
				throw;
			}
		}

		public Customer GetCustomer(string qrcode)
		{
			try
			{
				using HttpClient httpClient = new();
				HttpRequestMessage httpRequestMessage = new(HttpMethod.Get, $"{_url}/users?qrcode={qrcode}&include=available_rewards,balance,can_start_checkin,cash_back,discounts");
				httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Token);
				httpClient.DefaultRequestHeaders.Add("version", version);
				httpClient.DefaultRequestHeaders.Add("source", source);
				HttpResponseMessage result = httpClient.SendAsync(httpRequestMessage).Result;
				if (result.StatusCode == System.Net.HttpStatusCode.OK)
				{
					QoodosResponse qoodosResponse = JsonConvert.DeserializeObject<QoodosResponse>(result.Content.ReadAsStringAsync().Result);
					// Exactly one matching user is required. No match, or several, gives null, so
					// an ambiguous QR code never selects a customer.
					if (qoodosResponse.DataList == null || !qoodosResponse.DataList.Any() || qoodosResponse.DataList.Count > 1)
						return null;

					QoodosResponseData qoodosResponseData = qoodosResponse.DataList.First();
					Customer customer = new()
					{
						ExternalId = qoodosResponseData.Id,
						State = 1,
						Birthday = qoodosResponseData.Birthday,
						Civility = qoodosResponseData.Gender,
						Email = qoodosResponseData.Email,
						Firstname = qoodosResponseData.Firstname,
						Reference = qoodosResponseData.CardList.FirstOrDefault()?.Qrcode,
						Phone = qoodosResponseData.Phone,
						Lastname = qoodosResponseData.Lastname,
						Mobile = qoodosResponseData.Phone,
						AddressList = new List<Address>
						{
							new()
							{
								// The service supplies a single address string, which is stored in
								// Line3; country, city and postcode map one to one.
								Country = qoodosResponseData.Country,
								City = qoodosResponseData.City,
								Line3 = qoodosResponseData.Address,
								Zipcode = qoodosResponseData.Postcode
							}
						},
						Fidelity = new()
						{
							Amount = qoodosResponseData.Euros,
							Balance = qoodosResponseData.Balance,
							Message = qoodosResponseData.CallToAction,
							VoucherList = new ObservableCollection<Voucher>((qoodosResponseData.RewardList is not null) ?
								(from v in qoodosResponseData.RewardList
								 select new Voucher
								 {
									 // For an offer, Discount is the reward's discount or 0; for
									 // other types it is the reward's raw value. State is 1 unless
									 // Available is explicitly false, and the list is sorted so
									 // State 1 vouchers come first. The product checks below can
									 // still set State to 0 after this sort.
									 Id = v.Id,
									 Available = v.Available,
									 Discount = (v.Type == "offer") ? (v.Discount ?? 0) : v.Value,
									 ExternalIdentifier = v.ExternalIdentifier,
									 Name = v.Title,
									 PointValue = v.Points,
									 Type = v.Type,
									 Value = v.Value ?? 0,
									 State = v.Available != false ? 1 : 0,
									 IsSelected = false,
									 ValueType = ((v.DiscountType == "percentage") ? "percentage" : "money"),
								 }).OrderByDescending((Voucher v) => v.State).ToList() : new List<Voucher>())
						},
					};
					// Only the discount with the highest rate is kept, always as a money discount;
					// with no discount list, Discount stays null. For example, rates 5 and 10 keep
					// the one at 10.
					customer.Fidelity.Discount = qoodosResponseData.DiscountList?
						.Select((QoodosResponseDiscount d) => new Discount
						{
							Name = d.Name,
							Type = DiscountType.Money,
							Value = d.Rate
						})
						.OrderByDescending((Discount d) => d.Value)
						.FirstOrDefault();

					// ExternalIdentifier holds one local product id, or several separated by
					// commas. A voucher whose products can't be resolved is disabled with State 0
					// but stays in the list.
					Repository repository = Repository.Instance;
					foreach (Voucher voucher in customer.Fidelity.VoucherList)
					{
						if (string.IsNullOrEmpty(voucher.ExternalIdentifier))
						{
							// A voucher with no identifier is tied to no product, and its State is
							// left unchanged.
							voucher.ProductList = null;
						}
						else if (voucher.ExternalIdentifier.Contains(','))
						{
							// For example, "A12, B7" splits and trims to A12 and B7, and both are
							// looked up in one repository call.
							voucher.ProductList = repository.GetProduct((from x in voucher.ExternalIdentifier.Split(',')
																		 select x.Trim()).ToArray());
							// The voucher stays enabled only if every listed id resolved; an empty
							// result or any null entry disables it.
							if (voucher.ProductList.Count == 0 || voucher.ProductList.Where((Product p) => p == null).ToList().Count > 0)
							{
								voucher.State = 0;
							}

							voucher.ProductList.ForEach(delegate (Product p)
							{
								// Each product gets a back-link to its voucher, but only on the
								// multi-product path.
								if (p != null)
									p.LinkedVoucher = voucher;
							});
						}
						else
						{
							string externalId = voucher.ExternalIdentifier.Trim();
							Product product2 = repository.GetProduct(externalId);
							// A single product must exist and have Data.State 1; otherwise the
							// voucher is disabled.
							if (product2 == null || product2.Data.State != ProductState.Valid)
							{
								voucher.State = 0;
							}
							else
							{
								voucher.ProductList = new List<Product> { product2 };
							}
						}
					}

					return customer;
				}

				return null;
			}
			catch (Exception ex)
			{
				ServiceLog.Write(ex.Message);
				throw;
			}
		}

		public Fidelity SendTicket(Cart cart, decimal? loyalty = null)
		{
			try
			{
				// The rewards to redeem are the ids of the vouchers the customer selected on the
				// cart.
				List<string> reward_ids = cart.Customer.Fidelity.VoucherList.Where((Voucher v) => v.IsSelected).Select((Voucher v) => v.Id).ToList();
				dynamic checkin = new ExpandoObject();
				checkin.user_id = cart.Customer.ExternalId;
				checkin.device_id = _param.LOYALTY_ENTITY;
				// When no loyalty value is passed, 0 points are sent.
				checkin.points = loyalty ?? 0;
				// A "cc" payment sends the cart amount plus any selected rewards. Any other
				// payment is sent only as a pure reward redemption with amount 0. With no reward
				// selected, null is returned and the service is not called.
				if (cart.PaymentType == "cc")
				{
					checkin.amount = cart.Amount;
					if (reward_ids.Count > 0)
					{
						checkin.reward_ids = reward_ids;
					}
				}
				else if (reward_ids != null && reward_ids.Count > 0)
				{
					checkin.type = "reward";
					checkin.amount = 0;
					checkin.reward_ids = reward_ids;
				}
				else
				{
					return null;
				}

				using HttpClient httpClient = new HttpClient();
				httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Token);
				httpClient.DefaultRequestHeaders.Add("version", version);
				httpClient.DefaultRequestHeaders.Add("source", source);
				HttpRequestMessage checkinRequest = new HttpRequestMessage(HttpMethod.Post, $"{_url}checkins");
				// The ExpandoObject becomes a JSON object holding only the members set above, so
				// type and reward_ids are absent when they were not assigned.
				JObject checkinJson = (JObject)JToken.FromObject(checkin);
				checkinRequest.Content = new StringContent(checkinJson.ToString(), Encoding.UTF8, "application/json");
				LocalConfig instance = LocalConfig.Instance;
				// The request body is logged only when the local config's general section has
				// debug set to "1".
				if (instance.Data["general"] != null && !string.IsNullOrEmpty(instance.Data["general"]["debug"]) && instance.Data["general"]["debug"] == "1")
				{
					ServiceLog.Write($"qoodos json send {checkinJson.ToString()}");
				}

				HttpResponseMessage result = httpClient.SendAsync(checkinRequest).Result;
				if (result.StatusCode == System.Net.HttpStatusCode.OK)
				{
					QoodosResponseTicketAdd qoodosResponseTicketAdd = JsonConvert.DeserializeObject<QoodosResponseTicketAdd>(result.Content.ReadAsStringAsync().Result);
					// Money becomes Amount, Total becomes Balance, and the check-in id is carried
					// in Message.
					return new Fidelity
					{
						Amount = qoodosResponseTicketAdd.Money,
						Balance = qoodosResponseTicketAdd.Total,
						Message = qoodosResponseTicketAdd.Id
					};
				}
				// On failure the response body is read only for the debug log; the method still
				// returns null.
				string arg = result.Content.ReadAsStringAsync().Result;
				if (instance.Data["general"] != null && !string.IsNullOrEmpty(instance.Data["general"]["debug"]) && instance.Data["general"]["debug"] == "1")
				{
					ServiceLog.Write($"qoodos json send {result.StatusCode} {arg}");
				}

				return null;
			}
			catch (Exception ex)
			{
				ServiceLog.Write(ex.Message);
				throw;
			}
		}

		/// <summary>
		/// The clientId parameter hides the field of the same name and is used as the manager
		/// filter.
		/// </summary>
		public ObservableCollection<Shop> GetShop(string clientId)
		{
			try
			{
				// This is the only call that signs in again when the stored token is missing.
				if (Token == null)
				{
					Token = GetToken();
				}

				using HttpClient httpClient = new HttpClient();
				HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, $"{_url}/franchises?manager={clientId}&include=devices");
				httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Token);
				httpClient.DefaultRequestHeaders.Add("version", version);
				httpClient.DefaultRequestHeaders.Add("source", source);
				HttpResponseMessage result = httpClient.SendAsync(httpRequestMessage).Result;
				if (result.StatusCode == System.Net.HttpStatusCode.OK)
				{
					QoodosResponseFranchiseList qoodosResponseFranchiseList = JsonConvert.DeserializeObject<QoodosResponseFranchiseList>(result.Content.ReadAsStringAsync().Result);
					if (qoodosResponseFranchiseList == null || qoodosResponseFranchiseList.DataList.Count == 0)
						return null;

					// Only the first franchise returned is used.
					QoodosResponseFranchise qoodosResponseFranchise = qoodosResponseFranchiseList.DataList.FirstOrDefault();
					ObservableCollection<Shop> observableCollection = new ObservableCollection<Shop>();
					foreach (QoodosResponseShop shop in qoodosResponseFranchise.ShopList)
					{
						foreach (QoodosResponseDevice device in shop.DeviceList)
						{
							// One entry is made per device, using the device id. For example, shop
							// "Centre" with devices "K1" and "K2" gives "Centre / K1" and "Centre
							// / K2".
							observableCollection.Add(new Shop
							{
								Id = device.Id,
								Name = shop.Name + " / " + device.Name
							});
						}
					}

					return observableCollection;
				}

				return null;
			}
			catch (Exception ex)
			{
				ServiceLog.Write(ex.Message);
				throw;
			}
		}

		public Customer AddCustomer(Customer model)
		{
			try
			{
				using HttpClient httpClient = new HttpClient();
				httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Token);
				httpClient.DefaultRequestHeaders.Add("version", version);
				httpClient.DefaultRequestHeaders.Add("source", source);
				HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, $"{_url}/users");
				// The email is sent in lower case; the address, birthday and other Customer fields
				// are not sent.
				JObject userRequest = (JObject)JToken.FromObject(new
				{
					email = model.Email?.ToLower(),
					firstname = model.Firstname,
					lastname = model.Lastname,
					phone = model.Phone,
					optin_mobile = model.OptinMobile,
					optin_email = model.OptinEmail
				});
				httpRequestMessage.Content = new StringContent(userRequest.ToString(), Encoding.UTF8, "application/json");
				HttpResponseMessage result = httpClient.SendAsync(httpRequestMessage).Result;
				if (result.StatusCode == System.Net.HttpStatusCode.OK)
				{
					QoodosResponseData qoodosResponseData = JsonConvert.DeserializeObject<QoodosResponseData>(result.Content.ReadAsStringAsync().Result);
					// A second request, reusing the same client and headers, reads the new user
					// back because its card is needed.
					httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, $"{_url}/users/" + qoodosResponseData.Id);
					result = httpClient.SendAsync(httpRequestMessage).Result;
					if (result.StatusCode == System.Net.HttpStatusCode.OK)
					{
						QoodosResponseSingle qoodosResponseSingle = JsonConvert.DeserializeObject<QoodosResponseSingle>(result.Content.ReadAsStringAsync().Result);
						// The returned Customer carries only Reference, the QR code of the first
						// card; null is returned when the user has no card.
						if (qoodosResponseSingle.Data != null && qoodosResponseSingle.Data.CardList != null && qoodosResponseSingle.Data.CardList.Count > 0)
							return new Customer
							{
								Reference = qoodosResponseSingle.Data.CardList[0].Qrcode
							};

						return null;
					}

					return null;
				}

				return null;
			}
			catch (Exception ex)
			{
				ServiceLog.Write(ex.Message);
				throw;
			}
		}
	}
}
