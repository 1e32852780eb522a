/*
 * Builds the kiosk's main window entirely in code: the fields hold every control,
 * `InitializeComponent` sizes, themes and arranges them inside `MainGrid`, and it wires them to
 * handlers kept elsewhere in the partial class. The static helpers below compose controls. Texts
 * and colours come from resource keys through `SetResourceReference`, so a new language or theme
 * dictionary updates them in place. Values come from bindings, either to paths of the window's
 * data context such as `Cart.ProductList` or to each item inside templates. Every popup and
 * full-screen screen starts hidden and is stacked over the whole grid by `AddLayers`, where a
 * later entry is drawn above an earlier one; handlers show one by changing its `Visibility`.
 */
using ElneTro.UI.ViewControl;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using UniformGrid = System.Windows.Controls.Primitives.UniformGrid;
namespace ElneTro.UI.View.Front
{
    public partial class WindowMain : Window
    {
        #region Components
        /// <summary>
        /// Set to the window itself, so `MouseDown` anywhere in the window reaches
        /// `Header_MouseDown`.
        /// </summary>
        internal WindowMain Accueil;
        /// <summary>
        /// The window's content. It has an auto-height header row over a filling row, and three
        /// columns: the left menu (auto), the page (star) and the cart (auto). Every popup spans
        /// all of them.
        /// </summary>
        internal Grid MainGrid = new Grid();
        internal Image background = new Image();
        /// <summary>
        /// `MainGrid`'s background brush; the layout attaches it without giving it a picture.
        /// </summary>
        internal ImageBrush contentBackground = new ImageBrush();
        /// <summary>
        /// The only popup that is a bare panel. It goes through `Card`, not `Overlay`, so nothing
        /// dims or blocks the window behind it.
        /// </summary>
        internal StackPanel popupStockAlert = new StackPanel();
        internal ItemsControl stockAlertContent = new ItemsControl();
        internal Border LeftMenuContainer = new Border();
        internal Button btnHome = new Button();
        /// <summary>
        /// Sits between the home button and the account button in the header row, centred
        /// vertically.
        /// </summary>
        internal TextBlock customerName = new TextBlock();
        internal Button customerButton = new Button();
        internal Button langButton = new Button();
        internal Button flagshipPageButton = new Button();
        /// <summary>
        /// Empty here; it fills a 220-wide themed border in row 1, column 0.
        /// </summary>
        internal ContentControl LeftMenu = new ContentControl();
        internal ContentControl contentPage = new ContentControl();
        /// <summary>
        /// Shares row 3 of the cart column with `cartActions`. It starts collapsed, so the cart's
        /// total and order buttons show in that cell until code swaps them.
        /// </summary>
        internal StackPanel compositionActions = new StackPanel();
        internal Button compositionStepPrevious = new Button();
        internal Button compositionStepNext = new Button();
        /// <summary>
        /// Held apart as the next button's content so its text can be changed alone; the layout
        /// gives it none.
        /// </summary>
        internal TextBlock compositionStepNextText = new TextBlock();
        internal Grid cartTitle = new Grid();
        internal StackPanel loyaltyReward = new StackPanel();
        /// <summary>
        /// The `TextBlock` added straight to `Items` gets no item container. Its `Name` binding
        /// therefore reads the control's own data context, not an item.
        /// </summary>
        internal ItemsControl blockSelectedVoucher = new ItemsControl();
        /// <summary>
        /// A panel holding the allergen button. It sits in the header row and starts collapsed.
        /// </summary>
        internal StackPanel btnAllergen = new StackPanel();
        internal Grid cartContent = new Grid();
        /// <summary>
        /// Lists `Cart.ProductList`. Each line shows name, amount and discount, then `-`, quantity
        /// and `+`, and the ✎ that only menu lines show. Each button carries its line in `Tag`.
        /// </summary>
        internal ListView CartProduct = new ListView();
        internal StackPanel cartActions = new StackPanel();
        /// <summary>
        /// Occupies the same cart cell as `cartContent` and is added after it, so when visible it
        /// covers the product list; it starts hidden.
        /// </summary>
        internal StackPanel cartReadOnly = new StackPanel();
        internal Grid popupCustomerEmpty = new Grid();
        internal Image logoPopupCustomer = new Image();
        internal Image qrcode = new Image();
        /// <summary>
        /// This and the dark variant start collapsed, so only the plain `qrcode` image (200 high)
        /// shows at first.
        /// </summary>
        internal Image qrcodegifLight = new Image();
        internal Image qrcodegifDark = new Image();
        internal TextBlock popupCustomerScanMessage = new TextBlock();
        internal Button loyaltyCreateAccount = new Button();
        internal Grid popupCustomerAdd = new Grid();
        internal Image logoModalCustomerAdd = new Image();
        internal TextBlock customerTitleTitle = new TextBlock();
        internal Border customerTitleBorder = new Border();
        internal ComboBox customerTitle = new ComboBox();
        internal Image customerTitleWarning = new Image();
        internal TextBlock customerLastnameTitle = new TextBlock();
        internal Border customerLastnameBorder = new Border();
        /// <summary>
        /// Its `Tag` "keyboardAlphanumeric" tells `CustomerAddKeyboard_MouseDown` which keyboard to
        /// open; the mobile, zip and birthday boxes carry "keyboardNumeric" and the email box
        /// "keyboardSwitch".
        /// </summary>
        internal TextBox customerLastname = new TextBox();
        internal Image customerLastnameWarning = new Image();
        internal TextBlock customerFirstnameTitle = new TextBlock();
        internal Border customerFirstnameBorder = new Border();
        internal TextBox customerFirstname = new TextBox();
        internal Image customerFirstnameWarning = new Image();
        internal TextBlock customerMobileTitle = new TextBlock();
        internal Border customerMobileBorder = new Border();
        internal TextBox customerMobile = new TextBox();
        internal Image customerMobileWarning = new Image();
        internal TextBlock customerEmailTitle = new TextBlock();
        internal Border customerEmailBorder = new Border();
        internal TextBox customerEmail = new TextBox();
        internal Image customerEmailWarning = new Image();
        internal TextBlock customerZipTitle = new TextBlock();
        internal Border customerZipBorder = new Border();
        internal TextBox customerZip = new TextBox();
        internal Image customerZipWarning = new Image();
        internal TextBlock customerCityTitle = new TextBlock();
        internal Border customerCityBorder = new Border();
        internal TextBox customerCity = new TextBox();
        internal Image customerCityWarning = new Image();
        internal TextBlock customerBirthdayTitle = new TextBlock();
        internal Border customerBirthdayDayBorder = new Border();
        internal TextBox customerBirthdayDay = new TextBox();
        internal Image customerBirthdayDayWarning = new Image();
        internal Border customerBirthdayMonthBorder = new Border();
        internal TextBox customerBirthdayMonth = new TextBox();
        internal Image customerBirthdayMonthWarning = new Image();
        internal Border customerBirthdayYearBorder = new Border();
        internal TextBox customerBirthdayYear = new TextBox();
        internal Image customerBirthdayYearWarning = new Image();
        internal ToggleButton customerOptinMobile = new ToggleButton();
        internal ToggleButton customerOptinEmail = new ToggleButton();
        internal ToggleButton customerCGU = new ToggleButton();
        internal TextBlock cguText = new TextBlock();
        internal Button cguButton = new Button();
        /// <summary>
        /// An empty slot inside the customer form where a keyboard can be placed as content.
        /// </summary>
        internal ContentControl customerAddKeyboard = new ContentControl();
        internal Grid ModalTerms = new Grid();
        internal WebBrowser WebBrowserTerms = new WebBrowser();
        /// <summary>
        /// A full-screen `Layer`, not a dimmed popup: its background image stretches with
        /// `UniformToFill` under the logo, title, the three mode buttons and the language button.
        /// </summary>
        internal Grid ModalConsumptionChoice = new Grid();
        internal Image backgroundModalConsumption = new Image();
        internal Image logoModalConsumption = new Image();
        internal Image modalConsumptionMode1 = new Image();
        internal Image modalConsumptionMode2 = new Image();
        /// <summary>
        /// All three mode buttons share `ModeChoice`, which can tell them apart by `Tag` ("onspot",
        /// "takeaway", "booking"). This one starts collapsed.
        /// </summary>
        internal Button bookingButton = new Button();
        internal Image modalConsumptionMode3 = new Image();
        internal Button languageButton = new Button();
        internal Grid popupLang = new Grid();
        /// <summary>
        /// The `Tag` holds the culture name for `LangSwitch_Click`: "fr-FR" here, "en-EN" on the
        /// English button.
        /// </summary>
        internal Button langButtonFR = new Button();
        internal Button langButtonEN = new Button();
        internal Grid modalAds = new Grid();
        internal Frame contentAds = new Frame();
        internal Grid modalAdVideo = new Grid();
        /// <summary>
        /// With `LoadedBehavior` set to `Manual`, this video does not start on load and plays only
        /// when code calls `Play`; the maintenance video is set up the same way.
        /// </summary>
        internal MediaElement adVideo = new MediaElement();
        internal Grid modalScreenSaver = new Grid();
        internal Image contentScreenSaver = new Image();
        /// <summary>
        /// Holds an image, a `Frame` and a simple logo-and-text panel in one cell, with the hidden
        /// exit square above them all. The simple panel starts hidden.
        /// </summary>
        internal Grid modalMaintenance = new Grid();
        internal Image contentImageMaintenance = new Image();
        internal Frame contentMaintenance = new Frame();
        internal StackPanel contentSimpleMaintenance = new StackPanel();
        internal Image imgLogoBig7 = new Image();
        internal Grid modalMaintenanceVideo = new Grid();
        internal MediaElement maintenanceVideo = new MediaElement();
        internal Grid ModalExit = new Grid();
        /// <summary>
        /// Filled from a 0–9 pad laid out five keys per row, with ⌫, close and validate below it.
        /// </summary>
        internal PasswordBox ExitCode = new PasswordBox();
        internal Grid popupMenuConfirm = new Grid();
        internal TextBlock menuConfirmTitle = new TextBlock();
        internal TextBlock menuConfirmInfo = new TextBlock();
        internal ListView productConfirmList = new ListView();
        internal StackPanel linkedProduct = new StackPanel();
        internal TextBlock textblockSuggestion = new TextBlock();
        internal ItemsControl linkedProductList = new ItemsControl();
        internal StackPanel compositionGroupedProduct = new StackPanel();
        internal ItemsControl compositionGroupedProductList = new ItemsControl();
        internal Button menuCancelButton = new Button();
        internal Button menuAddToCartButton = new Button();
        internal Grid popupGroupedProduct = new Grid();
        internal TextBlock groupedProductName = new TextBlock();
        internal ScrollViewer groupedProductScrollViewer = new ScrollViewer();
        internal ItemsControl groupedProductList = new ItemsControl();
        internal Grid popupReplacement = new Grid();
        internal ScrollViewer replacementScrollViewer = new ScrollViewer();
        internal ItemsControl replacementDefault = new ItemsControl();
        internal ItemsControl replacementList = new ItemsControl();
        internal Grid popupCustom = new Grid();
        /// <summary>
        /// Red and collapsed until the custom popup has something to warn about.
        /// </summary>
        internal TextBlock customWarning = new TextBlock();
        /// <summary>
        /// Each option shows its `Name`, then an inner list bound to its `CustomValueList`. In that
        /// list each value is a button with its `Name` (the value in `Tag`), its `PriceExtra`, and
        /// a ✓ while `Selected` is true.
        /// </summary>
        internal ItemsControl customContent = new ItemsControl();
        internal Grid popupSuggestion = new Grid();
        internal ItemsControl suggestionList = new ItemsControl();
        internal Grid popupAllergen = new Grid();
        internal ItemsControl allergenContent = new ItemsControl();
        internal Grid popupDesc = new Grid();
        internal ItemsControl popupDescProduct = new ItemsControl();
        internal TextBlock description = new TextBlock();
        internal Button PopupDescButtonAddToCart = new Button();
        internal Grid popupDescHtml = new Grid();
        internal TextBlock descProductHtml = new TextBlock();
        /// <summary>
        /// Shares `Wb_LoadCompleted` with the terms browser and the loyalty rules browser; each is
        /// fixed at 800 wide.
        /// </summary>
        internal WebBrowser webBrowser = new WebBrowser();
        internal Grid popupFrozen = new Grid();
        internal Grid popupRestricted = new Grid();
        internal Grid popupCompositionMenuMinQuantity = new Grid();
        internal TextBlock missingProducts = new TextBlock();
        internal Grid popupCompositionMenuMinExtraQuantity = new Grid();
        internal TextBlock missingExtraQuantity = new TextBlock();
        internal Grid ModalPaymentSuccess = new Grid();
        internal Image imgLogoBig3 = new Image();
        internal TextBlock MessageOrderSuccessInfo1 = new TextBlock();
        internal TextBlock MessageOrderSuccessInfo2 = new TextBlock();
        /// <summary>
        /// Shown at 48 points between the success messages.
        /// </summary>
        internal TextBlock TicketNumber = new TextBlock();
        internal TextBlock MessageOrderSuccess = new TextBlock();
        internal TextBlock MessageOrderSuccessCustom = new TextBlock();
        internal TextBlock ThankYou = new TextBlock();
        internal Grid ModalPaymentPending = new Grid();
        internal Image imgLogoBig2 = new Image();
        internal Image imgPaymentInProgress = new Image();
        internal TextBlock LoadingMessage = new TextBlock();
        /// <summary>
        /// Red and hidden in the pending modal, like the back-to-payment message; both keep their
        /// space while hidden.
        /// </summary>
        internal TextBlock LoadingMessageError = new TextBlock();
        internal TextBlock BackToPaymentMessage = new TextBlock();
        internal Grid ModalPayment = new Grid();
        internal Image imgLogoBig1 = new Image();
        internal Button btnPaymentTerminal = new Button();
        internal Image imgPaymentCC1 = new Image();
        internal Button btnPaymentCash = new Button();
        internal Image imgPaymentM = new Image();
        internal Grid ModalDelivery = new Grid();
        internal Image imgDeliveryLogo = new Image();
        /// <summary>
        /// Lists the days of `Cart.DeliveryWeek.DayList`. Each day shows name, a number button and
        /// the short month name, and the button is enabled only while the day's `Available` is
        /// true.
        /// </summary>
        internal ItemsControl DeliveryChoice = new ItemsControl();
        internal Grid ModalTimePicker = new Grid();
        internal TimePicker deliveryTimePicker = new TimePicker();
        internal Grid ModalDeliveryContact = new Grid();
        internal Image imgDeliveryContactLogo = new Image();
        internal TextBlock deliveryNameTitle = new TextBlock();
        internal Border deliveryNameBorder = new Border();
        internal TextBox deliveryContactName = new TextBox();
        internal Image deliveryNameError = new Image();
        internal TextBlock deliveryNameWarning = new TextBlock();
        internal TextBlock deliveryPhoneTitle = new TextBlock();
        internal Border deliveryPhoneBorder = new Border();
        internal TextBox deliveryContactPhone = new TextBox();
        internal Image deliveryPhoneError = new Image();
        internal TextBlock deliveryPhoneWarning = new TextBlock();
        internal ContentControl keyboard = new ContentControl();
        internal Grid ModalBasicTrestle = new Grid();
        internal Image imgLogoBig5 = new Image();
        internal TextBlock TrestleWrite = new TextBlock();
        internal TextBlock TextBlock_TrestleText1 = new TextBlock();
        internal Grid ModalFetchLater = new Grid();
        internal Image imgLogoBig6 = new Image();
        /// <summary>
        /// Bound to the same `Cart.ProductList` as the cart. Each line is a button with its
        /// `NameWithCustom`, plus a ✓ while `IsFetchedLater` is true.
        /// </summary>
        internal ItemsControl fetchLaterList = new ItemsControl();
        internal Grid popupCartCleanConfirm = new Grid();
        /// <summary>
        /// Differs from `ModalFidelity` only by case. This one is the lowest layer and holds the
        /// `contentFidelity` frame with its navigation bar hidden; `ModalFidelity` is the cashback
        /// popup, stacked much higher.
        /// </summary>
        internal Grid modalFidelity = new Grid();
        internal Frame contentFidelity = new Frame();
        internal Grid ModalFidelity = new Grid();
        internal TextBlock modalFidelityText = new TextBlock();
        internal TextBlock fidelityPoolAmount = new TextBlock();
        internal Border FidelityPool = new Border();
        internal ToggleButton fidelityUsePool = new ToggleButton();
        internal StackPanel FidelityUsePoolPanel = new StackPanel();
        /// <summary>
        /// Named so that code going by field name can recognise it;
        /// `CashbackAmountUsed_TextChanged` fires on every edit.
        /// </summary>
        internal TextBox cashbackAmountUsed = new TextBox();
        internal TextBlock cashbackAmountLeft = new TextBlock();
        internal TextBlock loyaltyRulesUp = new TextBlock();
        internal TextBlock loyaltyRulesDown = new TextBlock();
        internal StackPanel loyaltyRules = new StackPanel();
        internal WebBrowser loyaltyRulesBrowser = new WebBrowser();
        internal ContentControl fidelityPoolKeyboard = new ContentControl();
        #endregion

