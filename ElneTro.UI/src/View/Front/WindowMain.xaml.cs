using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Threading;
#if OTHER_VERSION
using ElneTro.UI.Enum;
using ElneTro.UI.Singleton;
using ElneTro.UI.View.Mobile;
using ElneTro.UI.View.QR;
#endif
using QRCoder;
using Newtonsoft.Json;

namespace ElneTro.UI.View.Front
{
    /// <summary>
    /// Logique d'interaction pour WindowMain.xaml
    /// </summary>
    public partial class WindowMain : Window
    {
        // The page events, called as delegates by the window and its pages (WindowMain.Startup, .Cart, .Popups, .DeliveryContact).
        public delegate void EventLang();
        public delegate void EventCustomSelect(ViewModel.CustomValue customValue);
        public delegate void EventCustomConfirm();
        public delegate void EventCustomMenuLinkedProduct(ViewModel.Product product);
        public delegate void EventAddToCart(ViewModel.Product product);
        public delegate void EventCompositionNext();
        public delegate void EventCompositionPrevious();
        public delegate void EventUpdateCart();

        ////////////////
        // Attributes //
        ////////////////

        #region Attributes

        public ViewModel.Cart cart;
        private readonly Common.Param _param;
        private readonly Common.LocalConfig _config;

        // Background workers
        internal readonly BackgroundWorker backgroundWorkerPayment;
        internal readonly BackgroundWorker backgroundWorkerInit;
        internal readonly BackgroundWorker backgroundWorkerRepository;

        // Update time
        private readonly decimal _repositoryUpdateTime;

        // Events
        public EventLang _eventLang;
        public EventCustomSelect _eventCustomSelect;
        public EventCustomConfirm _eventCustomConfirm;
        public EventCustomMenuLinkedProduct _eventCustomMenuLinkedProduct; //Menu from Linked Product
        public EventAddToCart _eventAddToCart;
        public EventCompositionNext _eventCompositionNext;
        public EventCompositionPrevious _eventCompositionPrevious;
        public EventUpdateCart _eventUpdateCart;

        // Timers
        public System.Windows.Threading.DispatcherTimer _timerAds;
        public System.Windows.Threading.DispatcherTimer _timerReset;

        public int _timerAdsIndex;

        #endregion

#if OTHER_VERSION
        // Another version of this window, left out of the build (README): its constructor repeats
        // the one of WindowMain.Startup, and its members use the configuration, API, singleton and
        // animation classes of that version, which this program does not have. The Event* classes
        // below are that version's page events; this one calls the delegates above.

        ////////////////////
        // Initialisation //
        ////////////////////

        #region Init

        // Main constructor of the window

