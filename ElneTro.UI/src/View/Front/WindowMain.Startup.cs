/*
 * Builds and starts the kiosk's main ordering window. The constructor reads the shared parameter
 * and local config singletons, applies culture, language, design and images from a shared image
 * folder, and shows or hides controls according to string flags. It then wires an ads timer that
 * opens an overlay after idle time, a reset timer that empties the cart, and the payment, init and
 * repository background workers. Any mouse-up or key press postpones both timers. The repository
 * worker polls every 30 seconds and reports codes 100 or 101, which the UI thread turns into the
 * maintenance overlay and the MAINTENANCE parameter that the ads ticks check before showing
 * anything.
 */
using ElneTro.Common;
using ElneTro.UI.Service;
using ElneTro.UI.View.Display;
using ElneTro.UI.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using WpfAnimatedGif;
using XamlAnimatedGif;

namespace ElneTro.UI.View.Front
{
    public partial class WindowMain : Window
    {
        /// <summary>
        /// Counted in 30-second ticks of the repository loop. The integer counter is compared with
        /// 2.5, so the check fires on the third tick (3 &gt;= 2.5), which is every 90 seconds.
        /// </summary>
        private readonly decimal _maintenanceUpdateTime = 2.5M;
        private string _inputCode = string.Empty;

        public WindowMain()
        {
            InitializeComponent();
            _param = Common.Param.Instance;
            _config = LocalConfig.Instance;
            // Also counted in 30-second ticks. The 0.5 default makes the merge run on every tick
            // (1 >= 0.5), a configured 4 means every 2 minutes, and 0 turns the merge off in the
            // DoWork loop.
            _repositoryUpdateTime = _config.RepositoryTimer.HasValue ? _config.RepositoryTimer.Value : 0.5M;

            // With both cash and card-terminal payment disabled no order can be paid, so the
            // window warns the operator and calls Close.
            if (!string.IsNullOrEmpty(_param.PAYMENT_CASH_DISABLED) && _param.PAYMENT_CASH_DISABLED == "1" && !string.IsNullOrEmpty(_param.PAYMENT_TPE_DISABLED) && _param.PAYMENT_TPE_DISABLED == "1")
            {
                MessageBox.Show("Attention, aucun mode de paiement n'est activé, pour le bon fonctionnement de VelmetiaBorne veuillez en activer un dans les paramètres.");
                Close();
            }

            // Set before the language dictionary and design are applied, so number and date
            // formatting on the UI thread follows French rules from here on.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
            SetLanguageDictionary();
            SetCustomDesign();
            ServiceLock.ResetLock();

            // Built with this window's resource dictionary; ParamList is then filled from the
            // parameter service.
            cart = ViewModel.Cart.Instance(Resources);
            cart.ParamList = new ServiceParameter().GetProduct();

            // The display is chosen by DISPLAY_MODE_FRONT converted to a short; the display and
            // the cart together form the binding context for the whole window.
            var context = new WindowContext
            {
                Display = DisplayFactory.Get(Convert.ToInt16(_param.DISPLAY_MODE_FRONT)),
                Cart = cart
            };
            DataContext = context;
            // A local null DataContext stops this block from inheriting the window context, so its
            // bindings stay empty until a voucher context is assigned.
            blockSelectedVoucher.DataContext = null;

            // Ends with a backslash so file names are appended directly. For example, a
            // SharedFolderRoot of D:\share gives D:\share\img\logo-big.png.
            var imagesPath = $@"{_config.SharedFolderRoot}\img\";

            // One decoded bitmap is shared by all the logo Image controls below instead of loading
            // the file once per control.
            var logoBitmap = new BitmapImage(new Uri(string.Format("{0}logo-big.png", imagesPath)));
            imgLogoBig1.Source = logoBitmap;
            imgLogoBig2.Source = logoBitmap;
            imgLogoBig3.Source = logoBitmap;
            imgLogoBig5.Source = logoBitmap;
            imgLogoBig6.Source = logoBitmap;
            imgLogoBig7.Source = logoBitmap;
            logoModalConsumption.Source = logoBitmap;
            imgDeliveryLogo.Source = logoBitmap;
            logoPopupCustomer.Source = logoBitmap;
            logoModalCustomerAdd.Source = logoBitmap;
            imgPaymentInProgress.Source = new BitmapImage(new Uri(string.Format("{0}mode-charging.png", imagesPath)));
            imgDeliveryLogo.Source = new BitmapImage(new Uri(string.Format("{0}logo-big.png", imagesPath)));

            // Names are passed without an extension: LoadCustomImage prefers a .gif, falls back to
            // a .png, and leaves the XAML image when neither exists.
            LoadCustomImage(background, imagesPath + "background");

            // withBitmap routes animated GIFs through the WpfAnimatedGif behaviour instead of
            // XamlAnimatedGif.
            LoadCustomImage(modalConsumptionMode1, imagesPath + "mode-onspot", true);
            LoadCustomImage(modalConsumptionMode2, imagesPath + "mode-takeaway", true);
            LoadCustomImage(modalConsumptionMode3, imagesPath + "mode-booking", true);
            LoadCustomImage(imgPaymentCC1, imagesPath + "payment-cc", true);
            LoadCustomImage(imgPaymentM, imagesPath + "payment-money", true);

            // Only the GIF for the current colour mode is made visible; the other keeps the
            // visibility set in XAML.
            if (!string.IsNullOrEmpty(_param.DARK_MODE) && _param.DARK_MODE == "1")
            {
                qrcodegifDark.Visibility = Visibility.Visible;
            }
            else
            {
                qrcodegifLight.Visibility = Visibility.Visible;
            }

            // Generated with error correction level H and rendered as a vector DrawingImage at 20
            // units per module, so it scales without blurring.
            var qrGenerator = new QRCoder.QRCodeGenerator();
            var qrCodeData = qrGenerator.CreateQrCode("", QRCoder.QRCodeGenerator.ECCLevel.H, false, false, QRCoder.QRCodeGenerator.EciMode.Default, -1);
            var qrCode = new QRCoder.Xaml.XamlQRCode(qrCodeData);
            DrawingImage qrCodeAsXaml = qrCode.GetGraphic(20);
            qrcode.Source = qrCodeAsXaml;

            var windowType = string.Empty;

            // Maps the display size to the lowercase word used in background file names. Any other
            // value leaves the word empty.
            switch (context.Display.SizeType)
            {
                case WindowType.Landscape:
                    windowType = "landscape";
                    break;
                case WindowType.Portrait:
                    windowType = "portrait";
                    break;
                case WindowType.Square:
                    windowType = "square";
                    break;
            }

            var colorMode = "light";

            if (!string.IsNullOrEmpty(_param.DARK_MODE) && _param.DARK_MODE == "1")
            {
                colorMode = "dark";
            }

            // For example, a portrait display in dark mode loads bg-portrait-dark.png. It is
            // loaded without an existence check, unlike the consumption background below.
            contentBackground.ImageSource = new BitmapImage(new Uri($"{imagesPath}bg-{windowType}-{colorMode}.png"));

            // The consumption modal uses its own bg-conso variant when the shared folder provides
            // one, and otherwise reuses the general background.
            if (File.Exists($"{imagesPath}bg-conso-{windowType}-{colorMode}.png"))
            {
                backgroundModalConsumption.Source = new BitmapImage(new Uri($"{imagesPath}bg-conso-{windowType}-{colorMode}.png"));
            }
            else
            {
                backgroundModalConsumption.Source = new BitmapImage(new Uri($"{imagesPath}bg-{windowType}-{colorMode}.png"));
            }

            // A custom.png in the shared folder takes precedence over the image packaged in the
            // application.
            if (File.Exists(string.Format("{0}custom.png", imagesPath)))
            {
                Resources.Add("customImage", new BitmapImage(new Uri(string.Format("{0}custom.png", imagesPath))));
            }
            else
            {
                Resources.Add("customImage", new BitmapImage(new Uri("pack://application:,,,/img/custom.png")));
            }

            LoadLeftMenu(new Menu(this, _param));

            // The allergen button is shown when any allergen product exists; the list is queried
            // again further down to bind it.
            if (new ServiceProduct().GetAllergen().Count > 0)
            {
                btnAllergen.Visibility = Visibility.Visible;
            }

            #region BACKGROUND WORKERS
            // The payment worker can report progress and be cancelled; its handlers are attached
            // here, but it is not started here.
            backgroundWorkerPayment = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            backgroundWorkerPayment.DoWork += new DoWorkEventHandler(Payment_DoWork);
            backgroundWorkerPayment.ProgressChanged += new ProgressChangedEventHandler(Payment_ProgressChanged);
            backgroundWorkerPayment.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Payment_RunWorkerCompleted);