        /// <summary>
        /// Builds the window in code and wires every handler. Accueil must be assigned before
        /// anything reads it. Setting Content to MainGrid replaces whatever content the window had.
        /// MainGrid holds the header with its buttons, the left menu, the page and the cart column;
        /// every popup and modal lies over them, hidden until the code shows it (AddLayers).
        /// </summary>
        public void InitializeComponent()
        {
            Accueil = this;
            Accueil.MouseDown += Header_MouseDown;
            Content = MainGrid;
            // A kiosk screen: no frame, the whole display, above the other windows.
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            WindowState = WindowState.Maximized;
            Topmost = true;
            MainGrid.Background = contentBackground;
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            MainGrid.RowDefinitions.Add(new RowDefinition());
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition());
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            // Header and left menu
            btnHome.MouseDoubleClick += Button_CodeExit_Open;
            btnHome.Click += BtnHome_Click;
            customerButton.Click += CustomerButton_Click;
            langButton.Click += LangButton_Click;
            flagshipPageButton.Click += FlagshipPageButton_Click;
            var stockAlertClose = NewButton(StockAlertButtonClose_Click);
            ImageButton(btnHome, "logoImage", "home").Loaded += ImgLogo_Loaded;
            btnHome.SetResourceReference(ForegroundProperty, "homeTextColor");
            ImageButton(customerButton, "customerImage", "myAccount").Loaded += ImgCustomer_Loaded;
            ImageButton(langButton, "langImage", "language");
            ImageButton(flagshipPageButton, "flagshipPageImage", "flagship").Loaded += ImgFlagshipPage_Loaded;
            Loaded += (sender, e) => FrontViewModel.LangModule.OnLoaded();
            background.Stretch = Stretch.Fill;
            customerName.VerticalAlignment = VerticalAlignment.Center;
            var header = Place(new Grid(), background, Row(btnHome, customerName, customerButton, langButton, flagshipPageButton, btnAllergen));
            header.SetResourceReference(Panel.BackgroundProperty, "headerBackgroundColor");
            Grid.SetColumnSpan(header, 3);
            MainGrid.Children.Add(header);
            LeftMenuContainer.Width = 220;
            LeftMenuContainer.SetResourceReference(Border.BackgroundProperty, "leftMenuBackgroundColor");
            LeftMenuContainer.Child = LeftMenu;
            Cell(MainGrid, LeftMenuContainer, 1, 0);
            Cell(MainGrid, contentPage, 1, 1);
            Place(popupStockAlert, Text(new TextBlock(), "stockAlert"), stockAlertContent, Text(stockAlertClose, "close"));
            stockAlertContent.ItemTemplate = ItemTemplate(ItemText("Name"));

