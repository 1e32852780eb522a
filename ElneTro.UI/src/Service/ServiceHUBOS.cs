/*
 * Wraps calls to a remote HTTP service, using a base address, credentials and license, shop and
 * terminal references copied from the Param singleton when the object is built. GetToken posts the
 * credentials to /api/token and keeps the returned token in Token. SendTicket, SerialNumberExist
 * and GetLicense send that token as a Bearer header, but only SendTicket refreshes it first, so
 * the other two depend on an earlier GetToken on the same instance. Every method creates its own
 * HttpClient and blocks on .Result, so each call is synchronous. Failures are either written to
 * ServiceLog or thrown as exceptions whose message is a code, a "|" and a detail.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ElneTro.Common;
using ElneTro.UI.Component.Hubos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace ElneTro.UI.Service
{
    public class ServiceHUBOS
    {
        #region Properties

        private readonly Param _param;

        /// <summary>
        /// Each request path is appended to this value starting with "/", so a trailing slash here
        /// gives a double slash in every URL.
        /// </summary>
        public string URL { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public string Terminal { get; set; }
        public string License { get; set; }
        public string Shop { get; set; }
        /// <summary>
        /// Written only by GetToken on a 200 reply, so a failed refresh leaves the previous value
        /// in place.
        /// </summary>
        public string Token { get; set; }

        #endregion


        public ServiceHUBOS()
        {
            // Values are copied once, so an existing instance keeps its settings even if the
            // parameters change later.
            this._param = Param.Instance;

            this.URL = this._param.HUBOS_URL;
            this.Login = this._param.HUBOS_LOGIN;
            this.Password = this._param.HUBOS_PASSWORD;
            this.License = this._param.HUBOS_LICENSE;
            this.Shop = this._param.HUBOS_SHOP;
            this.Terminal = this._param.HUBOS_TERMINAL;
        }
        public string GetToken()
        {
            using (var httpClient = new HttpClient())
            {
                // The credentials go as a form-encoded body with the fields username, password and
                // terminal.
                var request = new HttpRequestMessage(HttpMethod.Post, URL + "/api/token")
                {
                    Content = new FormUrlEncodedContent(new Dictionary<string, string>
                        {
                            { "username", Login },
                            { "password", Password },
                            { "terminal", Terminal }
                        })
                };

                var response = httpClient.SendAsync(request).Result;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // The token is read from the "token" field of the JSON reply.
                    var jsonObject = JObject.Parse(response.Content.ReadAsStringAsync().Result);
                    Token = jsonObject.Value<string>("token");
                }
                else
                {
                    // Token is not cleared on failure, so the method then returns whatever token
                    // was held before, which may be null.
                    ServiceLog.Write($"hubos error - get token {response.StatusCode.ToString()}");
                }
                return this.Token;
            }
        }

        public void SendTicket(Ticket ticket)
        {
            // A fresh token is requested before every ticket, so each ticket costs two round
            // trips.
            this.GetToken();

            // Without a token the ticket is dropped, and only GetToken's log line records it.
            if (!string.IsNullOrEmpty(this.Token))
            {
                using (var httpClient = new HttpClient())
                {
                    var request = new HttpRequestMessage(HttpMethod.Post, URL + "/api/v1/licenses/" + License + "/shops/" + Shop + "/tickets");

                    // The JSON property names follow Ticket's default Json.NET serialization.
                    var jsonObject = (JObject)JToken.FromObject(ticket);

                    request.Content = new StringContent(jsonObject.ToString(), Encoding.UTF8, "application/json");
                    httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Token);

                    var response = httpClient.SendAsync(request).Result;
                    string responseContent = response.Content.ReadAsStringAsync().Result;

                    // Success is 202 Accepted, not 200, and only the ticket amount is logged.
                    if (response.StatusCode == HttpStatusCode.Accepted)
                    {
                        ServiceLog.Write($"hubos - ticket send {ticket.Amount.ToString()}");
                    }
                    else if (response.StatusCode == HttpStatusCode.Unauthorized && response.Headers.WwwAuthenticate.Count > 0)
                    {
                        // For a 401 that carries a WWW-Authenticate header, only the status is
                        // logged and the body is not parsed.
                        ServiceLog.Write($"hubos error - ticket send {response.StatusCode}");
                    }
                    else
                    {
                        // Every other status is read as a HubosError. An empty body deserializes
                        // to null and gives the "?" placeholders, while a body that is not JSON
                        // makes Json.NET throw out of this method.
                        var error = JsonConvert.DeserializeObject<HubosError>(responseContent);

                        if (error == null)
                            ServiceLog.Write($"hubos error - ticket send {response.StatusCode}, {"?"}, {"?"}");
                        else
                            ServiceLog.Write($"hubos error - ticket send {response.StatusCode}, {error.Message}, {error.Description}");
                    }
                }
            }
        }

        public bool SerialNumberExist(string serialNumber)
        {
            using (var httpClient = new HttpClient())
            {
                // The serial number is inserted as a path segment without escaping.
                var request = new HttpRequestMessage(HttpMethod.Get, $"{this.URL}/api/v1/licenses/{this.License}/terminals/by/serialnumber/{serialNumber}/exist");
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Token);

                var response = httpClient.SendAsync(request).Result;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // The body must be text that Convert.ToBoolean accepts, such as "true" or
                    // "False". Any other text throws FormatException.
                    return Convert.ToBoolean(response.Content.ReadAsStringAsync().Result);
                }
                else
                {
                    // Any status other than 200 becomes an exception such as
                    // "HUBOS_SERIAL_NUMBER_ERROR|NotFound".
                    throw new Exception($"HUBOS_SERIAL_NUMBER_ERROR|{response.StatusCode.ToString()}");
                }
            }
        }
        /// <summary>
        /// Reports this terminal's hardware address, version and application name. No Bearer header
        /// is sent, and failures never reach the caller except AccessViolationException.
        /// </summary>
        public void UpdateLicenseTerminal(string applicationName, string currentVersion)
        {
            try
            {
                ServiceLicense licenseService = new ServiceLicense();
                using (var httpClient = new HttpClient())
                {
                    // The serial number is the first active network interface's address from
                    // ServiceLicense.MacAddress. The query values are not escaped.
                    var request = new HttpRequestMessage(HttpMethod.Put, $"{this.URL}/api/v1/terminal/{this.Terminal}?terminalSerialNumber={ServiceLicense.MacAddress()}&terminalCurrentVersion={currentVersion}&terminalApplicationName={applicationName}");

                    var response = httpClient.SendAsync(request).Result;
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        ServiceLog.Write($"hubos - update complete");
                    }
                    else
                    {
                        ServiceLog.Write($"hubos - update terminal error");
                    }
                }
            }
            catch (AccessViolationException)
            {
                // A new AccessViolationException is thrown in place of the caught one, so the
                // original stack trace is not carried along.
                throw new AccessViolationException();
            }
            catch (Exception ex)
            {
                // Every other exception, including network errors raised through .Result, is
                // logged and swallowed.
                ServiceLog.Write($"hubos - update terminal error : {ex.Message}");
            }
        }

        public License GetLicense()
        {
            using (var httpClient = new HttpClient())
            {
                var request = new HttpRequestMessage(HttpMethod.Get, $"{this.URL}/api/v1/licenses/{this.License}");
                // Token must already be set by GetToken.
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Token);

                var response = httpClient.SendAsync(request).Result;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // A 200 body is deserialized into a License.
                    return JsonConvert.DeserializeObject<License>(response.Content.ReadAsStringAsync().Result);
                }
                else
                {
                    throw new Exception($"HUBOS_LICENSE_GET_ERROR|{response.StatusCode.ToString()}");
                }
            }
        }

        public List<Common.Parameter> GetLicenseInfo(string serialNumber)
        {
            using (var httpClient = new HttpClient())
            {
                // Unlike the other license calls, this request carries no Bearer header, so it can
                // run before any token exists.
                var request = new HttpRequestMessage(HttpMethod.Get, $"{this.URL}/api/v1/terminal/{this.Terminal}?terminalSerialNumber={serialNumber}");

                var response = httpClient.SendAsync(request).Result;
                string responseContent = response.Content.ReadAsStringAsync().Result;

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // The body must be a JSON array of objects with "key" and "value" fields.
                    // Order and duplicate keys are kept, which ServiceLicense.Active relies on
                    // when it picks First or Last matches.
                    return JsonConvert.DeserializeObject<List<dynamic>>(responseContent).Select(i => new Common.Parameter() { Key = (string)i.key, Value = (string)i.value }).ToList<Common.Parameter>();
                }

                else
                {
                    var error = JsonConvert.DeserializeObject<HubosError>(responseContent);

                    // This uses the same "HUBOS_LICENSE_GET_ERROR" prefix as GetLicense, but
                    // carries the server's message instead of the status code.
                    throw new Exception($"HUBOS_LICENSE_GET_ERROR|{error.Message}");
                }
            }
        }
    }
}