            // Each payment button is collapsed by its own flag, so a kiosk can offer cash only or
            // terminal only.
            if (!string.IsNullOrEmpty(_param.PAYMENT_CASH_DISABLED) && _param.PAYMENT_CASH_DISABLED == "1")
            {
                btnPaymentCash.Visibility = Visibility.Collapsed;
            }

            if (!string.IsNullOrEmpty(_param.PAYMENT_TPE_DISABLED) && _param.PAYMENT_TPE_DISABLED == "1")
            {
                btnPaymentTerminal.Visibility = Visibility.Collapsed;
            }

            if (!string.IsNullOrEmpty(_param.PAYMENT_CASH_DISABLED) && _param.PAYMENT_CASH_DISABLED == "1" && !string.IsNullOrEmpty(_param.PAYMENT_TPE_DISABLED) && _param.PAYMENT_TPE_DISABLED == "1")
            {
                MessageBox.Show("Attention, aucun mode de paiement n'est activé, pour le bon fonctionnement de VelmetiaBorne veuillez en activer un dans les paramètres.");
            }

            // With the language buttons hidden the customer cannot change language, and the reset
            // tick only switches back to French when this flag is "1".
            if (!string.IsNullOrEmpty(_param.LANGUAGE_VISIBILITY) && _param.LANGUAGE_VISIBILITY == "0")
            {
                langButton.Visibility = Visibility.Collapsed;
                languageButton.Visibility = Visibility.Collapsed;
            }