            // Composition and cart
            compositionStepPrevious.Click += CompositionPrevious_Click;
            compositionStepNext.Click += CompositionNext_Click;
            var loyalty = NewButton(Click_Loyalty);
            var allergen = NewButton(BtnAllergen_Click);
            var cleanCart = NewButton(CleanCart);
            var order = NewButton(DisplayConfirm);
            Text(compositionStepPrevious, "previous");
            compositionStepNext.Content = compositionStepNextText;
            Place(compositionActions, compositionStepPrevious, compositionStepNext).Visibility = Visibility.Collapsed;
            allergen.SetResourceReference(BackgroundProperty, "allergenButtonColor");
            allergen.SetResourceReference(ForegroundProperty, "allergenTextColor");
            Place(btnAllergen, Text(allergen, "allergens")).Visibility = Visibility.Collapsed;
            blockSelectedVoucher.Items.Add(Bound(new TextBlock(), "Name"));
            Place(loyaltyReward, blockSelectedVoucher, Text(loyalty, "loyalty")).Visibility = Visibility.Collapsed;
            Place(cartTitle, Column(Heading(Text(new TextBlock { FontSize = 24 }, "cart")), Bound(new TextBlock(), "Cart.ItemCountFormat")));
            CartProduct.SetBinding(ItemsControl.ItemsSourceProperty, "Cart.ProductList");
            // ✎ opens the line's composition, so only a menu line shows it.
            var editMenu = ItemButton(EditMenu, "✎");
            editMenu.SetBinding(VisibilityProperty, new Binding("MenuVisibility"));
            CartProduct.ItemTemplate = ItemTemplate(ItemText("NameWithCustom"), ItemText("AmountFormat"), ItemText("DiscountFormat"),
                ItemButton(RemoveProduct, "-"), ItemText("Quantity"), ItemButton(AddProduct, "+"), editMenu);
            Place(cartContent, CartProduct);
            Place(cartActions, Themed(Bound(new TextBlock { FontSize = 24 }, "Cart.AmountFormat"), ForegroundProperty, "cartPriceTextColor"), Bound(new TextBlock(), "Cart.CustomerDiscountFormat"), Text(order, "order"), Text(cleanCart, "cleanCart"));
            Place(cartReadOnly, Text(new TextBlock(), "orderInProgress"), Themed(Bound(new TextBlock { FontSize = 24 }, "Cart.AmountFormat"), ForegroundProperty, "cartPriceTextColor")).Visibility = Visibility.Hidden;
            var cartColumn = new Grid { Width = 320 };
            cartColumn.SetResourceReference(Panel.BackgroundProperty, "cartBackgroundColor");
            cartColumn.SetResourceReference(TextElement.ForegroundProperty, "cartTextColor");
            cartTitle.SetResourceReference(Panel.BackgroundProperty, "cartHeaderBackgroundColor");
            cartTitle.SetResourceReference(TextElement.ForegroundProperty, "cartTitleColor");
            CartProduct.SetResourceReference(BackgroundProperty, "cartProductBackgroundColor");
            CartProduct.SetResourceReference(ForegroundProperty, "cartTextColor");
            CartProduct.SetResourceReference(BorderBrushProperty, "cartBorderColor");
            CartProduct.SetResourceReference(BorderThicknessProperty, "topCartBorderThickness");
            cartActions.SetResourceReference(Panel.BackgroundProperty, "cartTotalBackgroundColor");
            order.SetResourceReference(BackgroundProperty, "cartConfirmButtonColor");
            order.SetResourceReference(ForegroundProperty, "cartConfirmTextColor");
            cleanCart.SetResourceReference(BackgroundProperty, "cartCancelButtonColor");
            cleanCart.SetResourceReference(ForegroundProperty, "cartCancelTextColor");
            foreach (var height in new[] { GridLength.Auto, GridLength.Auto, new GridLength(1, GridUnitType.Star), GridLength.Auto })
            {
                cartColumn.RowDefinitions.Add(new RowDefinition { Height = height });
            }
            Cell(cartColumn, cartTitle, 0, 0);
            Cell(cartColumn, loyaltyReward, 1, 0);
            Cell(cartColumn, cartContent, 2, 0);
            Cell(cartColumn, cartReadOnly, 2, 0);
            Cell(cartColumn, cartActions, 3, 0);
            Cell(cartColumn, compositionActions, 3, 0);
            Cell(MainGrid, cartColumn, 1, 2);

