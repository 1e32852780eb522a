using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using ElneTro.Common;
using ElneTro.UI.Component.CashRegister;
using ElneTro.UI.Component.Loyalty;
using ElneTro.UI.Component.Terminal;
using ElneTro.UI.Component.Terminal.Ingenico;
using ElneTro.UI.Component.ThermalPrinter;
using ElneTro.UI.Service;
using ElneTro.UI.ViewModel;
using Hubos = ElneTro.UI.Component.Hubos;

namespace ElneTro.UI.View.Front
{
    /// <summary>
    /// The payment: the order is stored, paid at the card terminal ("cc") or left to be paid at the
    /// counter ("money"), sent to the cash register, the loyalty program and HUBOS, and its ticket
    /// printed, on backgroundWorkerPayment; the modals follow its progress.
    /// </summary>
    public partial class WindowMain : Window
    {
        private void OrderStart(object sender, RoutedEventArgs e)
        {
            OrderStartAction(sender == btnPaymentTerminal ? "cc" : "money");
        }

        /// <summary>
        /// Starts the payment of the cart, "cc" at the card terminal or "money" at the counter.
        /// </summary>
        public void OrderStartAction(string paymentType)
        {
            if (backgroundWorkerPayment.IsBusy)
            {
                return;
            }
            cart.PaymentType = paymentType;
            ModalPayment.Visibility = Visibility.Hidden;
            LoadingMessage.Visibility = Visibility.Visible;
            LoadingMessageError.Visibility = Visibility.Hidden;
            BackToPaymentMessage.Visibility = Visibility.Hidden;
            ModalPaymentPending.Visibility = Visibility.Visible;
            backgroundWorkerPayment.RunWorkerAsync(paymentType);
        }

