/*
 * Sends a card payment to a payment terminal over its local HTTP API and reports the result
 * through the ITerminal properties. SendAmount sets the status to in progress and clears the
 * previous ticket. It then posts the cart amount and options and blocks until the terminal
 * answers. From the JSON reply it copies the ticket, transaction id and card token. The status
 * becomes Completed only for HTTP 200 with status "ok"; any other reply sets Aborted. Stop only
 * changes the local status and sends nothing to the terminal.
 */
using Newtonsoft.Json;
using ElneTro.Common;
using ElneTro.UI.ViewModel;
using System;
using System.Net;
using System.Net.Http;

namespace ElneTro.UI.Component.Terminal.Yavin
{
    /// <summary>
    /// Provides methods to send a payment to a POS Terminal through its local API
    /// </summary>
    public class YavinLocal : ITerminal
    {
        public YavinLocal()
        {

        }

        public CommunicationStatus CommunicationStatus { get; set; }
        public TransactionStatus TransactionStatus { get; set; }
        public string TransactionId { get; set; }
        public string TransactionTicket { get; set; }
        public string CardNumber { get; set; }

        public void Init()
        {
        }

        public void SendAmount(Cart cart)
        {
            TransactionStatus = TransactionStatus.InProgress;
            TransactionTicket = null;
            string port = Param.Instance.TER_PORT;

            using (HttpClient httpClient = new HttpClient())
            {
                // The amount is sent in cents as a whole number, both in the query string and in
                // the form; for example 12.50 becomes 1250.
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, string.Format("http://{0}/localapi/v1/payment/?amount={1}&currency={2}", port, (int)(cart.Amount*100), "EUR"));
                MultipartFormDataContent form = new MultipartFormDataContent
                {
                    { new StringContent(((int)(cart.Amount * 100)).ToString()), "amount" },
                    { new StringContent("EUR"), "currency" },
                    { new StringContent("CB"), "medium" },
                    { new StringContent("Debit"), "transactionType" },
                    { new StringContent("false"), "showPrepay" },
                    { new StringContent("false"), "showPostpay" },
                    { new StringContent("false"), "showOnlyLastPostpay" },
                    { new StringContent(cart.Id.ToString()), "cartId" }
                };
                if(cart.Reference != null)
                {
                    form.Add(new StringContent(cart.Reference), "reference");
                }
                request.Content = form;
                try
                {
                    // Result blocks the calling thread until the terminal replies, which lasts for
                    // the whole card interaction.
                    HttpResponseMessage response = httpClient.SendAsync(request).Result;
                    if (response.StatusCode == HttpStatusCode.OK) {
                        // Fields missing from the reply leave the matching properties null.
                        dynamic status = JsonConvert.DeserializeObject<object>(response.Content.ReadAsStringAsync().Result);
                        TransactionTicket = status.clientTicket;
                        TransactionId = status.transactionId;
                        CardNumber = status.cardToken;
                        if (status.status == "ok")
                        {
                            TransactionStatus = TransactionStatus.Completed;
                        }
                        else
                        {
                            TransactionStatus = TransactionStatus.Aborted;
                        }

                    }
                    else
                    {
                        TransactionStatus = TransactionStatus.Aborted;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
        }

        /// <summary>
        /// Stop the process (no way to just stop the waiting transaction).
        /// </summary>
        public void Stop()
        {
            // A SendAmount still waiting for its reply can overwrite this status once the terminal
            // answers.
            TransactionStatus = TransactionStatus.Aborted;
            
        }

    }
}
