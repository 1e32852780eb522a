using ElneTro.UI.ViewControl;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace ElneTro.UI.View.Front
{
    public partial class WindowMain : Window
    {
        #region Components
        /// <summary>
        /// Points at the window itself and is set at the start of InitializeComponent, so it is
        /// null until then.
        /// </summary>
        internal WindowMain Accueil;
        /// <summary>
        /// Becomes the whole window content in InitializeComponent, replacing anything set earlier.
        /// </summary>
        internal Grid MainGrid = new Grid();
        internal Image background = new Image();
        internal ImageBrush contentBackground = new ImageBrush();
        internal StackPanel popupStockAlert = new StackPanel();
        internal ItemsControl stockAlertContent = new ItemsControl();
        internal Border LeftMenuContainer = new Border();
        internal Button btnHome = new Button();
        internal TextBlock customerName = new TextBlock();
        internal Button customerButton = new Button();
        internal Button langButton = new Button();
        internal Button flagshipPageButton = new Button();
        internal ContentControl LeftMenu = new ContentControl();
        internal ContentControl contentPage = new ContentControl();
        internal StackPanel compositionActions = new StackPanel();
        internal Button compositionStepPrevious = new Button();
        internal Button compositionStepNext = new Button();
        internal TextBlock compositionStepNextText = new TextBlock();
        internal Grid cartTitle = new Grid();
        internal StackPanel loyaltyReward = new StackPanel();
        internal ItemsControl blockSelectedVoucher = new ItemsControl();
        internal StackPanel btnAllergen = new StackPanel();
        internal Grid cartContent = new Grid();
        internal ListView CartProduct = new ListView();
        internal StackPanel cartActions = new StackPanel();
        internal StackPanel cartReadOnly = new StackPanel();
        internal Grid popupCustomerEmpty = new Grid();
        internal Image logoPopupCustomer = new Image();
        internal Image qrcode = new Image();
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
        /// <summary>
        /// The two opt-in toggles and the terms toggle are separate controls, so each consent is
        /// kept on its own.
        /// </summary>
        internal ToggleButton customerOptinMobile = new ToggleButton();
        internal ToggleButton customerOptinEmail = new ToggleButton();
        internal ToggleButton customerCGU = new ToggleButton();
        internal TextBlock cguText = new TextBlock();
        internal Button cguButton = new Button();
        internal ContentControl customerAddKeyboard = new ContentControl();
        internal Grid ModalTerms = new Grid();
        /// <summary>
        /// Uses the same Wb_LoadCompleted handler as webBrowser and loyaltyRulesBrowser, so that
        /// handler serves all three browsers.
        /// </summary>
        internal WebBrowser WebBrowerTerms = new WebBrowser();
        internal Grid ModalConsumptionChoice = new Grid();
        internal Image backgroundModalConsumption = new Image();
        internal Image logoModalConsumption = new Image();
        internal Image modalConsumptionMode1 = new Image();
        internal Image modalConsumptionMode2 = new Image();
        internal Button bookingButton = new Button();
        internal Image modalConsumptionMode3 = new Image();
        internal Button languageButton = new Button();
        internal Grid popupLang = new Grid();
        internal Button langButtonFR = new Button();
        internal Button langButtonEN = new Button();
        internal Grid modalAds = new Grid();
        internal Frame contentAds = new Frame();
        internal Grid modalAdVideo = new Grid();
        internal MediaElement adVideo = new MediaElement();
        internal Grid modalScreenSaver = new Grid();
        internal Image contentScreenSaver = new Image();
        internal Grid modalMaintenance = new Grid();
        internal Image contentImageMaintenance = new Image();
        internal Frame contentMaintenance = new Frame();
        internal StackPanel contentSimpleMaintenance = new StackPanel();
        internal Image imgLogoBig7 = new Image();
        internal Grid modalMaintenanceVideo = new Grid();
        internal MediaElement maintenanceVideo = new MediaElement();
        internal Grid ModalExit = new Grid();
        /// <summary>
        /// The exit keypad writes its digits into this box, which keeps them masked on screen.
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
        internal TextBlock customWarning = new TextBlock();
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
        internal TextBlock TicketNumber = new TextBlock();
        internal TextBlock MessageOrderSuccess = new TextBlock();
        internal TextBlock MessageOrderSuccessCustom = new TextBlock();
        internal TextBlock ThankYou = new TextBlock();
        internal Grid ModalPaymentPending = new Grid();
        internal Image imgLogoBig2 = new Image();
        internal Image imgPaymentInProgress = new Image();
        internal TextBlock LoadingMessage = new TextBlock();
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
        internal ItemsControl fetchLaterList = new ItemsControl();
        internal Grid popupCartCleanConfirm = new Grid();
        internal Grid modalFidelity = new Grid();
        internal Frame contentFidelity = new Frame();
        internal Grid ModalFidelity = new Grid();
        internal TextBlock modalFidelityText = new TextBlock();
        internal TextBlock fidelityPoolAmount = new TextBlock();
        internal Border FidelityPool = new Border();
        internal ToggleButton fidelityUsePool = new ToggleButton();
        internal StackPanel FidelityUsePoolPanel = new StackPanel();
        /// <summary>
        /// Every change to this text, typed or set by code, raises CashbackAmountUsed_TextChanged.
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
        /// </summary>
        public void InitializeComponent()
        {
            Accueil = this;
            Accueil.MouseDown += Header_MouseDown;
            Content = MainGrid;

            // Header and left menu
            btnHome.MouseDoubleClick += Button_CodeExit_Open;
            btnHome.Click += BtnHome_Click;
            customerButton.Click += CustomerButton_Click;
            langButton.Click += LangButton_Click;
            flagshipPageButton.Click += FlagshipPageButton_Click;
            NewButton(StockAlertButtonClose_Click);

            // Composition and cart
            compositionStepPrevious.Click += CompositionPrevious_Click;
            compositionStepNext.Click += CompositionNext_Click;
            NewButton(Click_Loyalty);
            NewButton(BtnAllergen_Click);
            NewButton(CleanCart);
            NewButton(DisplayConfirm);

            // Customer popups
            NewDoubleClickButton(Button_CodeExit_Open);
            NewButton(PopupCustomerEmpty_Close);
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
            NewButton(CustomerCancel_Click);
            NewButton(CustomerAdd_Click);
            WebBrowerTerms.LoadCompleted += Wb_LoadCompleted;
            NewButton(CloseTerms_Click);

            // Consumption mode and language
            NewDoubleClickButton(Button_CodeExit_Open);
            NewButton(ModeChoice);
            NewButton(ModeChoice);
            bookingButton.Click += ModeChoice;
            languageButton.Click += LangButton_Click;
            langButtonFR.Click += LangSwitch_Click;
            langButtonEN.Click += LangSwitch_Click;
            NewButton(LangButtonClose_Click);

            // Maintenance and exit code
            NewDoubleClickButton(Button_CodeExit_Open);
            NewDoubleClickButton(Button_CodeExit_Open);
            for (int digit = 0; digit < 10; digit++)
            {
                NewButton(Button_CodeExit_Number);
            }
            NewButton(Button_CodeExit_Back);
            NewButton(Button_CodeExit_Confirm);
            NewButton(Button_CodeExit_Close);

            // Product popups
            NewButton(GroupedProductClose_Click);
            NewButton(ReplacementClose_Click);
            NewButton(CustomButtonClose_Click);
            NewButton(CustomButtonConfirm_Click);
            NewButton(DisplayConfirm);
            NewButton(AllergenButtonClose_Click);
            NewButton(DescButtonClose_Click);
            webBrowser.LoadCompleted += Wb_LoadCompleted;
            NewButton(DescButtonClose_Click);
            NewButton(FrozenButtonClose_Click);
            NewButton(RestrictedButtonClose_Click);
            NewButton(PopupMenuMinQuantity_Close);
            NewButton(PopupMenuMinExtraQuantity_Close);

            // Payment
            NewButton(OrderSuccessClose);
            NewButton(CloseConfirm);
            btnPaymentTerminal.Click += OrderStart;
            btnPaymentCash.Click += OrderStart;

            // Delivery
            NewButton(DeliveryClose);
            NewButton(DeliveryWeekPrevious);
            NewButton(DeliveryWeekNext);
            NewButton(DeliveryConfirm);
            NewButton(CancelTimePicker_Click);
            NewButton(TimePickerConfirmHour_Click);
            NewButton(DeliveryContactClose);
            deliveryNameBorder.PreviewMouseDown += DeliveryContactName_MouseDown;
            deliveryContactName.PreviewMouseDown += DeliveryContactName_MouseDown;
            deliveryPhoneBorder.PreviewMouseDown += DeliveryContactNumber_MouseDown;
            deliveryContactPhone.PreviewMouseDown += DeliveryContactNumber_MouseDown;
            NewButton(DeliveryContactConfirm);

            // Table number
            NewButton(Trestle_Close);
            for (int digit = 0; digit < 10; digit++)
            {
                NewButton(Trestle_Number);
            }
            NewButton(Trestle_Back);
            NewButton(Trestle_Confirm);

            // Fetch later and cart cleaning
            NewButton(FetchLater_Close);
            NewButton(FetchLater_Confirm);
            NewButton(CleanCartConfirm);
            NewButton(CleanCartCancel);

            // Fidelity
            NewButton(FidelityUsePool_Confirm);
            NewButton(FidelityUsePool_Cancel);
            cashbackAmountUsed.TextChanged += CashbackAmountUsed_TextChanged;
            NewButton(LoyaltyRules_Click);
            loyaltyRulesBrowser.LoadCompleted += Wb_LoadCompleted;
            NewButton(ModalFidelityCancel);
            NewButton(ModalFidelityConfirm);
        }

        /// <summary>
        /// Creates a fresh Button whose only handler is click, and returns it.
        /// </summary>
        private static Button NewButton(RoutedEventHandler click)
        {
            var button = new Button();
            // Subscribing adds to the existing handler list, so passing the same delegate twice
            // would run it twice on each click.
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Same as NewButton, but the button reacts to a double click instead of Click.
        /// </summary>
        private static Button NewDoubleClickButton(System.Windows.Input.MouseButtonEventHandler doubleClick)
        {
            var button = new Button();
            // MouseDoubleClick is raised on the second click within the system double-click time.
            // Click still fires on each press in between.
            button.MouseDoubleClick += doubleClick;
            return button;
        }
    }
}