        public WindowMain()
        {
            // The cursor is hidden both on the window and application-wide through
            // Mouse.OverrideCursor. The override also covers any other window this one opens.
            Cursor = Cursors.None;
            Mouse.OverrideCursor = Cursors.None;

            // Checks if the app is on a device that allows the use of out of the box React-Web Viewer
            Common.Utility util = new Common.Utility();
            Licence.HardwareEnum.EnumCPUName sCpuName = util.checkCpuName();
            switch (sCpuName)
            {
                case Licence.HardwareEnum.EnumCPUName.J1900:
                case Licence.HardwareEnum.EnumCPUName.MIN1250:
                case Licence.HardwareEnum.EnumCPUName.A4_9120e:
                case Licence.HardwareEnum.EnumCPUName.Celeron_3965U:
                case Licence.HardwareEnum.EnumCPUName.CeleronN2930:
                case Licence.HardwareEnum.EnumCPUName.J1900N:
                case Licence.HardwareEnum.EnumCPUName.J2900:
                case Licence.HardwareEnum.EnumCPUName.J3160:
                case Licence.HardwareEnum.EnumCPUName.N2930:
                case Licence.HardwareEnum.EnumCPUName.N2940:
                case Licence.HardwareEnum.EnumCPUName.N3050:
                case Licence.HardwareEnum.EnumCPUName.N3060:
                case Licence.HardwareEnum.EnumCPUName.N3160:
                case Licence.HardwareEnum.EnumCPUName.N3160Reborn:
                case Licence.HardwareEnum.EnumCPUName.N3350:
                case Licence.HardwareEnum.EnumCPUName.N3350Celeron:
                case Licence.HardwareEnum.EnumCPUName.N3350Pentium:
                case Licence.HardwareEnum.EnumCPUName.N3350Reborn:
                case Licence.HardwareEnum.EnumCPUName.N3450:
                case Licence.HardwareEnum.EnumCPUName.N4200:
                case Licence.HardwareEnum.EnumCPUName.N5000:
                case Licence.HardwareEnum.EnumCPUName.N5005:
                case Licence.HardwareEnum.EnumCPUName.N5100:
                    // AppDomain data is visible to all code in the process. Every CPU listed here
                    // sets REACT_LEGACY to true; any other CPU leaves it unset.
                    AppDomain.CurrentDomain.SetData("REACT_LEGACY", true);
                    break;
                default:
                    break;
            }

            // Get Settings from parameters xml
            this._param = (new Common.Config()).getParam();

            // Get Settings from deviceconfig xml
            this._config = new Common.Config().getDeviceConfig(this._param);

            // Get Settings from Login xml
            Common.Config oConfig = new Common.Config();
            this._param.licence = oConfig.getLicenceLogin();
            if (oConfig.ContainsKey("pcidsstype"))
            {
                // The value is lower-cased so that later comparisons can ignore the case in the
                // file.
                this._param.pcidsstype = oConfig.getValue<string>("pcidsstype").ToLower();
            }
            else
            {
                // The empty string means "not set at login level", and the value from
                // getDeviceConfig applies.
                this._param.pcidsstype = ""; //inherit device setting, from previous getDeviceConfig
            }

            // Get Settings from US xml
            ModelXml.IndividualUsConfig us = new Common.Config().getUsConfig();
            _param.timerRandom = us._TimerRandom.TimerRandom1;

            // Exceptions not handled on the dispatcher are logged together with the parameters
            // loaded above. _param must therefore be assigned before this handler can fire.
            Dispatcher.UnhandledException +=
                (x, y) => API.LogService.LogDispatcher(_param, x, y,
                    "", "");

            _repositoryUpdateTime = Convert.ToDecimal(_param.appsettings.repositoryUpdateTime);
            cart = new ViewModel.Cart();
            // The window binds to the cart, so bindings in XAML resolve against this
            // ViewModel.Cart instance.
            DataContext = cart;

            // Set background workers
            backgroundWorkerPayment = new System.ComponentModel.BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };
            // Progress 1 shows the payment modal, and progress 2 closes the session. Any other
            // value is ignored by the handler.
            backgroundWorkerPayment.DoWork +=
                new DoWorkEventHandler(backgroundWorkerPayment_DoWork);
            backgroundWorkerPayment.ProgressChanged +=
                new ProgressChangedEventHandler(backgroundWorkerPayment_Progress);
            backgroundWorkerPayment.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(backgroundWorkerPayment_Midprogress);
            backgroundWorkerInit = new System.ComponentModel.BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };
            backgroundWorkerInit.DoWork +=
                new DoWorkEventHandler(backgroundWorkerInit_DoWork);
            backgroundWorkerInit.ProgressChanged +=
                new ProgressChangedEventHandler(backgroundWorkerInit_Progress);
            backgroundWorkerInit.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(backgroundWorkerInit_Midprogress);
            // Both completion handlers run, on the UI thread, in the order they are subscribed
            // here. backgroundWorkerInit_Midprogress therefore always sees the result before
            // backgroundWorkerInit_Midprogress2.
            backgroundWorkerInit.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(backgroundWorkerInit_Midprogress2);
            backgroundWorkerRepository = new System.ComponentModel.BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };
            backgroundWorkerRepository.DoWork +=
                new DoWorkEventHandler(backgroundWorkerRepository_DoWork);

            backgroundWorkerRepository.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(backgroundWorkerRepository_Midprogress);

            // Startup checktype is for legal certificate for market localization
            this.Loaded += (s, e) =>
            {
                // Match returns a delegate that is invoked straight away by the trailing ().
                // Because of the ?. chain, a null market or Checktype skips both the Match call
                // and the invocation, so markets without a check type do nothing here.
                _param.market?.Checktype?.Match(new Action(() =>
                {
                }))();
            };

            // Init delegate method for animations
            Animations.homeAnimations();
            Animations.preservationAnimations();
            Animations.sallefreAnimations();
            Animations.modalAnimations();

            // Run init
            Run();
        }

        // Run after window is loaded - Run background workers of window
        public void Run()
        {
            // Named XAML elements such as menuConfirmTitle, customPanel and the modals only exist
            // after InitializeComponent. Nothing above this call in the constructor may touch
            // them, and every line below depends on it.
            InitializeComponent();

            menuConfirmTitle.Text = "";
            loyaltyRulesBrowser.Source = new Uri("about:blank");

            // Disable html scrollbar
            RemoveScrollbar(customPanel, webBrowser);

            // Load autoupdater
            updateUtility();

            progress_init.IsIndeterminate = true;
            _listCartProduct = new List<ViewModel.CartProduct>();

            _timerAds = new DispatcherTimer();
            // adsChangeFrequency and the reset timeout are both read in seconds. For example, a
            // value of 10 rotates the adverts every 10 s.
            _timerAds.Interval = TimeSpan.FromSeconds(_param.adsChangeFrequency);
            _timerAds.Tick += new EventHandler(ads_Tick);

            _timerReset = new DispatcherTimer();
            _timerReset.Interval = TimeSpan.FromSeconds(_config.timerToResetInitPageValue());
            _timerReset.Tick += new EventHandler(logout_Maintenance);

            if (_param.appsettings.forceEcoMode.MoveToAdvert)
            {
                this.KeepAlive = false;
            }

            // To force, go to LEFT corner
            this.Left = 0;
            this.Top = 0;
            // The window is placed at the top-left corner with a 1080 x 1920 portrait size before
            // it is maximised, so restoring the window keeps the kiosk layout.
            this.Width = 1080;
            this.Height = 1920;
            this.WindowState = WindowState.Maximized;

            // Set background for liberté égalité fraternité for market localization
            _param.market?.Background?.Match(new Action(() =>
            {
                // The flag background replaces the default only for markets that define
                // Background.
                background.Source = ViewModel.Image.createImageFromBytes(Properties.Resources.leflag_1080);
            }))();

            // Initialise workers and app
            visibilityManager.hideContentPages();
            // The content pages are hidden before bootstrap starts the workers, so no page shows
            // data before it has loaded.
            bootstrap();
        }

        #endregion

        ////////////
        // Events //
        ////////////

        #region Events

        // Language
        public class EventLang : Event
        {
            private WindowMain window_;

            public EventLang(WindowMain window)
            {
                window_ = window;
            }

            public void ExecuteEvent(System.Windows.Controls.Button noParam)
            {
                // Change language
                window_._languageSingleton.changeLanguage();
                window_.reInitButtonsContent();

                // Reset menu composition
                window_.resetMenuComposition();
                window_.loadCategories();

                // Update allergens
                window_.createAllergenFromTranslation();
            }
        }

        // Custom Select
        public class EventCustomSelect : Event
        {
            private WindowMain window_;

            public EventCustomSelect(WindowMain window)
            {
                window_ = window;
            }

            public void ExecuteEvent(ViewModel.CustomContent object1, ViewModel.CustomSelect object2)
            {
                // Change selected value of the custom
                window_._customizationSingleton.updateSelectedCustom(object1, object2);

                // Update custom based on custom availability
                window_._customizationSingleton.updateAvailabilityCustoms(object1);

                // Update cart content
                window_._updateCartSingleton.updateCartContent();

                // Create the linked product
                window_._itemSelectedSingleton.addLinkedProduct(object1);

                // Update content
                Thread threadCustomSelect = new Thread(window_.updatePriceAndCustomRules);
                // updatePriceAndCustomRules runs on a new thread, so the selection, cart update
                // and linked product steps above finish on the UI thread before any price or rule
                // recalculation starts.
                threadCustomSelect.Start();
            }
        }

        // Custom confirm
        public class EventCustomConfirm : Event
        {
            private WindowMain window_;

            public EventCustomConfirm(WindowMain window)
            {
                window_ = window;
            }

            // Replacement
            public void ExecuteEvent(ViewModel.Replacement noParam)
            {
                // If replacement, check the replacement limit
                bool hasReplacementReachedLimit = window_._customizationRuleSingleton.hasReplacementReachedLimit();

                // If replacement limit is not reached
                if (!hasReplacementReachedLimit)
                {
                    window_._productRulesCheckSingleton.checkCompositionProductQuantityValid();
                    window_._presenterSingleton.initReplacementPopup(
                        window_._itemSelectedSingleton._selectedMenu.replacement,
                        window_._itemSelectedSingleton._selectedProduct
                    );
                }
            }

            // Custom Product
            public void ExecuteEvent(ViewModel.CustomProduct noParam)
            {
                window_._productRulesCheckSingleton.checkCompositionProductQuantityValid();
                window_._presenterSingleton.initCustomPopup();
            }

            // Semi Custom Product
            public void ExecuteEvent(ViewModel.SemiCustomProduct noParam)
            {
                window_._productRulesCheckSingleton.checkCompositionProductQuantityValid();
                window_._presenterSingleton.initCustomPopup();
            }

            // Composition Product
            public void ExecuteEvent(ViewModel.CompositionSemiCustomProduct noParam)
            {
                window_._productRulesCheckSingleton.checkCompositionProductQuantityValid();
                window_._presenterSingleton.initCustomPopup();
            }
        }

        // Menu Linked Product
        public class EventCustomMenuLinkedProduct : Event
        {
            private WindowMain window_;

            public EventCustomMenuLinkedProduct(WindowMain window)
            {
                window_ = window;
            }

            public void ExecuteEvent(ViewModel.LinkedProduct object1)
            {
                // MenuLinkedProduct Already show popup : arret execution
                if (window_.popupMenuConfirm.Visibility == Visibility.Visible)
                {
                    // This returns early when the menu confirmation popup is already visible, so
                    // the same popup is never opened twice.
                    return; // Afficher deja la popup menu => end
                }

                // Special Case : C'est pas les meme menu lié
                bool sameContext = window_._itemSelectedSingleton.checkSameLinkedMenuContext(object1);
                // When the linked product belongs to a different menu context, nothing is
                // confirmed. The cart reboot timer is started instead.
                if (sameContext == false)
                {
                    window_.timeRebootCart();
                    return;
                }

                // MenuLinkedProduct Clone
                try
                {
                    // Si le Menu n'a pas encore été mis dans le panier
                    bool addedToCart = window_._listCartProductSingleton.checkProductMenuRelationAddedToCart(window_._itemSelectedSingleton._selectedMenu);

                    // Menu is ready, mais n'a pas encore été mis dans le panier
                    addedToCart = window_._itemSelectedSingleton._selectedMenu.menuReadyStatus == (int)Enum.ProductEnum.ProductStatus.READY && addedToCart == false
                            ? object1.productMiniLinkedProduct.productId == window_._itemSelectedSingleton._selectedMenu.product.productId
                                ? true
                                : false
                            : addedToCart;

                    // The confirmation popup opens only for a menu that counts as added and a
                    // linked product whose status is not SOLDOUT_INSTANT.
                    bool linkedProductStatusOk = (addedToCart == true && object1.productLinkedStatus != (int)Enum.ProductEnum.ProductStatus.SOLDOUT_INSTANT);
                    if (linkedProductStatusOk)
                    {
                        window_._presenterSingleton.initMenuConfirmPopup(object1);
                    }
                }
                catch (Exception e)
                {
                    // Not an Error
                    // No product linked to menu
                }
            }
        }

        public void timeRebootCart()
        {
            // Si le produit n'a pas deja un reboot en cours
            this._cartSingleton._cartRebootStart = DateTime.Now;
            _timerReset.Start();
        }

        // Add to cart
        public class EventAddToCart : Event
        {
            private WindowMain window_;

            public EventAddToCart(WindowMain window)
            {
                window_ = window;
            }

            // Semi custom product
            public void ExecuteEvent(ViewModel.SemiCustomProduct noParam)
            {
                // Add to cart
                window_.addProductToCart(
                    product: noParam,
                    hasOption: true);
            }

            // Composition product
            public void ExecuteEvent(ViewModel.CompositionSemiCustomProduct noParam)
            {
                // Add to cart
                window_.addMenuToCart(window_._itemSelectedSingleton._selectedMenu);
            }

            // Custom product
            public void ExecuteEvent(ViewModel.CustomProduct noParam)
            {
                // Add to cart
                window_.addProductToCart(
                    product: noParam,
                    hasOption: true);
            }

            // Replacement
            public void ExecuteEvent(ViewModel.Replacement noParam)
            {
                // Add to cart
                window_.addProductToCart(
                    product: noParam,
                    hasOption: true);
            }
        }

        // Composition Next
        public class EventCompositionNext : Event
        {
            private WindowMain window_;

            public EventCompositionNext(WindowMain window)
            {
                window_ = window;
            }

            public void ExecuteEvent(System.Windows.Controls.Button noParam)
            {
                window_._productRulesCheckSingleton.checkCompositionProductQuantityValid();
                window_._productRulesCheckSingleton.checkNextMenuStep();
            }
        }

        // Composition Previous
        public class EventCompositionPrevious : Event
        {
            private WindowMain window_;

            public EventCompositionPrevious(WindowMain window)
            {
                window_ = window;
            }

            public void ExecuteEvent(System.Windows.Controls.Button noParam)
            {
                window_._productRulesCheckSingleton.checkCompositionProductQuantityValid();
                window_._productRulesCheckSingleton.checkPreviousMenuStep();
            }
        }

        // Update cart
        public class EventUpdateCart : Event
        {
            private WindowMain window_;

            public EventUpdateCart(WindowMain window)
            {
                window_ = window;
            }

            // Cart Product
            public void ExecuteEvent(ViewModel.CartProduct cartProduct)
            {
                // Select Product
                window_._itemSelectedSingleton.selectCartProduct(cartProduct);
                // The counters are reset before being initialised again, so that no quantities or
                // category positions are carried over from the previously selected product.
                window_._compositionCounterSingleton.resetCompositionQuantityCounter();
                window_._compositionCurrentCategoryIndexSingleton.resetCompositionSelectionCounter();
                window_._compositionCurrentCategoryIndexSingleton.initCompositionSelectionCounter();

                // The cart is updated first, so that the popup or composition panel opened below
                // shows the selected product's current state.
                window_._updateCartSingleton.updateCart(cartProduct);

                if (cartProduct.productType == Enum.ProductEnum.ProductType.SEMI_CUSTOM)
                {
                    // Select Semi Custom
                    if (cartProduct.haveCustomisation)
                    {
                        window_._updateCartSingleton.updateCustomSelection(cartProduct);
                    }
                    window_._settingDataSingleton.manageRulesCategoryCheck();
                    // The custom popup opens only when the composition quantities are valid.
                    bool exitcheckCompositionProductQuantityValid = window_._productRulesCheckSingleton.checkCompositionProductQuantityValid();
                    if (exitcheckCompositionProductQuantityValid == true)
                    {
                        window_._initializePopupComponentSingleton.initCustomPopup();
                    }
                }
                else if (cartProduct.productType == Enum.ProductEnum.ProductType.COMPOSITION)
                {
                    // For a composition, the panel is initialised before the cart item fills it.
                    window_._initializePopupComponentSingleton.initCompositionPanel();
                    window_._cartSingleton.fillCartItem(cartProduct);
                }
                else
                {
                    // Select Simple
                    if (cartProduct.haveCustomisation)
                    {
                        window_._updateCartSingleton.updateCustomSelection(cartProduct);

                        window_._initializePopupComponentSingleton.initCustomPopup();
                    }
                }
            }
        }

        #endregion

        #region Workers and tasks

        /////////////
        // Workers //
        /////////////

        // Payment worker
        // The BackgroundWorker object listens for messages regarding the payment process.
        // The necessary modal will be displayed every time the worker's progress changes.
        private void backgroundWorkerPayment_Progress(object sender, ProgressChangedEventArgs e)
        {
            switch (e.ProgressPercentage)
            {
                case 1:
                    showModal(ModalPayment);
                    break;

                // Resources are flushed and the payment modals closed only when the success modal
                // is showing. logout_Manual runs for progress 2 in every case, so the session
                // resets even when payment did not succeed.
                case 2:
                    if (ModalPaymentSuccess.Visibility == Visibility.Visible)
                    {
                        // Flush Resources
                        Database.DataContext.FlushResourcesForNextUsage(Database.DataContext.Instance);

                        hideModal(ModalPaymentSuccess);
                        hideModal(ModalPaymentPending);
                        hideModal(ModalPayment);
                        updateFidelityUsePool();
                    }

                    logout_Manual();
                    break;

                default:
                    break;
            }
        }

        // Payment modal controls
        private void backgroundWorkerPayment_Midprogress(object sender, RunWorkerCompletedEventArgs e)
        {
            // This runs on the UI thread when the payment worker finishes. The pending modal
            // replaces the payment modal only if the payment modal is still visible, so a run that
            // has already closed it does not reopen anything.
            if (ModalPayment.Visibility == Visibility.Visible)
            {
                hideModal(ModalPayment);
                // The normal loading message is restored in place of an error message left over
                // from the last attempt.
                if (LoadingMessageError.Visibility == Visibility.Visible)
                {
                    LoadingMessage.Visibility = Visibility.Visible;
                    LoadingMessageError.Visibility = Visibility.Hidden;
                }
                if (Media.Source != null)
                {
                    // The eco video source is matched by file name. It is reset to its relative
                    // path and stopped, and the loading animation is then driven from a separate
                    // thread.
                    if (Media.Source.LocalPath.Contains("ecoH"))
                    {
                        Media.Source = new Uri("ecoH.mp4", UriKind.Relative);
                        Media.Stop();
                        Thread al = new Thread(this.animationLoadingEcoH);
                        al.Start();
                    }
                    else if (Media.Source.LocalPath.Contains("ecoV"))
                    {
                        Media.Source = new Uri("ecoV.mp4", UriKind.Relative);
                        Media.Stop();
                        Thread al = new Thread(this.animationLoadingEcoV);
                        al.Start();
                    }
                }
                showModal(ModalPaymentPending);
            }
        }

        // Worker for pdv settings update
        private void backgroundWorkerInit_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                Log.Info(" Init : Launch BackgroundWorkerInit");
                // ReportProgress is called from the worker thread, but
                // backgroundWorkerInit_Progress receives the step number (1 to 4) on the UI
                // thread. Only that handler may update the window.
                backgroundWorkerInit.ReportProgress(1);
                if (!_config.init.Offline)
                {
                    this._menu = new API.PosService(_param).getMenu();
                }

                // If "**" license for tablet or other devices, sets the api url adress.
                if (_param.appsettings.licence == "**")
                {
                    this._param.appsettings.apiUrl = _param.licence.api;
                    this._menu = new API.PosService(_param).getMenu();
                }

                Log.Info(" Init : Report Progress 2");
                backgroundWorkerInit.ReportProgress(2);

                // Customers and allergens are fetched only when online and when the services
                // answer. If isServicesAvailable is false, _customer and _allergens stay null, and
                // the checks below make the run fail.
                if (!_config.init.Offline)
                    if (_param.isServicesAvailable())
                    {
                        this._customer = new API.CustomerService(_param).getCustomer();
                        this._allergens = new API.AllergenService(_param).getAllergens();
                    }

                Log.Info(" Init : Report Progress 3");
                backgroundWorkerInit.ReportProgress(3);
                if (this._param == null)
                    throw new InvalidOperationException("backgroundWorkerInit - Parameters could not be loaded");
                // Each failed check throws InvalidOperationException, which the general catch
                // turns into e.Result = false. In offline mode all three checks are skipped, so an
                // offline start can succeed without menu, customer or allergen data.
                if (!_config.init.Offline && this._menu == null)
                    throw new InvalidOperationException("backgroundWorkerInit - Points of Sales Configurations could not be loaded");
                if (!_config.init.Offline && this._customer == null)
                    throw new InvalidOperationException("backgroundWorkerInit - Customer not loaded");
                if (!_config.init.Offline && this._allergens == null)
                    throw new InvalidOperationException("backgroundWorkerInit - Allergens not loaded");
                if (!_config.init.Offline)
                {
                    this._settingDataSingleton.initAllSettingsData();
                }

                Log.Info(" Init : Report Progress 4");
                backgroundWorkerInit.ReportProgress(4);
                // The result is set to true before the last steps run. If copying _productRest or
                // starting the status thread throws, the catch blocks set it back to false.
                e.Result = true;
                if (!_config.init.Offline)
                    this._productRest = _settingDataSingleton._productRest;

                // The payment provider is probed on its own thread so that a slow checkService
                // call does not hold up the init worker's completion. The probe result is only
                // logged and does not affect e.Result.
                Thread ThreadStatusProvider = new Thread(this.Thread_StatusProvider);
                ThreadStatusProvider.Start();
            }
            catch (Common.PosServiceException exception)
            {
                Log.Error("Couldn't connect to PDV ");
                Log.Error(exception.ToString());
                e.Result = false;
            }
            catch (Exception exception)
            {
                Log.Error("Error in getting Point of Sales settings");
                Log.Error(exception.ToString());
                if (exception.InnerException != null)
                    Log.Error(exception.InnerException.ToString());
                e.Result = false;
            }
        }

        private void Thread_StatusProvider()
        {
            string sResponse = _defaultsProvider._provider.checkService();

            // "-1" is the value treated as "not responding". Any other response code counts as
            // available and is logged together with the payment base URL.
            if (sResponse == "-1")
            {
                Log.Error("Payment Provider is not responding  " + this._param.getPaymentBaseUrl() + "   Code:" + sResponse);
            }
            else
            {
                Log.Info("Payment Provider is OK    Url:" + this._param.getPaymentBaseUrl() + "   Code:" + sResponse);
            }
        }

        #endregion
#endif
    }
}