            // The later block compares FLAGSHIP_PRODUCT_PAGE with "1" and sets the button again,
            // so that block decides the final visibility.
            if (!string.IsNullOrEmpty(_param.FLAGSHIP_PRODUCT_PAGE) && _param.FLAGSHIP_PRODUCT_PAGE == "0")
            {
                flagshipPageButton.Visibility = Visibility.Collapsed;
            }

            // High-quality scaling keeps the logos and backgrounds smooth when the bitmaps are
            // resized to a different screen size.
            RenderOptions.SetBitmapScalingMode(imgLogoBig1, BitmapScalingMode.HighQuality);
            RenderOptions.SetBitmapScalingMode(imgLogoBig2, BitmapScalingMode.HighQuality);
            RenderOptions.SetBitmapScalingMode(imgLogoBig3, BitmapScalingMode.HighQuality);
            RenderOptions.SetBitmapScalingMode(imgLogoBig5, BitmapScalingMode.HighQuality);
            RenderOptions.SetBitmapScalingMode(imgLogoBig6, BitmapScalingMode.HighQuality);
            RenderOptions.SetBitmapScalingMode(imgLogoBig7, BitmapScalingMode.HighQuality);
            RenderOptions.SetBitmapScalingMode(logoModalConsumption, BitmapScalingMode.HighQuality);
            RenderOptions.SetBitmapScalingMode(imgPaymentInProgress, BitmapScalingMode.HighQuality);
            RenderOptions.SetBitmapScalingMode(imgDeliveryLogo, BitmapScalingMode.HighQuality);
            RenderOptions.SetBitmapScalingMode(logoPopupCustomer, BitmapScalingMode.HighQuality);
            RenderOptions.SetBitmapScalingMode(backgroundModalConsumption, BitmapScalingMode.HighQuality);
            RenderOptions.SetBitmapScalingMode(contentBackground, BitmapScalingMode.HighQuality);