            // Customer popups
            var customerEmptyExit = NewDoubleClickButton(Button_CodeExit_Open);
            var customerEmptyClose = NewButton(PopupCustomerEmpty_Close);
            loyaltyCreateAccount.Click += PopupCustomerAdd_Open;
            customerLastname.PreviewMouseDown += CustomerAddKeyboard_MouseDown;
            customerFirstname.PreviewMouseDown += CustomerAddKeyboard_MouseDown;
            customerMobile.PreviewMouseDown += CustomerAddKeyboard_MouseDown;
            customerEmail.PreviewMouseDown += CustomerAddKeyboard_MouseDown;
            customerZip.PreviewMouseDown += CustomerAddKeyboard_MouseDown;
            customerCity.PreviewMouseDown += CustomerAddKeyboard_MouseDown;
            customerBirthdayDay.PreviewMouseDown += CustomerAddKeyboard_MouseDown;
            customerBirthdayMonth.PreviewMouseDown += CustomerAddKeyboard_MouseDown;
            customerBirthdayYear.PreviewMouseDown += CustomerAddKeyboard_MouseDown;
            cguButton.Click += OpenTerms_Click;
            var customerCancel = NewButton(CustomerCancel_Click);
            var customerAdd = NewButton(CustomerAdd_Click);
            WebBrowserTerms.LoadCompleted += Wb_LoadCompleted;
            var closeTerms = NewButton(CloseTerms_Click);
            qrcode.Height = 200;
            qrcodegifLight.Visibility = Visibility.Collapsed;
            qrcodegifDark.Visibility = Visibility.Collapsed;
            popupCustomerScanMessage.Visibility = Visibility.Collapsed;
            Overlay(popupCustomerEmpty, Corner(customerEmptyExit), Logo(logoPopupCustomer), Heading(Text(new TextBlock(), "customerScanTitle")), qrcode, qrcodegifLight, qrcodegifDark,
                popupCustomerScanMessage, Text(loyaltyCreateAccount, "customerCreate"), Text(customerEmptyClose, "close"));
            // The Tag chooses the keyboard the field opens (CustomerAddKeyboard_MouseDown).
            foreach (var field in new[] { customerLastname, customerFirstname, customerCity })
            {
                field.Tag = "keyboardAlphanumeric";
            }
            customerEmail.Tag = "keyboardSwitch";
            foreach (var field in new[] { customerMobile, customerZip, customerBirthdayDay, customerBirthdayMonth, customerBirthdayYear })
            {
                field.Tag = "keyboardNumeric";
            }
            // The numeric keyboard applies its rules by field name.
            customerMobile.Name = nameof(customerMobile);
            customerBirthdayDay.Name = nameof(customerBirthdayDay);
            customerBirthdayMonth.Name = nameof(customerBirthdayMonth);
            customerBirthdayYear.Name = nameof(customerBirthdayYear);
            Overlay(popupCustomerAdd, Logo(logoModalCustomerAdd),
                Field(customerTitleTitle, "customerTitle", customerTitleBorder, customerTitle, customerTitleWarning),
                Field(customerLastnameTitle, "customerLastname", customerLastnameBorder, customerLastname, customerLastnameWarning),
                Field(customerFirstnameTitle, "customerFirstname", customerFirstnameBorder, customerFirstname, customerFirstnameWarning),
                Field(customerMobileTitle, "customerMobile", customerMobileBorder, customerMobile, customerMobileWarning),
                Field(customerEmailTitle, "customerEmail", customerEmailBorder, customerEmail, customerEmailWarning),
                Field(customerZipTitle, "customerZip", customerZipBorder, customerZip, customerZipWarning),
                Field(customerCityTitle, "customerCity", customerCityBorder, customerCity, customerCityWarning),
                Row(Field(customerBirthdayTitle, "customerBirthday", customerBirthdayDayBorder, customerBirthdayDay, customerBirthdayDayWarning),
                    Field(null, null, customerBirthdayMonthBorder, customerBirthdayMonth, customerBirthdayMonthWarning),
                    Field(null, null, customerBirthdayYearBorder, customerBirthdayYear, customerBirthdayYearWarning)),
                Row(Toggle(customerOptinMobile), Text(new TextBlock(), "customerOptinMobile")),
                Row(Toggle(customerOptinEmail), Text(new TextBlock(), "customerOptinEmail")),
                Row(Toggle(customerCGU), Text(cguText, "customerCgu"), Text(cguButton, "customerCguRead")),
                customerAddKeyboard, Row(Cancel(Text(customerCancel, "cancel")), Confirm(Text(customerAdd, "validate"))));
            WebBrowserTerms.Width = 800;
            WebBrowserTerms.Height = 600;
            Overlay(ModalTerms, WebBrowserTerms, Text(closeTerms, "close"));

            // Consumption mode and language
            var consumptionExit = NewDoubleClickButton(Button_CodeExit_Open);
            var onSpot = NewButton(ModeChoice);
            var takeAway = NewButton(ModeChoice);
            bookingButton.Click += ModeChoice;
            languageButton.Click += LangButton_Click;
            langButtonFR.Click += LangSwitch_Click;
            langButtonEN.Click += LangSwitch_Click;
            var langClose = NewButton(LangButtonClose_Click);
            onSpot.Tag = "onspot";
            takeAway.Tag = "takeaway";
            bookingButton.Tag = "booking";
            bookingButton.Visibility = Visibility.Collapsed;
            onSpot.SetResourceReference(ForegroundProperty, "modeTextColor");
            takeAway.SetResourceReference(ForegroundProperty, "modeTextColor");
            bookingButton.SetResourceReference(ForegroundProperty, "modeTextColor");
            backgroundModalConsumption.Stretch = Stretch.UniformToFill;
            ImageButton(languageButton, "languageButtonImage", "language");
            Layer(ModalConsumptionChoice, backgroundModalConsumption, Corner(consumptionExit), Column(Logo(logoModalConsumption), Themed(Heading(Text(new TextBlock { FontSize = 32 }, "consumptionTitle")), ForegroundProperty, "modeTitleColor"),
                Row(Choice(onSpot, modalConsumptionMode1, "onspot"), Choice(takeAway, modalConsumptionMode2, "takeaway"), Choice(bookingButton, modalConsumptionMode3, "booking")), languageButton));
            langButtonFR.Tag = "fr-FR";
            langButtonEN.Tag = "en-EN";
            ImageButton(langButtonFR, "langImage", null).Content = "Français";
            ImageButton(langButtonEN, "langImage", null).Content = "English";
            Overlay(popupLang, Text(new TextBlock(), "language"), Row(langButtonFR, langButtonEN), Text(langClose, "close"));
            adVideo.LoadedBehavior = MediaState.Manual;
            maintenanceVideo.LoadedBehavior = MediaState.Manual;
            Layer(modalAds, contentAds);
            Layer(modalAdVideo, adVideo);
            Layer(modalScreenSaver, contentScreenSaver);

