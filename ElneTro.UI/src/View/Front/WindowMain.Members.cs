/*
 * Routes the window's button and text handlers to the cart, the settings in _param and _config,
 * the window resources and the modules of the lazily built FrontViewModel, mostly by showing and
 * hiding popups and modals. GoToHome is the common way back: it hides the listed popups and, on a
 * reset with an empty cart, offers the consumption choice again, whose handler sets the cart's tax
 * rate. Checkout passes through the loyalty modal, where a typed pool amount feeds
 * cart.LoyaltyUsed before PaymentChoice is called. Booking runs day, then hour within the parsed
 * schedule, then contact, each step opening the next modal. New loyalty accounts are created on a
 * worker task and handed back to the UI thread through the Dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ElneTro.Common;
using ElneTro.UI.Component.CustomLoader;
using ElneTro.UI.Component.Design;
using ElneTro.UI.Component.Loyalty;
using ElneTro.UI.Controller;
using ElneTro.UI.View.Display;
using ElneTro.UI.ViewControl;
using ElneTro.UI.ViewModel;
using Newtonsoft.Json;

namespace ElneTro.UI.View.Front
{
    /// <summary>
    /// The members that the window's pieces, its pages and its modules call, and the handlers that
    /// InitializeComponent wires: home, language, design, consumption choice, exit pad, cart
    /// cleaning, loyalty account and pool, booking.
    /// </summary>
    public partial class WindowMain : Window
    {
        /// <summary>
        /// Null until the FrontViewModel getter is first read, and assigned only there.
        /// </summary>
        private FrontViewModel _frontViewModel;

        /// <summary>
        /// The exit pad, language and table-number modules; made on first use, in the constructor's
        /// SetLanguageDictionary, once the settings are read.
        /// </summary>
        internal FrontViewModel FrontViewModel
        {
            get
            {
                // The language handler is attached inside this check, so it is subscribed once,
                // together with the single creation.
                if (_frontViewModel == null)
                {
                    // _param and _config are passed as they are at the first read, so both must be
                    // set before anything touches this property.
                    _frontViewModel = new FrontViewModel(this, _param, _config);
                    // The pages follow the language through _eventLang; the cart's texts are read again.
                    _frontViewModel.LangModule.EventLang += (s, e) =>
                    {
                        _eventLang?.Invoke();
                        // The null-conditional calls cover a language switch that happens while
                        // the cart is not yet built or nothing listens to _eventLang.
                        cart?.NotifyPropertyChanged("ItemCountFormat");
                        cart?.NotifyPropertyChanged("DeliverySelectedString");
                    };
                }
                return _frontViewModel;
            }
        }

        #region Home

        /// <summary>
        /// Back to the first category, every popup and checkout step closed. With reset, a new
        /// order starts: the consumption choice shows again, as at start-up.
        /// </summary>
        public void GoToHome(bool reset = false)
        {
            ((WindowContext)DataContext).BreadCrumb.Clear();
            // Only these elements are hidden here; ModalFidelity and modalFidelity are two
            // separate elements whose names differ only in case. A popup left out of this array
            // stays open after going home.
            foreach (UIElement element in new UIElement[] { popupAllergen, popupCustom, popupLang, popupDesc, popupDescHtml, popupSuggestion,
                popupReplacement, popupGroupedProduct, popupMenuConfirm, popupFrozen, popupRestricted, popupStockAlert, popupCartCleanConfirm,
                popupCompositionMenuMinQuantity, popupCompositionMenuMinExtraQuantity, ModalTimePicker, ModalDeliveryContact, ModalFidelity, modalFidelity })
            {
                element.Visibility = Visibility.Hidden;
            }
            FetchLater_Close(null, null);
            compositionActions.Visibility = Visibility.Collapsed;
            ResetLeftMenu();

            // All three conditions are needed: a reset requested, the choice enabled in the
            // settings, and an empty cart. For example, an idle reset with two products still in
            // the cart shows no consumption choice. This method only ever shows bookingButton and
            // never hides it.
            if (reset && _param.CONSUMPTION_CHOICE == "1" && cart.ProductList.Count == 0)
            {
                ModalConsumptionChoice.Visibility = Visibility.Visible;
                if (_param.PREPARATION_TIME == "1")
                {
                    bookingButton.Visibility = Visibility.Visible;
                }
            }
        }

        private void BtnHome_Click(object sender, RoutedEventArgs e)
        {
            GoToHome();
        }

        private void ModeChoice(object sender, RoutedEventArgs e)
        {
            // Tag "onspot", "takeaway" or "booking": the cart and the product prices follow it.
            var choice = ((Button)sender).Tag as string;
            // The choice is kept both on the cart and on the static FrontParam.
            cart.ConsumptionChoice = choice;
            FrontParam.ConsumptionChoice = choice;
            // Only "takeaway" selects the takeaway rate; "onspot", "booking" or a null Tag (one
            // that is not a string) all get the on-spot rate.
            if (choice == "takeaway")
            {
                cart.SetTATaxRate();
            }
            else
            {
                cart.SetOSTaxRate();
            }
            // The amount text is read again after the rate has changed.
            cart.NotifyPropertyChanged("AmountFormat");
            ModalConsumptionChoice.Visibility = Visibility.Hidden;
        }

        #endregion

        #region Language and design

        public void LangSwitch(string culture)
        {
            FrontViewModel.LangModule.SwitchLang(culture);
        }

        private void SetLanguageDictionary()
        {
            FrontViewModel.LangModule.SetLanguageDictionary();
        }

        private void LangButton_Click(object sender, RoutedEventArgs e)
        {
            FrontViewModel.LangModule.Show();
        }

        private void LangSwitch_Click(object sender, RoutedEventArgs e)
        {
            // A Tag that is not a string reaches SwitchLang as null.
            LangSwitch(((Button)sender).Tag as string);
        }

        private void LangButtonClose_Click(object sender, RoutedEventArgs e)
        {
            FrontViewModel.LangModule.Close();
        }

        /// <summary>
        /// The theme's colours and elements (its dark ones in dark mode), then the cash register
        /// loader's design, then config.ini's [design] entries, each over the previous, as window
        /// resources; and the theme's fonts.
        /// </summary>
        private void SetCustomDesign()
        {
            // The theme named in the settings provides the colours, elements and fonts that are
            // layered below.
            var design = DesignFactory.Create(_param.THEME);
            // Dark resources are used only when the setting is "1" and the theme also supports
            // dark mode.
            var dark = _param.DARK_MODE == "1" && design.SupportDarkMode;
            // A theme's colour entries may leave their Type out: every one of them is a colour.
            foreach (var parameter in dark ? design.ResourceDarkColors : design.ResourceColors)
            {
                Resources[parameter.Key] = DesignValue(parameter.Value, "Color");
            }
            // Later lists overwrite earlier ones because the Resources indexer replaces a key's
            // value. For example, if both the theme and config.ini set "defaultColor", the
            // config.ini value is the one left.
            var parameters = new List<Parameter>(dark ? design.ResourceDarkElements : design.ResourceElements);
            // An empty CS_TYPE is turned into null before the factory lookup.
            parameters.AddRange(CustomLoaderFactory.Get(string.IsNullOrEmpty(_param.CS_TYPE) ? null : _param.CS_TYPE).Design());
            parameters.AddRange(_config.DesignParamList);
            foreach (var parameter in parameters)
            {
                Resources[parameter.Key] = DesignValue(parameter.Value, parameter.Type);
            }

            // The three font resources are assigned even when null, but the window's own
            // FontFamily is replaced only by a non-null normal font.
            Resources["fontFamilyTitle"] = design.FontFamilyTitle;
            Resources["fontFamilyNormal"] = design.FontFamilyNormal;
            Resources["fontFamilyLegend"] = design.FontFamilyLegend;
            if (design.FontFamilyNormal != null)
            {
                FontFamily = design.FontFamilyNormal;
            }
        }

        /// <summary>
        /// "Visibility" and untyped entries stay the text given ("1" means on).
        /// </summary>
        private static object DesignValue(string value, string type)
        {
            // A value is parsed by its type. For example, "#FF0000" with "Color" gives a red
            // SolidColorBrush, "8" with "CornerRadius" gives a uniform radius of 8, and
            // "10,0,10,0" with "BorderThickness" gives a Thickness. The WPF converters throw on
            // text they cannot parse.
            switch (type)
            {
                case "Color":
                    return new SolidColorBrush((Color)ColorConverter.ConvertFromString(value));
                case "CornerRadius":
                    return new CornerRadiusConverter().ConvertFromInvariantString(value);
                case "BorderThickness":
                    return new ThicknessConverter().ConvertFromInvariantString(value);
                default:
                    return value;
            }
        }

        #endregion

        #region Exit pad

        private void Button_CodeExit_Open(object sender, MouseButtonEventArgs e)
        {
            FrontViewModel.ExitPadModule.ShowCommand.Execute(null);
        }

        private void Button_CodeExit_Number(object sender, RoutedEventArgs e)
        {
            // The digit button's Tag is passed to the command unchanged, as its parameter.
            FrontViewModel.ExitPadModule.SetInputNumberCommand.Execute(((Button)sender).Tag);
        }

        private void Button_CodeExit_Back(object sender, RoutedEventArgs e)
        {
            FrontViewModel.ExitPadModule.SetInputBackCommand.Execute(null);
        }

        private void Button_CodeExit_Confirm(object sender, RoutedEventArgs e)
        {
            FrontViewModel.ExitPadModule.ConfirmCommand.Execute(null);
        }

        private void Button_CodeExit_Close(object sender, RoutedEventArgs e)
        {
            FrontViewModel.ExitPadModule.CloseCommand.Execute(null);
        }

        #endregion

        #region Cart

        private void CustomButtonClose_Click(object sender, RoutedEventArgs e)
        {
            popupCustom.Visibility = Visibility.Hidden;
            // Closing the custom popup also hides its warning, so the warning is not still shown
            // the next time the popup opens.
            customWarning.Visibility = Visibility.Collapsed;
        }

        private void CleanCart(object sender, RoutedEventArgs e)
        {
            popupCartCleanConfirm.Visibility = Visibility.Visible;
        }

        private void CleanCartConfirm(object sender, RoutedEventArgs e)
        {
            // The cart is cleared before the _eventUpdateCart subscribers are notified, so they
            // see it empty. GoToHome then hides the confirmation popup through its list; it is
            // called without reset, so the consumption choice is not offered here.
            cart.Clear();
            _eventUpdateCart?.Invoke();
            GoToHome();
        }

        private void CleanCartCancel(object sender, RoutedEventArgs e)
        {
            popupCartCleanConfirm.Visibility = Visibility.Hidden;
        }

        #endregion

        #region Loyalty

        /// <summary>
        /// After an order or an idle reset: no pool used, no voucher shown, the card scan offered
        /// again.
        /// </summary>
        private void ResetFidelity()
        {
            // Passing nulls is enough here because the cancel handler ignores its arguments. It
            // also empties cashbackAmountUsed, so CalculateCashbackAmount gives 0 afterwards.
            FidelityUsePool_Cancel(null, null);
            ModalFidelity.Visibility = Visibility.Hidden;
            modalFidelity.Visibility = Visibility.Hidden;
            // Clearing the DataContext unbinds the previously selected voucher.
            blockSelectedVoucher.DataContext = null;
            loyaltyReward.Visibility = Visibility.Collapsed;
            // The customer panel is offered again only when customer management is "1".
            if (_param.CUSTOMER_MANAGEMENT == "1")
            {
                popupCustomerEmpty.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// The part of the loyalty pool the customer types in; nothing typed is nothing used.
        /// </summary>
        public decimal CalculateCashbackAmount()
        {
            // Parsing uses the current culture: "abc" or an empty box gives 0, and "12,5" under a
            // culture with a comma decimal separator gives 12.5.
            return decimal.TryParse(cashbackAmountUsed.Text, out var used) ? used : 0;
        }

        private void CashbackAmountUsed_TextChanged(object sender, TextChangedEventArgs e)
        {
            // LoyaltyUsed is set first, so the remaining pool and cart.Amount are read after it.
            // For example, with a pool of 20 and 5 typed, 15 is formatted into the
            // "cashbackAmountLeft" resource text.
            cart.LoyaltyUsed = CalculateCashbackAmount();
            if (cart.Customer?.Fidelity != null)
            {
                cashbackAmountLeft.Text = string.Format(Resources["cashbackAmountLeft"].ToString(), cart.Customer.Fidelity.Amount - cart.LoyaltyUsed);
            }
            modalFidelityText.Text = string.Format(Resources["customerCartTotal2"].ToString(), cart.Amount);
            cart.NotifyPropertyChanged("AmountFormat");
        }

        private void FidelityUsePool_Confirm(object sender, RoutedEventArgs e)
        {
            fidelityUsePool.Toggled = true;
            FidelityUsePoolPanel.Visibility = Visibility.Visible;
            // A new numbers-only keyboard, bound to the pool's keyboard host and to the amount
            // box, is made on each confirmation.
            var keyboard = new NumericKeyboard(this, fidelityPoolKeyboard, cashbackAmountUsed);
            keyboard.ShowNumbersOnly();
            fidelityPoolKeyboard.Content = keyboard;
        }

        private void FidelityUsePool_Cancel(object sender, RoutedEventArgs e)
        {
            // Undoes each step of FidelityUsePool_Confirm and empties the typed amount.
            fidelityUsePool.Toggled = false;
            FidelityUsePoolPanel.Visibility = Visibility.Collapsed;
            fidelityPoolKeyboard.Content = null;
            cashbackAmountUsed.Text = string.Empty;
        }

        /// <summary>
        /// With the pool used or not, the checkout goes on to the payment.
        /// </summary>
        private void ModalFidelityConfirm(object sender, RoutedEventArgs e)
        {
            ModalFidelity.Visibility = Visibility.Hidden;
            // The typed amount is kept, so cart.LoyaltyUsed stays as typed when the flow reaches
            // PaymentChoice; only the keyboard is dropped.
            fidelityPoolKeyboard.Content = null;
            PaymentChoice();
        }

        private void ModalFidelityCancel(object sender, RoutedEventArgs e)
        {
            // Cancelling withdraws any pool use before leaving through FetchLater_Close.
            FidelityUsePool_Cancel(sender, e);
            ModalFidelity.Visibility = Visibility.Hidden;
            FetchLater_Close(sender, e);
        }

        private void LoyaltyRules_Click(object sender, RoutedEventArgs e)
        {
            // This toggles the panel. The browser is loaded only when the panel opens with
            // non-empty rules; otherwise whatever it showed before stays.
            if (loyaltyRules.Visibility == Visibility.Visible)
            {
                loyaltyRules.Visibility = Visibility.Collapsed;
            }
            else
            {
                if (!string.IsNullOrEmpty(_param.LOYALTY_RULES))
                {
                    loyaltyRulesBrowser.NavigateToString(_param.LOYALTY_RULES);
                }
                loyaltyRules.Visibility = Visibility.Visible;
            }
        }

        private void PopupCustomerAdd_Open(object sender, RoutedEventArgs e)
        {
            // Items persist between openings, so the two titles are added only on the first
            // opening.
            if (customerTitle.Items.Count == 0)
            {
                customerTitle.Items.Add("M.");
                customerTitle.Items.Add("Mme");
            }
            foreach (var textBox in CustomerTextBoxes())
            {
                textBox.Text = string.Empty;
            }
            customerTitle.SelectedIndex = 0;
            customerOptinMobile.Toggled = false;
            customerOptinEmail.Toggled = false;
            customerCGU.Toggled = false;
            // A reset check marks every field as conforming, which clears any earlier warnings and
            // red borders.
            CustomerFieldsConform(true);
            customerAddKeyboard.Content = null;
            popupCustomerAdd.Visibility = Visibility.Visible;
        }

        private void CustomerCancel_Click(object sender, RoutedEventArgs e)
        {
            customerAddKeyboard.Content = null;
            popupCustomerAdd.Visibility = Visibility.Hidden;
        }

        private void OpenTerms_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_param.CGU))
            {
                WebBrowserTerms.NavigateToString(_param.CGU);
            }
            ModalTerms.Visibility = Visibility.Visible;
        }

        private void CloseTerms_Click(object sender, RoutedEventArgs e)
        {
            ModalTerms.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The account is made by the loyalty program, then loaded as a scanned card is.
        /// </summary>
        private void CustomerAdd_Click(object sender, RoutedEventArgs e)
        {
            // When validation fails, the popup stays open with the warnings that
            // CustomerFieldsConform has just shown.
            if (!CustomerFieldsConform())
            {
                return;
            }

            // Both Mobile and Phone take the mobile field. Birthday is not null here, because
            // validation has already required a valid date.
            var customer = new Customer
            {
                Civility = customerTitle.SelectedItem as string,
                Lastname = customerLastname.Text,
                Firstname = customerFirstname.Text,
                Mobile = customerMobile.Text,
                Phone = customerMobile.Text,
                Email = customerEmail.Text,
                Birthday = CustomerBirthday(),
                AddressList = new List<Address> { new Address { Zipcode = customerZip.Text, City = customerCity.Text } },
                OptinMobile = customerOptinMobile.Toggled,
                OptinEmail = customerOptinEmail.Toggled,
                CreatedAt = DateTime.Now
            };
            customerAddKeyboard.Content = null;
            popupCustomerAdd.Visibility = Visibility.Hidden;
            // The empty scan message stays visible while the worker runs.
            popupCustomerScanMessage.Visibility = Visibility.Visible;
            popupCustomerScanMessage.Text = string.Empty;

            // The customer is built on the UI thread before the task starts, because the worker
            // reads no control; the UI is updated only inside Dispatcher.Invoke.
            Task.Factory.StartNew(() =>
            {
                Customer added = null;
                try
                {
                    var loyalty = LoyaltyFactory.Get(_param.LOYALTY_REF);
                    added = loyalty.AddCustomer(customer);
                    // The new account is fetched again by its Reference. If that fetch throws,
                    // added still holds the result of AddCustomer and is loaded as it is.
                    added = added == null ? null : loyalty.GetCustomer(added.Reference);
                }
                catch (Exception ex)
                {
                    // Any exception is logged with its message. If AddCustomer itself failed,
                    // added stays null and the error text is shown.
                    ServiceLog.Write("loyalty - customer add : " + ex.Message);
                }

                Dispatcher.Invoke(() =>
                {
                    if (added != null)
                    {
                        LoyaltyLoadSuccess(added);
                    }
                    else
                    {
                        LoyaltyMessageUpdate(Resources["customerAddError"].ToString());
                    }
                });
            });
        }

        private TextBox[] CustomerTextBoxes()
        {
            // These are the boxes that are emptied each time the add popup opens.
            return new[] { customerLastname, customerFirstname, customerMobile, customerEmail, customerZip, customerCity, customerBirthdayDay, customerBirthdayMonth, customerBirthdayYear };
        }

        private DateTime? CustomerBirthday()
        {
            // Every part must parse, the year must be above 1900 and the day must fit the month.
            // For example, 31/2/2001 fails because DaysInMonth gives 28, while 29/2/2000 gives a
            // date.
            return int.TryParse(customerBirthdayYear.Text, out var year) && int.TryParse(customerBirthdayMonth.Text, out var month) && int.TryParse(customerBirthdayDay.Text, out var day)
                && year > 1900 && month >= 1 && month <= 12 && day >= 1 && day <= DateTime.DaysInMonth(year, month)
                ? new DateTime(year, month, day) : null;
        }

        /// <summary>
        /// Names, e-mail, a real birth date and the terms are required; each missing one shows its
        /// warning and a red border, as the delivery contact fields do.
        /// </summary>
        private bool CustomerFieldsConform(bool reset = false)
        {
            // The birth date is checked once and marked on all three of its boxes.
            var birthday = reset || CustomerBirthday() != null;
            var checks = new (bool Conform, Border Border, Image Warning)[]
            {
                (reset || customerLastname.Text.Length > 0, customerLastnameBorder, customerLastnameWarning),
                (reset || customerFirstname.Text.Length > 0, customerFirstnameBorder, customerFirstnameWarning),
                (reset || customerEmail.Text.Contains('@'), customerEmailBorder, customerEmailWarning),
                (birthday, customerBirthdayDayBorder, customerBirthdayDayWarning),
                (birthday, customerBirthdayMonthBorder, customerBirthdayMonthWarning),
                (birthday, customerBirthdayYearBorder, customerBirthdayYearWarning),
            };
            foreach (var check in checks)
            {
                check.Warning.Visibility = check.Conform ? Visibility.Collapsed : Visibility.Visible;
                check.Border.BorderBrush = check.Conform ? (Brush)Resources["defaultColor"] : Brushes.Red;
            }
            cguText.Foreground = reset || customerCGU.Toggled ? Brushes.Black : Brushes.Red;
            // The terms toggle is required as well, with its text turning red when it is off.
            return checks.All(c => c.Conform) && (reset || customerCGU.Toggled);
        }

        #endregion

        #region Booking

        /// <summary>
        /// A day button of the week (Tag = DeliveryDay): an open day becomes the pick-up day.
        /// </summary>
        private void DeliveryDay_Click(object sender, RoutedEventArgs e)
        {
            var day = ((Button)sender).Tag as DeliveryDay;
            // A day button whose Tag is not a DeliveryDay, or whose day is closed, is ignored.
            if (day == null || !day.Available)
            {
                return;
            }
            // Only the date is kept here; TimePickerConfirmHour_Click adds the hour later.
            cart.DeliverySelected = new DateTime(day.YearNumber, day.MonthNumber, day.Number);
            cart.NotifyPropertyChanged("DeliverySelectedString");
        }

        private void DeliveryWeekPrevious(object sender, RoutedEventArgs e)
        {
            // Not before the week of today.
            if (cart.DeliveryDate.AddDays(-7) >= DateTime.Today.AddDays(-(int)DateTime.Today.DayOfWeek))
            {
                cart.DeliveryDate = cart.DeliveryDate.AddDays(-7);
                cart.NotifyPropertyChanged("DeliveryDate");
                cart.NotifyPropertyChanged("DeliveryWeek");
            }
        }

        private void DeliveryWeekNext(object sender, RoutedEventArgs e)
        {
            // Moving forward has no limit.
            cart.DeliveryDate = cart.DeliveryDate.AddDays(7);
            cart.NotifyPropertyChanged("DeliveryDate");
            cart.NotifyPropertyChanged("DeliveryWeek");
        }

        /// <summary>
        /// With a day chosen, the hour is asked, the hours outside the schedule of that day closed.
        /// </summary>
        private void DeliveryConfirm(object sender, RoutedEventArgs e)
        {
            // MinValue means no day is chosen; DeliveryClose puts it back.
            if (cart.DeliverySelected == DateTime.MinValue)
            {
                return;
            }
            // Resetting the picker first stops the previous day's hour and rules from carrying
            // over to the new day.
            deliveryTimePicker.Reset();
            deliveryTimePicker.SetDisabledRules(ClosedHours(cart.DeliverySelected));
            ModalTimePicker.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The hours of the day outside the schedule's opening hours and inside its breaks.
        /// </summary>
        private List<TimeRule> ClosedHours(DateTime date)
        {
            var rules = new List<TimeRule>();
            // The schedule is parsed on each call. The week flagged IsDefault == 1 is used, or
            // else the first week.
            var schedule = JsonConvert.DeserializeObject<Schedule>(_param.SCHEDULE);
            var week = schedule.WeekList?.FirstOrDefault(w => w.IsDefault == 1) ?? schedule.WeekList?.FirstOrDefault();
            // DayNumber is compared with DayOfWeek numbering, where Sunday is 0. Without an entry
            // for that day, only its breaks are closed.
            var day = week?.DayList?.FirstOrDefault(d => d.DayNumber == (int)date.DayOfWeek);
            if (day != null)
            {
                // For example, a day open from 11:00 to 22:00 is closed from 00:00 to 11:00 and
                // from 22:00 to 23:45.
                rules.Add(new TimeRule { Start = new TimeOnly(0, 0), End = TimeOnly.FromDateTime(day.HourStart) });
                rules.Add(new TimeRule { Start = TimeOnly.FromDateTime(day.HourEnd), End = new TimeOnly(23, 45) });
            }
            // A null BreakList counts as no breaks. A 14:30–18:00 break on that day becomes one
            // more closed range.
            foreach (var pause in schedule.BreakList?.Where(b => b.DayNumber == (int)date.DayOfWeek) ?? Enumerable.Empty<Break>())
            {
                rules.Add(new TimeRule { Start = TimeOnly.FromDateTime(pause.HourStart), End = TimeOnly.FromDateTime(pause.HourEnd) });
            }
            return rules;
        }

        private void CancelTimePicker_Click(object sender, RoutedEventArgs e)
        {
            ModalTimePicker.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The hour completes the pick-up date; the contact is asked next.
        /// </summary>
        private void TimePickerConfirmHour_Click(object sender, RoutedEventArgs e)
        {
            TimeOnly hour;
            try
            {
                hour = deliveryTimePicker.CurrentHour;
            }
            catch (Exception)
            {
                // No hour or minute chosen yet.
                return;
            }
            // Only the date part of the earlier value is kept, so choosing again replaces the
            // previous time. For example, midnight plus 12:30 gives 12:30 on the chosen day.
            cart.DeliverySelected = cart.DeliverySelected.Date + hour.ToTimeSpan();
            cart.NotifyPropertyChanged("DeliverySelectedString");
            ModalTimePicker.Visibility = Visibility.Hidden;
            ModalDelivery.Visibility = Visibility.Hidden;
            // The contact fields are emptied and their warnings cleared, so each booking starts
            // with a blank contact.
            deliveryContactName.Text = string.Empty;
            deliveryContactPhone.Text = string.Empty;
            IsDeliveryNameConform(true);
            IsDeliveryPhoneConform(true);
            ModalDeliveryContact.Visibility = Visibility.Visible;
        }

        private void DeliveryContactClose(object sender, RoutedEventArgs e)
        {
            // Going back returns to the day picker, and the chosen date and hour are kept.
            keyboard.Content = null;
            ModalDeliveryContact.Visibility = Visibility.Hidden;
            ModalDelivery.Visibility = Visibility.Visible;
        }

        private void DeliveryClose(object sender, RoutedEventArgs e)
        {
            // Cancelling the booking clears the chosen day, so DeliveryConfirm refuses to go on
            // until a new day is picked.
            cart.DeliverySelected = DateTime.MinValue;
            cart.NotifyPropertyChanged("DeliverySelectedString");
            FetchLater_Close(sender, e);
        }

        #endregion
    }
}