            #region ADS
            // Ads are set up only when an address is configured, ADS_TIME is a positive number of
            // minutes, and maintenance is off at startup. A null ADS_TIME converts to 0, so no ads
            // are set up.
            if (!string.IsNullOrEmpty(_param.ADS_ADDRESS) && Convert.ToInt32(_param.ADS_TIME) > 0 && Convert.ToInt32(_param.MAINTENANCE) == 0)
            {
                _timerAds = new DispatcherTimer();
                // This is the idle delay. For example, ADS_TIME "3" shows the ad after three
                // minutes without a mouse-up or key press.
                _timerAds.Interval = TimeSpan.FromMinutes(Convert.ToInt32(_param.ADS_TIME));

                // The address is tried in this order: a file: URI, an http or https URL, then a
                // local directory. Any other value sets up no tick handler.
                if (_param.ADS_ADDRESS.Contains("file:"))
                {
                    if (_param.ADS_ADDRESS.Contains("file:///"))
                    {
                        // Normalises three slashes to two before "file:" is stripped to get the
                        // path passed to File.Exists.
                        _param.ADS_ADDRESS = _param.ADS_ADDRESS.Replace("file:///", "file://");
                    }

                    if (File.Exists(_param.ADS_ADDRESS.Replace("file:", "")))
                    {
                        // The size is read from a file with the same name and the extension .html
                        // replaced by .gif. The limit 10485760 is 10 × 1024 × 1024 bytes; above it
                        // the ad is only logged and the timer is never started.
                        FileInfo fi = new FileInfo(_param.ADS_ADDRESS.Replace("file:", "").Replace(".html", ".gif"));

                        if (fi.Length > 10485760)
                        {
                            ServiceLog.Write("File bigger than 10Mo : " + _param.ADS_ADDRESS);
                        }
                        else
                        {
                            // While a payment is pending or maintenance is on, the tick returns
                            // with the timer still running, so it tries again one interval later.
                            // Otherwise it stops the timer, loads the page only on the first show,
                            // drops Topmost so the Ads window can appear above this one, and shows
                            // the Ads window and the overlay.
                            _timerAds.Tick += (a, b) =>
                            {
                                if (PaymentPending())
                                {
                                    return;
                                }

                                if (Convert.ToInt32(_param.MAINTENANCE) == 1)
                                {
                                    return;
                                }

                                _timerAds.Stop();

                                if (contentAds.Source == null)
                                {
                                    contentAds.Source = new Uri(_param.ADS_ADDRESS);
                                }

                                Topmost = false;
                                var ads = new Ads(this);
                                ads.Background = System.Windows.Media.Brushes.Transparent;
                                ads.AllowsTransparency = true;
                                ads.Show();

                                modalAds.Visibility = Visibility.Visible;
                            };

                            _timerAds.Start();
                        }
                    }
                    else
                    {
                        ServiceLog.Write("File not found : " + _param.ADS_ADDRESS);
                    }
                }
                else if (_param.ADS_ADDRESS.Contains("http://") || _param.ADS_ADDRESS.Contains("https://"))
                {
                    // Same sequence as the file: case; the URL is handed directly to the content
                    // control on the first show.
                    _timerAds.Tick += (a, b) =>
                    {
                        if (PaymentPending())
                        {
                            return;
                        }

                        if (Convert.ToInt32(_param.MAINTENANCE) == 1)
                        {
                            return;
                        }

                        _timerAds.Stop();

                        if (contentAds.Source == null)
                        {
                            contentAds.Source = new Uri(_param.ADS_ADDRESS);
                        }

                        Topmost = false;
                        var ads = new Ads(this);
                        ads.Background = System.Windows.Media.Brushes.Transparent;
                        ads.AllowsTransparency = true;
                        ads.Show();

                        modalAds.Visibility = Visibility.Visible;
                    };

                    _timerAds.Start();
                }
                else if (Directory.Exists(_param.ADS_ADDRESS))
                {
                    // Subfolders are searched too. Videos take priority over images, and images
                    // over HTML pages; only one kind is used.
                    var imageList = Directory.EnumerateFiles(_param.ADS_ADDRESS, "*.png", SearchOption.AllDirectories).ToList();
                    var videoList = Directory.EnumerateFiles(_param.ADS_ADDRESS, "*.mp4", SearchOption.AllDirectories).ToList();
                    var htmlList = Directory.EnumerateFiles(_param.ADS_ADDRESS, "*.html", SearchOption.AllDirectories).ToList();

                    if (videoList != null && videoList.Count > 0)
                    {
                        // Only the first video found is played. Media_Ended, attached near the end
                        // of the constructor, handles the end of playback.
                        _timerAds.Tick += (a, b) =>
                        {
                            if (PaymentPending())
                            {
                                return;
                            }

                            if (Convert.ToInt32(_param.MAINTENANCE) == 1)
                            {
                                return;
                            }

                            _timerAds.Stop();

                            if (adVideo.Source == null)
                            {
                                adVideo.Source = new Uri(videoList.First());
                            }

                            Topmost = false;
                            adVideo.Play();
                            var ads = new Ads(this);
                            ads.Background = System.Windows.Media.Brushes.Transparent;
                            ads.AllowsTransparency = true;
                            ads.Show();

                            modalAdVideo.Visibility = Visibility.Visible;
                        };

                        _timerAds.Start();
                    }
                    else if (imageList != null && imageList.Count > 0)
                    {
                        // Slideshow mode: the first tick opens the Ads window and shortens the
                        // interval to 10 seconds, and every tick shows the next image and restarts
                        // the timer, so it keeps cycling.
                        _timerAds.Tick += (a, b) =>
                        {
                            if (PaymentPending())
                            {
                                return;
                            }

                            if (Convert.ToInt32(_param.MAINTENANCE) == 1)
                            {
                                return;
                            }

                            if (imageList.Count > 0)
                            {
                                _timerAds.Stop();

                                // A hidden screen saver means the slideshow is not showing yet
                                // (the Ads window's click hides it), so the Ads window opens once.
                                if (modalScreenSaver.Visibility != Visibility.Visible)
                                {
                                    // Input resets this back to ADS_TIME minutes in
                                    // Current_PostProcessInput, so the slideshow only runs at
                                    // 10-second steps while nobody touches the screen.
                                    _timerAds.Interval = TimeSpan.FromSeconds(10);
                                    Topmost = false;

                                    var ads = new Ads(this);
                                    ads.Background = System.Windows.Media.Brushes.Transparent;
                                    ads.AllowsTransparency = true;
                                    ads.Show();
                                }

                                // The source is cleared before the new frame is decoded. OnLoad
                                // reads the whole image when the frame is created.
                                contentScreenSaver.Source = null;
                                var st = new FileStream(imageList[_timerAdsIndex], FileMode.Open, FileAccess.Read);
                                contentScreenSaver.Source = BitmapFrame.Create(st, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                                // The index wraps at the end of the list. With three images it
                                // goes 0, 1, 2, 0, and it persists across ticks in the field.
                                _timerAdsIndex = _timerAdsIndex >= imageList.Count - 1 ? 0 : _timerAdsIndex + 1;

                                modalScreenSaver.Visibility = Visibility.Visible;
                                _timerAds.Start();
                            }
                        };

                        _timerAds.Start();
                    }
                    else if (htmlList != null && htmlList.Count > 0)
                    {
                        // Only the first HTML page found is shown, using the same overlay as
                        // address-based ads.
                        _timerAds.Tick += (a, b) =>
                        {
                            if (PaymentPending())
                            {
                                return;
                            }

                            if (Convert.ToInt32(_param.MAINTENANCE) == 1)
                            {
                                return;
                            }

                            _timerAds.Stop();

                            if (contentAds.Source == null)
                            {
                                contentAds.Source = new Uri(htmlList.First());
                            }

                            Topmost = false;
                            var ads = new Ads(this);
                            ads.Background = System.Windows.Media.Brushes.Transparent;
                            ads.AllowsTransparency = true;
                            ads.Show();

                            modalAds.Visibility = Visibility.Visible;
                        };

                        _timerAds.Start();
                    }
                }
            }
            #endregion

            #region RESET
            // Runs only for a positive RESET_TIME in minutes.
            if (!string.IsNullOrEmpty(_param.RESET_TIME) && Convert.ToInt32(_param.RESET_TIME) > 0)
            {
                _timerReset = new DispatcherTimer();
                _timerReset.Interval = TimeSpan.FromMinutes(Convert.ToInt32(_param.RESET_TIME));
                // The tick stops the timer and always restarts it, so resets repeat every
                // interval. During a pending payment nothing is cleared, and the next attempt
                // comes one full interval later.
                _timerReset.Tick += (a, b) =>
                    {
                        _timerReset.Stop();

                        if (!PaymentPending())
                        {
                            // Releases the lock held on the current customer's card before the
                            // customer is dropped, using the customer reference.
                            if (cart.Customer != null)
                            {
                                ServiceLock.Unlock(LockType.Card, cart.Customer.Reference);
                            }

                            cart.Clear();
                            ResetFidelity();
                            cart.Customer = null;

                            customerName.Text = null;
                            customerName.Visibility = Visibility.Collapsed;

                            if (!string.IsNullOrEmpty(_param.LANGUAGE_VISIBILITY) && _param.LANGUAGE_VISIBILITY == "1")
                            {
                                LangSwitch("fr-FR");
                            }

                            // Done after the cart, loyalty state, customer and language are reset,
                            // so the home screen opens on a fresh session.
                            GoToHome(true);
                        }

                        _timerReset.Start();
                    };

                _timerReset.Start();
            }
            #endregion

            // Hooks input for the whole application, not just this window, so input in any window
            // delays the ads and reset timers.
            InputManager.Current.PostProcessInput += new ProcessInputEventHandler(Current_PostProcessInput);

            // These flags must equal "1" exactly; null or any other value leaves the feature
            // collapsed.
            if (_param.CUSTOMER_MANAGEMENT == "1")
            {
                customerButton.Visibility = Visibility.Visible;
                popupCustomerEmpty.Visibility = Visibility.Visible;
            }
            else
            {
                customerButton.Visibility = Visibility.Collapsed;
            }
            if (_param.LOYALTY_CUSTOMER_ADD == "1")
            {
                loyaltyCreateAccount.Visibility = Visibility.Visible;
            }
            else
            {
                loyaltyCreateAccount.Visibility = Visibility.Collapsed;
            }
            if (_param.FLAGSHIP_PRODUCT_PAGE == "1")
            {
                flagshipPageButton.Visibility = Visibility.Visible;
            }
            else
            {
                flagshipPageButton.Visibility = Visibility.Collapsed;
            }
            // A window-level preview handler receives key presses before the focused child control
            // handles them.
            PreviewKeyDown += new KeyEventHandler(Scan_PreviewKeyDown);

            // The init worker starts at once; its progress and completion handlers run on the UI
            // thread because the worker is created there.
            backgroundWorkerInit = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            backgroundWorkerInit.DoWork += new DoWorkEventHandler(Init_DoWork);
            backgroundWorkerInit.ProgressChanged += new ProgressChangedEventHandler(Init_ProgressChanged);
            backgroundWorkerInit.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Init_RunWorkerCompleted);
            backgroundWorkerInit.RunWorkerAsync();