            // Maintenance and exit code
            var maintenanceExit = NewDoubleClickButton(Button_CodeExit_Open);
            var maintenanceVideoExit = NewDoubleClickButton(Button_CodeExit_Open);
            var exitPad = new UniformGrid { Columns = 5 };
            for (int digit = 0; digit < 10; digit++)
            {
                exitPad.Children.Add(Digit(NewButton(Button_CodeExit_Number), digit));
            }
            var exitBack = NewButton(Button_CodeExit_Back);
            var exitConfirm = NewButton(Button_CodeExit_Confirm);
            var exitClose = NewButton(Button_CodeExit_Close);
            Place(contentSimpleMaintenance, Logo(imgLogoBig7), Text(new TextBlock { FontSize = 32 }, "maintenance")).Visibility = Visibility.Hidden;
            Layer(modalMaintenance, contentImageMaintenance, contentMaintenance, contentSimpleMaintenance, Corner(maintenanceExit));
            Layer(modalMaintenanceVideo, maintenanceVideo, Corner(maintenanceVideoExit));
            ExitCode.Width = 200;
            exitBack.Content = "⌫";
            Overlay(ModalExit, Text(new TextBlock(), "exitCode"), ExitCode, exitPad, Row(exitBack, Text(exitClose, "close"), Confirm(Text(exitConfirm, "validate"))));