        /// <summary>
        /// The payment chain that follows the checkout steps: nothing to pay, or a restricted product,
        /// goes to the counter; a disabled mode leaves the other one; else the customer chooses.
        /// </summary>
        private void PaymentChoice()
        {
            if (cart.Amount == 0 || cart.ProductList.Any(p => p.IsRestricted == true || p.IsMenu && p.ProductList.Any(mp => mp.IsRestricted == true)))
            {
                OrderStartAction("money");
            }
            else if (_param.PAYMENT_CASH_DISABLED == "1" || _param.PAYMENT_TPE_DISABLED == "1")
            {
                OrderStartAction(_param.PAYMENT_CASH_DISABLED == "1" ? "cc" : "money");
            }
            else
            {
                ModalPayment.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Closes the payment choice: back to the cart.
        /// </summary>
        private void CloseConfirm(object sender, RoutedEventArgs e)
        {
            FetchLater_Close(sender, e);
        }

        /// <summary>
        /// Runs on the worker thread. Progress 1: the order is placed (success modal); progress 0:
        /// the card payment failed (error shown a moment, then back to the payment choice).
        /// </summary>
        private void Payment_DoWork(object sender, DoWorkEventArgs e)
        {
            var worker = (BackgroundWorker)sender;
            var paymentType = (string)e.Argument;
            var serviceCart = new ServiceCart();

            cart.Reference = null;
            cart.BarCode = null;
            // The booking contact stays; a previous attempt's terminal answer goes.
            foreach (var key in new[] { "TransactionId", "TransactionTicket", "CardNumber" })
            {
                cart.PaymentInfo.Remove(key);
            }
            serviceCart.Add(cart);

            if (paymentType == "cc" && !PayByCard(worker))
            {
                Print(printer => printer.PrintError(cart));
                worker.ReportProgress(0);
                Thread.Sleep(3000);
                e.Result = false;
                return;
            }

            // The register gives the order its number (LEO250 answers it, VelmetiaII sets it); POPINA
            // answers only "ok" or "not ok". Without a number, the stored order's id is it.
            if (!string.IsNullOrEmpty(_param.CS_TYPE))
            {
                try
                {
                    var reference = CashRegisterFactory.Get(_param.CS_TYPE).Send(cart, paymentType == "cc");
                    cart.Reference ??= _param.CS_TYPE == "POPINA" ? null : reference;
                    if (reference == "not ok")
                    {
                        ServiceLog.Write("cash register - send : " + reference);
                    }
                }
                catch (Exception ex)
                {
                    ServiceLog.Write("cash register - send : " + ex.Message);
                }
            }
            cart.Reference ??= cart.Id.ToString();
            serviceCart.Update(cart, 1);
            if (_param.STOCK == "1")
            {
                serviceCart.UpdateStock(cart);
            }

            if (cart.Customer?.Fidelity != null && !string.IsNullOrEmpty(_param.LOYALTY_REF))
            {
                try
                {
                    LoyaltyFactory.Get(_param.LOYALTY_REF).SendTicket(cart, cart.LoyaltyUsed);
                }
                catch (Exception ex)
                {
                    ServiceLog.Write("loyalty - send ticket : " + ex.Message);
                }
            }
            Print(printer => printer.Print(cart));
            if (!string.IsNullOrEmpty(_param.HUBOS_URL))
            {
                try
                {
                    new ServiceHUBOS().SendTicket(HubosTicket());
                }
                catch (Exception ex)
                {
                    ServiceLog.Write("hubos - send ticket : " + ex.Message);
                }
            }
            worker.ReportProgress(1);
            e.Result = true;
        }

        /// <summary>
        /// The terminal of TER_TYPE takes the amount: NEPTING and YAVIN answer before SendAmount
        /// returns; the ICT220 answers on its serial events, followed until its EOT or an abort
        /// (which puts its line back to Init), then its port is freed.
        /// </summary>
        private bool PayByCard(BackgroundWorker worker)
        {
            try
            {
                var terminal = TerminalFactory.Get(_param.TER_TYPE);
                terminal.SendAmount(cart);
                while (terminal is ICT220 && terminal.CommunicationStatus != CommunicationStatus.EotReceived && terminal.CommunicationStatus != CommunicationStatus.Init)
                {
                    if (worker.CancellationPending)
                    {
                        terminal.Stop();
                        return false;
                    }
                    Thread.Sleep(200);
                }

                var paid = terminal.TransactionStatus == TransactionStatus.Completed;
                cart.PaymentInfo["TransactionId"] = terminal.TransactionId;
                cart.PaymentInfo["TransactionTicket"] = terminal.TransactionTicket;
                cart.PaymentInfo["CardNumber"] = terminal.CardNumber;
                if (terminal is ICT220)
                {
                    terminal.Stop();
                }
                return paid;
            }
            catch (Exception ex)
            {
                ServiceLog.Write("terminal - payment : " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// A ticket is printed when a printer is set; a printer fault does not stop the order.
        /// </summary>
        private void Print(Action<IThermalPrinter> print)
        {
            if (string.IsNullOrEmpty(_param.PRINTER_TYPE))
            {
                return;
            }
            try
            {
                print(ThermalPrinterFactory.Get(_param.PRINTER_TYPE));
            }
            catch (Exception ex)
            {
                ServiceLog.Write("printer : " + ex.Message);
            }
        }

        /// <summary>
        /// The order as HUBOS keeps it: amounts, number, date, customer, lines and payment.
        /// </summary>
        private Hubos.Ticket HubosTicket()
        {
            return new Hubos.Ticket
            {
                Amount = cart.Amount,
                Discount = cart.Discount,
                Reference = cart.Reference,
                Date = DateTime.Now,
                CreatedAt = DateTime.Now,
                BookingDate = cart.DeliverySelected == DateTime.MinValue ? null : cart.DeliverySelected,
                State = Convert.ToInt32(_param.HUBOS_ORDER_STATE),
                Info = cart.ConsumptionChoice,
                Customer = cart.Customer,
                ProductList = cart.ProductList.Select(p => new Hubos.Product
                {
                    Id = p.Id,
                    Reference = p.Reference,
                    CategoryReference = p.CategoryReference,
                    Name = p.Name,
                    Custom = p.CustomContent,
                    Quantity = p.Quantity,
                    PriceUnit = p.Quantity == 0 ? p.Price : p.Amount / p.Quantity,
                    Tax = p.TaxValue
                }).ToList(),
                PaymentList = new List<Hubos.Payment>
                {
                    new Hubos.Payment { Name = cart.PaymentType, Amount = cart.Amount, Reference = cart.PaymentInfo.GetValueOrDefault("TransactionId") }
                }
            };
        }

        private void Payment_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 1)
            {
                TicketNumber.Text = cart.Reference;
                ModalPaymentPending.Visibility = Visibility.Hidden;
                ModalPaymentSuccess.Visibility = Visibility.Visible;
            }
            else
            {
                LoadingMessage.Visibility = Visibility.Hidden;
                LoadingMessageError.Visibility = Visibility.Visible;
                BackToPaymentMessage.Visibility = Visibility.Visible;
            }
        }

        private void Payment_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                ServiceLog.Write("payment : " + e.Error.Message);
            }
            if (e.Cancelled || e.Error != null || !(bool)e.Result)
            {
                ModalPaymentPending.Visibility = Visibility.Hidden;
                ModalPayment.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// The customer leaves the success screen: the next order starts from the beginning.
        /// </summary>
        private void OrderSuccessClose(object sender, RoutedEventArgs e)
        {
            ModalPaymentSuccess.Visibility = Visibility.Hidden;
            if (cart.Customer != null)
            {
                ServiceLock.Unlock(LockType.Card, cart.Customer.Reference);
            }
            cart.Clear();
            ResetFidelity();
            cart.Customer = null;
            cart.DeliverySelected = DateTime.MinValue;
            cart.TrestleNumber = null;
            customerName.Text = null;
            customerName.Visibility = Visibility.Collapsed;
            FrontViewModel.TrestleModule.Initialize();
            GoToHome(true);
        }
    }
}