            // The repository worker has no completion handler. It loops until cancelled and
            // reports only through ProgressChanged.
            backgroundWorkerRepository = new BackgroundWorker { WorkerSupportsCancellation = true, WorkerReportsProgress = true };
            backgroundWorkerRepository.DoWork += new DoWorkEventHandler(BackgroundWorkerRepository_DoWork);
            backgroundWorkerRepository.ProgressChanged += new ProgressChangedEventHandler(BackgroundWorkerRepository_ProgressChanged);
            backgroundWorkerRepository.RunWorkerAsync();
            #endregion

            // The consumption choice modal opens at start only when the option is on and the cart
            // holds no products. The booking button inside it is also gated by PREPARATION_TIME.
            if (_param.CONSUMPTION_CHOICE == "1" && cart.ProductList.Count == 0)
            {
                ModalConsumptionChoice.Visibility = Visibility.Visible;

                if (_param.PREPARATION_TIME == "1")
                {
                    bookingButton.Visibility = Visibility.Visible;
                }
            }

            adVideo.MediaEnded += Media_Ended;
            // The consumption choice ends with the window: the management window shows base prices.
            Closed += (sender, e) => FrontParam.ConsumptionChoice = null;

            // Fetched a second time to bind the list. An empty or null result hides the button
            // that was shown earlier.
            List<ElneTro.UI.ViewModel.Product> allergenList = new ServiceProduct().GetAllergen();