            // Product popups
            var groupedProductClose = NewButton(GroupedProductClose_Click);
            var replacementClose = NewButton(ReplacementClose_Click);
            var customClose = NewButton(CustomButtonClose_Click);
            var customConfirm = NewButton(CustomButtonConfirm_Click);
            var suggestionCancel = NewButton(DisplayConfirm);
            var allergenClose = NewButton(AllergenButtonClose_Click);
            var descClose = NewButton(DescButtonClose_Click);
            webBrowser.LoadCompleted += Wb_LoadCompleted;
            var descHtmlClose = NewButton(DescButtonClose_Click);
            var frozenClose = NewButton(FrozenButtonClose_Click);
            var restrictedClose = NewButton(RestrictedButtonClose_Click);
            var minQuantityClose = NewButton(PopupMenuMinQuantity_Close);
            var minExtraQuantityClose = NewButton(PopupMenuMinExtraQuantity_Close);
            productConfirmList.ItemTemplate = ItemTemplate(ItemText("Quantity"), ItemText("Name"));
            linkedProductList.ItemTemplate = ItemTemplate(ItemText("Name"), ItemText("PriceFormat"), ItemButton(MenuAdd, "+"));
            Place(linkedProduct, Text(textblockSuggestion, "suggestionTitle"), linkedProductList).Visibility = Visibility.Collapsed;
            compositionGroupedProductList.ItemTemplate = ItemTemplate(ItemButton(AddToCart, null, "Name"));
            Place(compositionGroupedProduct, compositionGroupedProductList).Visibility = Visibility.Collapsed;
            Overlay(popupMenuConfirm, Heading(menuConfirmTitle), Text(menuConfirmInfo, "menuConfirmInfo"), productConfirmList, linkedProduct, compositionGroupedProduct,
                Row(Cancel(Text(menuCancelButton, "cancel")), Confirm(Text(menuAddToCartButton, "addToCart"))));
            groupedProductList.ItemTemplate = ItemTemplate(ItemButton(AddToCart, null, "Name"), ItemText("PriceFormat"));
            groupedProductScrollViewer.Content = groupedProductList;
            Overlay(popupGroupedProduct, Heading(groupedProductName), groupedProductScrollViewer, Text(groupedProductClose, "close"));
            replacementDefault.ItemTemplate = ItemTemplate(ItemButton(AddToCart, null, "Name"), ItemText("PriceFormat"));
            replacementList.ItemTemplate = replacementDefault.ItemTemplate;
            replacementScrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            replacementScrollViewer.Content = Row(replacementDefault, replacementList);
            Overlay(popupReplacement, Heading(Text(new TextBlock(), "replacementTitle")), replacementScrollViewer, Text(replacementClose, "close"));
            customWarning.Foreground = Brushes.Red;
            customWarning.Visibility = Visibility.Collapsed;
            var customValues = new FrameworkElementFactory(typeof(ItemsControl));
            customValues.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("CustomValueList"));
            customValues.SetValue(ItemsControl.ItemTemplateProperty, ItemTemplate(ItemButton(CustomButtonChoose_Click, null, "Name"), ItemText("PriceExtra"), ItemMark("Selected")));
            customContent.ItemTemplate = ItemTemplate(ItemText("Name"), customValues);
            Overlay(popupCustom, Heading(Text(new TextBlock(), "customTitle")), customWarning, customContent, Row(Text(customClose, "close"), Confirm(Text(customConfirm, "validate"))));
            suggestionCancel.Tag = "suggestionCancel";
            suggestionList.ItemTemplate = ItemTemplate(ItemText("Name"), ItemText("PriceFormat"), ItemButton(AddSuggestion, "+"));
            Overlay(popupSuggestion, Heading(Text(new TextBlock(), "suggestionTitle")), suggestionList, Text(suggestionCancel, "noThanks"));
            var allergenList = new FrameworkElementFactory(typeof(ItemsControl));
            allergenList.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("AllergenList"));
            allergenList.SetValue(ItemsControl.ItemTemplateProperty, ItemTemplate(ItemText("Name")));
            allergenContent.ItemTemplate = ItemTemplate(ItemText("Name"), allergenList);
            Overlay(popupAllergen, Text(new TextBlock(), "allergens"), new ScrollViewer { Content = allergenContent, MaxHeight = 900 }, Text(allergenClose, "close"));
            popupDescProduct.ItemTemplate = ItemTemplate(ItemText("Name"), ItemText("PriceFormat"));
            description.TextWrapping = TextWrapping.Wrap;
            Overlay(popupDesc, popupDescProduct, description, Confirm(Text(PopupDescButtonAddToCart, "addToCart")), Text(descClose, "close"));
            webBrowser.Width = 800;
            webBrowser.Height = 600;
            Overlay(popupDescHtml, descProductHtml, webBrowser, Text(descHtmlClose, "close"));
            Overlay(popupFrozen, Text(new TextBlock(), "frozenInfo"), Text(frozenClose, "close"));
            Overlay(popupRestricted, Text(new TextBlock(), "restrictedInfo"), Text(restrictedClose, "close"));
            Overlay(popupCompositionMenuMinQuantity, Text(new TextBlock(), "compositionMissingProducts"), missingProducts, Text(minQuantityClose, "close"));
            Overlay(popupCompositionMenuMinExtraQuantity, missingExtraQuantity, Text(minExtraQuantityClose, "close"));

            // Payment
            var orderSuccessClose = NewButton(OrderSuccessClose);
            var paymentClose = NewButton(CloseConfirm);
            btnPaymentTerminal.Click += OrderStart;
            btnPaymentCash.Click += OrderStart;
            TicketNumber.FontSize = 48;
            Overlay(ModalPaymentSuccess, Logo(imgLogoBig3), Text(MessageOrderSuccessInfo1, "orderSuccessInfo1"), Text(MessageOrderSuccessInfo2, "orderSuccessInfo2"), TicketNumber,
                Text(MessageOrderSuccess, "orderSuccess"), MessageOrderSuccessCustom, Text(ThankYou, "thankYou"), Text(orderSuccessClose, "newOrder"));
            imgPaymentInProgress.Height = 150;
            LoadingMessageError.Foreground = Brushes.Red;
            LoadingMessageError.Visibility = Visibility.Hidden;
            BackToPaymentMessage.Visibility = Visibility.Hidden;
            Overlay(ModalPaymentPending, Logo(imgLogoBig2), imgPaymentInProgress, Text(LoadingMessage, "paymentPending"), Text(LoadingMessageError, "paymentError"), Text(BackToPaymentMessage, "backToPayment"));
            var paymentCard = Overlay(ModalPayment, Logo(imgLogoBig1), Themed(Heading(Text(new TextBlock { FontSize = 32 }, "paymentTitle")), ForegroundProperty, "paymentTitleColor"),
                Row(Choice(btnPaymentTerminal, imgPaymentCC1, "paymentCard"), Choice(btnPaymentCash, imgPaymentM, "paymentCash")), Cancel(Text(paymentClose, "cancel")));
            paymentCard.SetResourceReference(Border.BackgroundProperty, "paymentBackgroundColor");
            paymentCard.SetResourceReference(TextElement.ForegroundProperty, "paymentTextColor");

            // Delivery
            var deliveryClose = NewButton(DeliveryClose);
            var weekPrevious = NewButton(DeliveryWeekPrevious);
            var weekNext = NewButton(DeliveryWeekNext);
            var deliveryConfirm = NewButton(DeliveryConfirm);
            var timePickerCancel = NewButton(CancelTimePicker_Click);
            var timePickerConfirm = NewButton(TimePickerConfirmHour_Click);
            var deliveryContactClose = NewButton(DeliveryContactClose);
            deliveryNameBorder.PreviewMouseDown += DeliveryContactName_MouseDown;
            deliveryContactName.PreviewMouseDown += DeliveryContactName_MouseDown;
            deliveryPhoneBorder.PreviewMouseDown += DeliveryContactNumber_MouseDown;
            deliveryContactPhone.PreviewMouseDown += DeliveryContactNumber_MouseDown;
            var deliveryContactConfirm = NewButton(DeliveryContactConfirm);
            weekPrevious.Content = "◀";
            weekNext.Content = "▶";
            DeliveryChoice.SetBinding(ItemsControl.ItemsSourceProperty, "Cart.DeliveryWeek.DayList");
            var day = ItemButton(DeliveryDay_Click, null, "Number");
            day.SetBinding(IsEnabledProperty, new Binding("Available"));
            DeliveryChoice.ItemTemplate = ItemTemplate(ItemText("Name"), day, ItemText("MonthShortName"));
            Overlay(ModalDelivery, Logo(imgDeliveryLogo), Heading(Text(new TextBlock(), "deliveryTitle")), Row(weekPrevious, Bound(new TextBlock(), "Cart.DeliveryWeek.MonthName"), weekNext),
                DeliveryChoice, Bound(new TextBlock(), "Cart.DeliverySelectedString"), Row(Cancel(Text(deliveryClose, "cancel")), Confirm(Text(deliveryConfirm, "validate"))));
            Overlay(ModalTimePicker, Text(new TextBlock(), "deliveryHour"), deliveryTimePicker, Row(Cancel(Text(timePickerCancel, "cancel")), Confirm(Text(timePickerConfirm, "validate"))));
            Overlay(ModalDeliveryContact, Logo(imgDeliveryContactLogo),
                Field(deliveryNameTitle, "deliveryName", deliveryNameBorder, deliveryContactName, deliveryNameError), Text(deliveryNameWarning, "deliveryNameWarning"),
                Field(deliveryPhoneTitle, "deliveryPhone", deliveryPhoneBorder, deliveryContactPhone, deliveryPhoneError), Text(deliveryPhoneWarning, "deliveryPhoneWarning"),
                keyboard, Row(Cancel(Text(deliveryContactClose, "cancel")), Confirm(Text(deliveryContactConfirm, "validate"))));

            // Table number
            var trestleClose = NewButton(Trestle_Close);
            var trestlePad = new UniformGrid { Columns = 5 };
            for (int digit = 0; digit < 10; digit++)
            {
                trestlePad.Children.Add(Digit(NewButton(Trestle_Number), digit));
            }
            var trestleBack = NewButton(Trestle_Back);
            var trestleConfirm = NewButton(Trestle_Confirm);
            TrestleWrite.FontSize = 48;
            trestleBack.Content = "⌫";
            Overlay(ModalBasicTrestle, Logo(imgLogoBig5), TextBlock_TrestleText1, TrestleWrite, trestlePad, Row(trestleBack, Cancel(Text(trestleClose, "cancel")), Confirm(Text(trestleConfirm, "validate"))));

            // Fetch later and cart cleaning
            var fetchLaterClose = NewButton(FetchLater_Close);
            var fetchLaterConfirm = NewButton(FetchLater_Confirm);
            var cleanCartConfirm = NewButton(CleanCartConfirm);
            var cleanCartCancel = NewButton(CleanCartCancel);
            fetchLaterList.SetBinding(ItemsControl.ItemsSourceProperty, "Cart.ProductList");
            fetchLaterList.ItemTemplate = ItemTemplate(ItemButton(BtnClick_FetchLater, null, "NameWithCustom"), ItemMark("IsFetchedLater"));
            Overlay(ModalFetchLater, Logo(imgLogoBig6), Heading(Text(new TextBlock(), "fetchLaterTitle")), fetchLaterList, Row(Cancel(Text(fetchLaterClose, "cancel")), Confirm(Text(fetchLaterConfirm, "validate"))));
            Overlay(popupCartCleanConfirm, Text(new TextBlock(), "cleanCartConfirm"), Row(Confirm(Text(cleanCartConfirm, "yes")), Cancel(Text(cleanCartCancel, "no"))));

            // Fidelity
            var usePoolConfirm = NewButton(FidelityUsePool_Confirm);
            var usePoolCancel = NewButton(FidelityUsePool_Cancel);
            cashbackAmountUsed.TextChanged += CashbackAmountUsed_TextChanged;
            var rules = NewButton(LoyaltyRules_Click);
            loyaltyRulesBrowser.LoadCompleted += Wb_LoadCompleted;
            var fidelityCancel = NewButton(ModalFidelityCancel);
            var fidelityConfirm = NewButton(ModalFidelityConfirm);
            contentFidelity.NavigationUIVisibility = System.Windows.Navigation.NavigationUIVisibility.Hidden;
            Overlay(modalFidelity, contentFidelity);
            FidelityPool.Child = Row(Toggle(fidelityUsePool), Text(new TextBlock(), "fidelityUsePool"), Confirm(Text(usePoolConfirm, "yes")), Cancel(Text(usePoolCancel, "no")));
            cashbackAmountUsed.Width = 120;
            cashbackAmountUsed.Name = nameof(cashbackAmountUsed);
            Place(FidelityUsePoolPanel, cashbackAmountUsed, cashbackAmountLeft, fidelityPoolKeyboard).Visibility = Visibility.Collapsed;
            rules.Content = Text(loyaltyRulesUp, "loyaltyRules");
            loyaltyRulesBrowser.Width = 800;
            loyaltyRulesBrowser.Height = 400;
            Place(loyaltyRules, loyaltyRulesBrowser, Text(loyaltyRulesDown, "loyaltyRules")).Visibility = Visibility.Collapsed;
            Overlay(ModalFidelity, modalFidelityText, fidelityPoolAmount, FidelityPool, FidelityUsePoolPanel, rules, loyaltyRules,
                Row(Cancel(Text(fidelityCancel, "cancel")), Confirm(Text(fidelityConfirm, "validate"))));

            // Bottom to top: the account page under the popups it opens, the checkout steps, the
            // customer's card, the start screen and its language, the idle screens, the staff exit.
            AddLayers(modalFidelity, popupReplacement, popupGroupedProduct, popupSuggestion, popupCustom, popupDesc, popupDescHtml, popupFrozen, popupRestricted,
                popupAllergen, popupMenuConfirm, popupCompositionMenuMinQuantity, popupCompositionMenuMinExtraQuantity, Card(popupStockAlert), popupCartCleanConfirm,
                ModalFetchLater, ModalDelivery, ModalTimePicker, ModalDeliveryContact, ModalBasicTrestle, ModalFidelity, ModalPayment, ModalPaymentPending,
                ModalPaymentSuccess, popupCustomerEmpty, popupCustomerAdd, ModalTerms, ModalConsumptionChoice, popupLang, modalScreenSaver, modalAdVideo, modalAds,
                modalMaintenance, modalMaintenanceVideo, ModalExit);
        }

        /// <summary>
        /// Used for the buttons that need no field of their own: only the `Click` handler links
        /// them to the window.
        /// </summary>
        private static Button NewButton(RoutedEventHandler click)
        {
            var button = new Button();
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Only a double click fires the handler; with `Corner` this makes the invisible staff
        /// button that opens the exit code.
        /// </summary>
        private static Button NewDoubleClickButton(System.Windows.Input.MouseButtonEventHandler doubleClick)
        {
            var button = new Button();
            button.MouseDoubleClick += doubleClick;
            return button;
        }

        #region Layout

        /// <summary>
        /// Adds the children to the panel, in order (null ones left out), and returns the panel.
        /// </summary>
        private static T Place<T>(T panel, params UIElement[] children) where T : Panel
        {
            foreach (var child in children)
            {
                // Skipping null lets callers pass optional parts; `Field` passes null instead of a
                // title for the birthday month and year boxes.
                if (child != null)
                {
                    panel.Children.Add(child);
                }
            }
            return panel;
        }

        /// <summary>
        /// A horizontal run centred in its parent, used for button rows and toggle-and-label pairs.
        /// </summary>
        private static StackPanel Row(params UIElement[] children)
        {
            return Place(new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center }, children);
        }

        /// <summary>
        /// A plain vertical `StackPanel`: each child stretches to the panel's width unless it sets
        /// its own alignment.
        /// </summary>
        private static StackPanel Column(params UIElement[] children)
        {
            return Place(new StackPanel(), children);
        }

        /// <summary>
        /// Two children given the same cell overlap, and the one added later is drawn on top.
        /// </summary>
        private static void Cell(Grid grid, UIElement child, int row, int column)
        {
            Grid.SetRow(child, row);
            Grid.SetColumn(child, column);
            grid.Children.Add(child);
        }

        /// <summary>
        /// Shows a text of the language dictionary, and follows it when the language changes.
        /// </summary>
        private static T Text<T>(T element, string key) where T : FrameworkElement
        {
            // A `TextBlock` takes the key as `Text`; anything else is treated as a content
            // control, so a button's `Content` becomes the looked-up string. The `Margin` of 4
            // replaces any margin set earlier.
            element.SetResourceReference(element is TextBlock ? TextBlock.TextProperty : ContentControl.ContentProperty, key);
            element.Margin = new Thickness(4);
            return element;
        }

        /// <summary>
        /// Takes the property from the theme's key (a resource SetCustomDesign lays), and follows it.
        /// </summary>
        private static T Themed<T>(T element, DependencyProperty property, string key) where T : FrameworkElement
        {
            // Unlike a binding, a resource reference follows whichever dictionary holds the key
            // when it is replaced.
            element.SetResourceReference(property, key);
            return element;
        }

        /// <summary>
        /// A title, in the theme's title font.
        /// </summary>
        private static TextBlock Heading(TextBlock text)
        {
            // Changes only the font family; the size given when the `TextBlock` was created stays.
            return Themed(text, TextBlock.FontFamilyProperty, "fontFamilyTitle");
        }

        /// <summary>
        /// A popup's confirming button, in the theme's confirm colours.
        /// </summary>
        private static Button Confirm(Button button)
        {
            // The background is referenced directly; the foreground goes through `Themed`, which
            // returns the button for chaining.
            button.SetResourceReference(BackgroundProperty, "confirmButtonColor");
            return Themed(button, ForegroundProperty, "popup1TextColor");
        }

        /// <summary>
        /// A popup's cancelling button, in the theme's cancel colours.
        /// </summary>
        private static Button Cancel(Button button)
        {
            // Mirrors `Confirm` with the cancel keys, so the two kinds of button differ only in
            // their resource keys.
            button.SetResourceReference(BackgroundProperty, "cancelButtonColor");
            return Themed(button, ForegroundProperty, "popup2TextColor");
        }

        /// <summary>
        /// Shows a value of the window's context (WindowContext).
        /// </summary>
        private static TextBlock Bound(TextBlock text, string path)
        {
            // The string path is resolved against the inherited `DataContext`; for example
            // "Cart.AmountFormat" reads the context's `Cart`, then its `AmountFormat`.
            text.SetBinding(TextBlock.TextProperty, path);
            text.Margin = new Thickness(4);
            return text;
        }

        /// <summary>
        /// A button whose template holds the Image named imageName (its picture, set by the
        /// Img*_Loaded handlers) above its text; the template is applied at once, so the image is
        /// found even while the button is collapsed.
        /// </summary>
        private static Button ImageButton(Button button, string imageName, string key)
        {
            // The template replaces the button's standard look, so no border or press highlight is
            // drawn. The transparent background still takes hits across the whole panel, including
            // the gaps around the image.
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(Panel.BackgroundProperty, Brushes.Transparent);
            // Naming the image inside the template makes it findable by name in the button's
            // template, which is how the image can be reached to set its picture.
            var image = new FrameworkElementFactory(typeof(Image), imageName);
            image.SetValue(HeightProperty, 48.0);
            panel.AppendChild(image);
            // Shows the button's `Content` under the 48-high image: the looked-up text, or a
            // literal such as "Français" when `key` is null.
            panel.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            button.Template = new ControlTemplate(typeof(Button)) { VisualTree = panel };
            button.Margin = new Thickness(8);
            if (key != null)
            {
                Text(button, key);
            }
            // Builds the visual tree now instead of at first layout.
            button.ApplyTemplate();
            return button;
        }

        /// <summary>
        /// Gives every large logo the same 120-unit height; its picture is set elsewhere.
        /// </summary>
        private static Image Logo(Image image)
        {
            image.Height = 120;
            return image;
        }

        /// <summary>
        /// The staff's hidden button: an invisible square in the top left corner.
        /// </summary>
        private static Button Corner(Button button)
        {
            // Opacity 0 hides the button yet keeps it hit-testable, unlike Hidden or Collapsed, so
            // a double click on the 80×80 square still arrives.
            button.Opacity = 0;
            button.Width = 80;
            button.Height = 80;
            button.HorizontalAlignment = HorizontalAlignment.Left;
            button.VerticalAlignment = VerticalAlignment.Top;
            return button;
        }

        /// <summary>
        /// The image is the caller's field, so handlers can set its picture later. It is drawn 160
        /// high above the label, and the 12 margin spaces the choices in their row.
        /// </summary>
        private static Button Choice(Button button, Image image, string key)
        {
            image.Height = 160;
            button.Content = Column(image, Text(new TextBlock(), key));
            button.Margin = new Thickness(12);
            return button;
        }

        /// <summary>
        /// A key of a number pad: its Tag is the digit, as the pad's handlers read it.
        /// </summary>
        private static Button Digit(Button button, int digit)
        {
            // The same string serves as `Tag` and label; for example digit 7 gives "7" for both.
            // With 5 columns, keys 0–4 fill the first row and 5–9 the second.
            button.Tag = digit.ToString();
            button.Content = digit.ToString();
            button.MinWidth = 80;
            button.MinHeight = 80;
            return button;
        }

        /// <summary>
        /// An entry field: its title, its input in its border, and its warning (hidden).
        /// </summary>
        private static StackPanel Field(TextBlock title, string key, Border border, Control input, Image warning)
        {
            // The border wraps the input so its brush can mark the field, and the collapsed
            // warning sits to the right of the border.
            border.Child = input;
            border.BorderThickness = new Thickness(1);
            border.SetResourceReference(Border.BorderBrushProperty, "defaultBorderColor");
            border.MinWidth = 120;
            input.MinHeight = 40;
            warning.Height = 24;
            warning.Visibility = Visibility.Collapsed;
            // With a null title only the bordered row remains, which keeps the month and year
            // boxes level beside the day box.
            return Column(title == null ? null : Text(title, key), Row(border, warning));
        }

        /// <summary>
        /// Fixes the switch size only; its look comes from the theme's default style, if any.
        /// </summary>
        private static ToggleButton Toggle(ToggleButton toggle)
        {
            toggle.Width = 60;
            toggle.Height = 30;
            return toggle;
        }

        /// <summary>
        /// A popup or modal: a dimmed layer over the window with its content on a card in the
        /// theme's popup colours, hidden until the code shows it. Returns the card.
        /// </summary>
        private static Border Overlay(Grid overlay, params UIElement[] children)
        {
            // Alpha 0xAA (170 of 255) paints black at about two thirds opacity. Because the
            // overlay has a background, it also catches taps, so controls underneath are out of
            // reach while it shows.
            overlay.Background = new SolidColorBrush(Color.FromArgb(0xAA, 0, 0, 0));
            overlay.Visibility = Visibility.Hidden;
            // Centred in the overlay, the card takes only the size its column of children needs,
            // with 24 of padding.
            var card = new Border
            {
                Padding = new Thickness(24),
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Child = Column(children)
            };
            card.SetResourceReference(Border.BackgroundProperty, "popupBackgroundColor");
            card.SetResourceReference(TextElement.ForegroundProperty, "regularTextColor");
            overlay.Children.Add(card);
            // Returning the card lets a caller restyle it, as the payment modal does with its own
            // colours.
            return card;
        }

        /// <summary>
        /// A screen over the whole window (start, idle, maintenance), its children over each other.
        /// </summary>
        private static void Layer(Grid layer, params UIElement[] children)
        {
            // `Place` returns the layer, so the theme background is chained on. The children share
            // one cell: for example the exit square, added last, lies over the maintenance
            // contents.
            Place(layer, children).SetResourceReference(Panel.BackgroundProperty, "defaultBackgroundColor");
            layer.SetResourceReference(TextElement.ForegroundProperty, "regularTextColor");
            layer.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// A popup that is a panel itself: the panel is the card.
        /// </summary>
        private static StackPanel Card(StackPanel panel)
        {
            // Centred and hidden like an overlay's card, but with no dimming grid around it.
            panel.SetResourceReference(Panel.BackgroundProperty, "popupBackgroundColor");
            panel.SetResourceReference(TextElement.ForegroundProperty, "regularTextColor");
            panel.HorizontalAlignment = HorizontalAlignment.Center;
            panel.VerticalAlignment = VerticalAlignment.Center;
            panel.Visibility = Visibility.Hidden;
            return panel;
        }

        /// <summary>
        /// Lays the popups and modals over the whole window, the last one on top.
        /// </summary>
        private void AddLayers(params FrameworkElement[] layers)
        {
            // Called after the header, menu, page and cart are added, so every layer lies above
            // them. `ModalExit`, added last, covers even the maintenance screens.
            foreach (var layer in layers)
            {
                // Two rows and three columns are all of `MainGrid`'s rows and columns, so each
                // layer covers the full window.
                Grid.SetRowSpan(layer, 2);
                Grid.SetColumnSpan(layer, 3);
                MainGrid.Children.Add(layer);
            }
        }

        /// <summary>
        /// An item template: the item's texts and buttons side by side.
        /// </summary>
        private static DataTemplate ItemTemplate(params FrameworkElementFactory[] parts)
        {
            // Factories describe the tree, and WPF builds a fresh copy for each item, so every
            // item gets its own controls and bindings.
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            foreach (var part in parts)
            {
                panel.AppendChild(part);
            }
            return new DataTemplate { VisualTree = panel };
        }

        private static FrameworkElementFactory ItemText(string path)
        {
            var text = new FrameworkElementFactory(typeof(TextBlock));
            // The path is resolved against the item, since a template's root gets the item as its
            // `DataContext`.
            text.SetBinding(TextBlock.TextProperty, new Binding(path));
            text.SetValue(MarginProperty, new Thickness(4));
            text.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
            return text;
        }

        /// <summary>
        /// A button of an item, the item in its Tag as the handlers read it, showing the text
        /// given or the item's value at path.
        /// </summary>
        private static FrameworkElementFactory ItemButton(RoutedEventHandler click, string text, string path = null)
        {
            var button = new FrameworkElementFactory(typeof(Button));
            // A binding with no path binds to the item itself, so each click handler reads its
            // line, day or value from `Tag`.
            button.SetBinding(TagProperty, new Binding());
            // When `path` is given, `text` is ignored and the button shows the item's value there;
            // for example `AddToCart` buttons show each item's `Name`.
            if (path == null)
            {
                button.SetValue(ContentControl.ContentProperty, text);
            }
            else
            {
                button.SetBinding(ContentControl.ContentProperty, new Binding(path));
            }
            button.SetValue(MinWidthProperty, 48.0);
            button.SetValue(MarginProperty, new Thickness(4));
            // The handler is added to every button built from this factory, so one handler serves
            // all items.
            button.AddHandler(Button.ClickEvent, click);
            return button;
        }

        /// <summary>
        /// A check mark shown while the item's flag at path is true.
        /// </summary>
        private static FrameworkElementFactory ItemMark(string path)
        {
            var mark = new FrameworkElementFactory(typeof(TextBlock));
            mark.SetValue(TextBlock.TextProperty, "✓");
            // `BooleanToVisibilityConverter` turns true into Visible and false into Collapsed, so
            // an unmarked item keeps no space for the ✓.
            mark.SetBinding(VisibilityProperty, new Binding(path) { Converter = new BooleanToVisibilityConverter() });
            mark.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
            return mark;
        }

        #endregion
    }
}