            if (allergenList != null && allergenList.Count > 0)
            {
                allergenContent.ItemsSource = allergenList;
            }
            else
            {
                btnAllergen.Visibility = Visibility.Collapsed;
            }

            // An empty custom message in the local config keeps the default success text;
            // otherwise the custom text replaces it.
            if (string.IsNullOrEmpty(LocalConfig.Instance.MessageOrderSuccess))
            {
                MessageOrderSuccess.Visibility = Visibility.Visible;
                MessageOrderSuccessCustom.Visibility = Visibility.Collapsed;
            }
            else
            {
                MessageOrderSuccess.Visibility = Visibility.Collapsed;
                MessageOrderSuccessCustom.Visibility = Visibility.Visible;
                MessageOrderSuccessCustom.Text = LocalConfig.Instance.MessageOrderSuccess;
            }

            // The resource key depends on TRESTLE_BIPPER being exactly "1"; any other value
            // selects the plain trestle text.
            TextBlock_TrestleText1.Text = _param.TRESTLE_BIPPER == "1" ? Resources["trestleBipperWrite1"].ToString() : Resources["trestleWrite1"].ToString();
        }

        #region MODIFIED
        /// <summary>
        /// path has no extension. A .gif wins over a .png. GIFs go either to WpfAnimatedGif through
        /// a BitmapImage when withBitmap is set, or to XamlAnimatedGif by URI. A PNG is set as a
        /// plain source with high-quality scaling, and with neither file present the image is left
        /// unchanged.
        /// </summary>
        private void LoadCustomImage(Image image, string path, bool withBitmap = false)
        {
            if (File.Exists(path + ".gif"))
            {
                if (withBitmap)
                {
                    var img = new BitmapImage();
                    img.BeginInit();
                    img.UriSource = new Uri(path + ".gif");
                    img.EndInit();

                    ImageBehavior.SetAnimatedSource(image, img);
                }
                else
                {
                    AnimationBehavior.SetSourceUri(image, new Uri(path + ".gif"));
                }
            }
            else if (File.Exists(path + ".png"))
            {
                image.Source = new BitmapImage(new Uri(path + ".png"));
                RenderOptions.SetBitmapScalingMode(image, BitmapScalingMode.HighQuality);
            }
        }

        #endregion
        #region BACKGROUND WORKERS

        #region REPOSITORY
        /// <summary>
        /// Raised on the UI thread by the repository worker: 100 means maintenance is active and
        /// 101 means it is not. Both codes arrive every 90 seconds while the state holds, so
        /// sources are assigned only when empty, which avoids reloading a page that is already
        /// showing.
        /// </summary>
        private void BackgroundWorkerRepository_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            switch (e.ProgressPercentage)
            {
                case 100:
                    // The default image depends on the display mode. For example,
                    // DISPLAY_MODE_FRONT "2" gives \img\maintenance-landscape.png, and any other
                    // value gives the portrait file.
                    var imagesPath = _config.SharedFolderRoot + "\\img\\maintenance-" + (_param.DISPLAY_MODE_FRONT == "2" ? "landscape" : "portrait") + ".png";
                    // Hidden first, and shown again only when the address is neither a file: URI,
                    // a URL nor an existing directory.
                    contentSimpleMaintenance.Visibility = Visibility.Hidden;
                    if (!string.IsNullOrEmpty(_param.MAINTENANCE_ADDRESS))
                    {
                        if (_param.MAINTENANCE_ADDRESS.Contains("file:"))
                        {
                            if (_param.MAINTENANCE_ADDRESS.Contains("file:///"))
                            {
                                _param.MAINTENANCE_ADDRESS = _param.MAINTENANCE_ADDRESS.Replace("file:///", "file://");
                            }

                            if (File.Exists(_param.MAINTENANCE_ADDRESS.Replace("file:", "")))
                            {
                                FileInfo fi = new FileInfo(_param.MAINTENANCE_ADDRESS.Replace("file:", "").Replace(".html", ".gif"));

                                if (fi.Length > 10485760) // Max 10Mo
                                {
                                    ServiceLog.Write("File bigger than 10Mo : " + _param.MAINTENANCE_ADDRESS);
                                }
                                else
                                {
                                    if (contentMaintenance.Source == null)
                                    {
                                        contentMaintenance.Source = new Uri(_param.MAINTENANCE_ADDRESS);
                                    }

                                    Topmost = false;
                                    modalMaintenance.Visibility = Visibility.Visible;
                                }
                            }
                        }
                        else if (_param.MAINTENANCE_ADDRESS.Contains("http://") || _param.MAINTENANCE_ADDRESS.Contains("https://"))
                        {
                            if (contentMaintenance.Source == null)
                            {
                                contentMaintenance.Source = new Uri(_param.MAINTENANCE_ADDRESS);
                            }

                            Topmost = false;
                            modalMaintenance.Visibility = Visibility.Visible;
                        }
                        else if (Directory.Exists(_param.MAINTENANCE_ADDRESS))
                        {
                            var imageList = Directory.EnumerateFiles(_param.MAINTENANCE_ADDRESS, "*.png", SearchOption.AllDirectories).ToList();
                            var videoList = Directory.EnumerateFiles(_param.MAINTENANCE_ADDRESS, "*.mp4", SearchOption.AllDirectories).ToList();

                            // As with ads, a video takes priority over images, and only the first
                            // file of each kind is used.
                            if (videoList != null && videoList.Count > 0)
                            {
                                if (maintenanceVideo.Source == null)
                                {
                                    maintenanceVideo.Source = new Uri(videoList.First());
                                }

                                Topmost = false;
                                maintenanceVideo.Play();
                                modalMaintenanceVideo.Visibility = Visibility.Visible;
                            }
                            else if (imageList != null && imageList.Count > 0)
                            {
                                // The first PNG is read fully into memory and converted from
                                // there.
                                byte[] byteArray = File.ReadAllBytes(imageList.FirstOrDefault());
                                MemoryStream stream = new MemoryStream(byteArray);
                                ImageSourceConverter isc = new ImageSourceConverter();

                                contentImageMaintenance.Source = (ImageSource)isc.ConvertFrom(stream);
                                modalMaintenance.Visibility = Visibility.Visible;
                            }
                        }
                        else
                        {
                            contentSimpleMaintenance.Visibility = Visibility.Visible;
                            modalMaintenance.Visibility = Visibility.Visible;
                        }
                    }
                    else if (contentMaintenance.Source == null && File.Exists(imagesPath))
                    {
                        byte[] byteArray = File.ReadAllBytes(imagesPath);
                        MemoryStream stream = new MemoryStream(byteArray);
                        ImageSourceConverter isc = new ImageSourceConverter();

                        contentImageMaintenance.Source = (ImageSource)isc.ConvertFrom(stream);
                        modalMaintenance.Visibility = Visibility.Visible;
                    }

                    // Set even when no overlay could be shown; the ads ticks read this value and
                    // stay silent while it is "1".
                    _param.MAINTENANCE = "1";
                    break;
                // Hides every maintenance overlay and clears the page source, so the next
                // activation loads the page again.
                case 101:
                    modalMaintenance.Visibility = Visibility.Hidden;
                    modalMaintenanceVideo.Visibility = Visibility.Hidden;
                    contentSimpleMaintenance.Visibility = Visibility.Hidden;
                    contentMaintenance.Source = null;

                    _param.MAINTENANCE = "0";
                    break;
            }
        }

        /// <summary>
        /// Runs on a worker thread, so Merge and MaintenanceIsActive execute off the UI thread, and
        /// the UI is only touched through ReportProgress. Cancellation is checked again after each
        /// 30-second sleep, so stopping can take up to 30 seconds.
        /// </summary>
        private void BackgroundWorkerRepository_DoWork(object sender, DoWorkEventArgs e)
        {
            var repositoryCounter = 0;
            var maintenanceCounter = 0;
            var worker = sender as BackgroundWorker;
            while (!worker.CancellationPending)
            {
                Thread.Sleep(30000);
                if (worker.CancellationPending)
                {
                    return;
                }
                repositoryCounter++;
                maintenanceCounter++;

                // For example, with _repositoryUpdateTime 2 the merge runs on every second tick,
                // which is once a minute.
                if (_repositoryUpdateTime != 0 && repositoryCounter >= _repositoryUpdateTime)
                {
                    repositoryCounter = 0;
                    Service.Repository.Instance.Merge();
                }

                // Each check reports its result, so the UI receives 100 or 101 every 90 seconds
                // whether or not the state changed.
                if (maintenanceCounter >= _maintenanceUpdateTime)
                {
                    maintenanceCounter = 0;
                    if (Service.Repository.Instance.MaintenanceIsActive())
                    {
                        worker.ReportProgress(100);
                    }
                    else
                    {
                        worker.ReportProgress(101);
                    }
                }
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Treats mouse-up events and any key event, wherever they occur, as activity. Reassigning
        /// the interval of a running DispatcherTimer restarts its countdown, which pushes back the
        /// ad and reset deadlines. It also turns the 10-second slideshow step back into minutes. A
        /// stopped timer is not started by this.
        /// </summary>
        private void Current_PostProcessInput(object sender, ProcessInputEventArgs e)
        {
            if (e.StagingItem != null)
            {
                // The button-up routed event is matched by name. Mouse-down and mouse-move events
                // do not count as activity.
                if (e.StagingItem.Input is MouseButtonEventArgs && ((MouseButtonEventArgs)e.StagingItem.Input).RoutedEvent.Name == "MouseUp"
                    || e.StagingItem.Input is KeyEventArgs)
                {
                    if (_timerAds != null)
                    {
                        _timerAds.Interval = TimeSpan.FromMinutes(Convert.ToInt32(_param.ADS_TIME));
                    }

                    if (_timerReset != null)
                    {
                        _timerReset.Interval = TimeSpan.FromMinutes(Convert.ToInt32(_param.RESET_TIME));
                    }
                }
            }
        }
    }
}
