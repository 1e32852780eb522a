/*
 * Code-behind for a settings page that edits the ParamManagement record loaded through
 * ServiceParameter, shows it as the page's DataContext and saves it only after the user confirms.
 * Cash register, printer and terminal fields start from the local config file when it holds a
 * value, and otherwise from the record. Brand and mode choices decide whether PrinterPort lists
 * serial port names or Windows print queues, and the chosen entry is written back into the same
 * record. Other buttons import products in the background or directly, test the printer, restore a
 * template archive, empty the catalogue, or delete the config and restart. The page shares state
 * through _paramList and the Param and LocalConfig singletons.
 */
using Microsoft.Win32;
using ElneTro.Common;
using ElneTro.UI.Component;
using ElneTro.UI.Component.CashRegister;
using ElneTro.UI.Component.CustomLoader;
using ElneTro.UI.Component.Loyalty;
using ElneTro.UI.Component.ThermalPrinter;
using ElneTro.UI.Service;
using ElneTro.UI.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Printing;
using System.Windows;
using System.Windows.Controls;

namespace ElneTro.UI.View.Display.Landscape.Management.ViewParam
{
    public partial class PageParam : Page
    {
        public bool IsActive { get; set; } = false;
        public BackgroundWorker importBW;
        /// <summary>
        /// Record bound as DataContext; the printer handlers write into it and BtnUpdate_Click
        /// saves it.
        /// </summary>
        private ParamManagement _paramList;
        public RegistryKey registryKey;
        /// <summary>
        /// Shared Param singleton, read by the template restore and written by the loyalty
        /// handlers.
        /// </summary>
        private ElneTro.Common.Param _param;
        private LocalConfig _config;

        /// <summary>
        /// Binds the record first, then overlays each cash register, printer and terminal control
        /// with the local config value. The background worker, printer list and debug and database
        /// visibility are set up after that.
        /// </summary>
        public PageParam()
        {
            InitializeComponent();

            ServiceParameter serviceParam = new ServiceParameter();
            _paramList = serviceParam.GetAllManagement();

            _param = ElneTro.Common.Param.Instance;
            _config = LocalConfig.Instance;
            // The bound printer type raises PrinterBrand_SelectionChanged, which reads _config.
            this.DataContext = _paramList;
            this.IsActive = true;

            CSType.TextChanged += TextChanged;
            // A non-empty config value wins over the record. With siteId "12" in config, CSBEC
            // shows "12" whatever CS_BEC holds, and an empty siteId falls back to CS_BEC.
            CSBEC.Text = !string.IsNullOrEmpty(_config.Data["cashregister"]["siteId"]) ? _config.Data["cashregister"]["siteId"] : _paramList.CS_BEC;
            CSPOS.Text = !string.IsNullOrEmpty(_config.Data["cashregister"]["pointOfSaleId"]) ? _config.Data["cashregister"]["pointOfSaleId"] : _paramList.CS_POS;

            PrinterType.SelectedItem = !string.IsNullOrEmpty(_config.Data["printer"]["type"]) ? _config.Data["printer"]["type"] : _paramList.PRINTER_TYPE;
            PrinterPort.SelectedItem = !string.IsNullOrEmpty(_config.Data["printer"]["port"]) ? _config.Data["printer"]["port"] : _paramList.PRINTER_PORT;
            // PRINTER_SPEED is turned into text so the fallback matches the string items used for
            // the config value.
            PrinterSpeed.SelectedItem = !string.IsNullOrEmpty(_config.Data["printer"]["speed"]) ? _config.Data["printer"]["speed"] : _paramList.PRINTER_SPEED.ToString();

            TERType.Text = !string.IsNullOrEmpty(_config.Data["terminal"]["type"]) ? _config.Data["terminal"]["type"] : _paramList.TER_TYPE;
            TERNumber.Text = !string.IsNullOrEmpty(_config.Data["terminal"]["number"]) ? _config.Data["terminal"]["number"] : _paramList.TER_NUMBER.ToString();
            TERPort.Text = !string.IsNullOrEmpty(_config.Data["terminal"]["port"]) ? _config.Data["terminal"]["port"] : _paramList.TER_PORT;

            importBW = new BackgroundWorker();
            importBW.DoWork += ImportBW_DoWork;
            importBW.ProgressChanged += ImportBW_ProgressChanged;
            importBW.RunWorkerCompleted += ImportBW_RunWorkerCompleted;
            importBW.WorkerSupportsCancellation = true;
            importBW.WorkerReportsProgress = true;

            // The saved port decides the list mode: "COM3" contains "COM" and lists serial ports,
            // while a print queue path lists print queues. With no saved port, no list is built
            // here.
            if(_paramList.PRINTER_PORT != null)
            {
                this.InitPrinter(_paramList.PRINTER_PORT.Contains("COM"));
            } 
            // Runs the brand rules once for the brand selected at load, since the BORNE32 case
            // sets its own default port and rebuilds the list.
            BrandPrinterChange((string)PrinterType.SelectedValue);

            // The two reset buttons only become visible in debug mode.
            if (_config.Debug)
            {
                ReinitButton.Visibility = Visibility.Visible;
                ReinitDatabaseButton.Visibility = Visibility.Visible;
            }

            // For the database type tested here, the kiiParams panel is hidden.
            if (!string.IsNullOrEmpty(_config.Data["database"]["type"]) && _config.Data["database"]["type"] == "hfsql") { 
                kiiParams.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// The first two cases show NoBorne32 and hide Borne32, and the BORNE32 case does the
        /// reverse. Any other or null brand leaves everything unchanged.
        /// </summary>
        private void BrandPrinterChange(string brand) {
            switch (brand) { 
                case "EPSON" :
                    PrinterType.SelectedItem = "EPSON";
                    Borne32.Visibility = Visibility.Hidden;
                    NoBorne32.Visibility = Visibility.Visible;
                    break;
                case "SAM4S" :
                    PrinterType.SelectedItem = "SAM4S";
                    Borne32.Visibility = Visibility.Hidden;
                    NoBorne32.Visibility = Visibility.Visible;
                    break;
                case "BORNE32" :
                    PrinterType.SelectedItem = "BORNE32";
                    Borne32.Visibility = Visibility.Visible;
                    NoBorne32.Visibility = Visibility.Hidden;
                    // The port comes from config if set, otherwise it falls back to "POS80". It
                    // goes into the record before InitPrinter(false), so the list keeps it
                    // selected even when no print queue has that value.
                    _paramList.PRINTER_PORT = !string.IsNullOrEmpty(_config.Data["printer"]["port"]) ? _config.Data["printer"]["port"] : "POS80";
                    PrinterName.Text = _paramList.PRINTER_PORT;
                    this.InitPrinter(false);
                    break;
            }
    }
        /// <summary>
        /// Rebuilds PrinterPort's choices for the given mode and reselects the record's
        /// PRINTER_PORT. It also sets PrinterMode to 1 for serial or 2 for print queues, so the two
        /// controls agree.
        /// </summary>
        private void InitPrinter(bool isCOM)
        {
            // The leading entry has an empty Value, which lets the user choose no printer.
            List<ParamManagementChoiceString> listPrinter = new List<ParamManagementChoiceString> { new ParamManagementChoiceString() { Text = "Aucune", Value = "" } };

            if (isCOM)
            {
                PrinterMode.SelectedValue = 1;

                string[] ports = System.IO.Ports.SerialPort.GetPortNames();
                foreach (var port in ports)
                {
                    listPrinter.Add(new ParamManagementChoiceString() { Text = port, Value = port });
                }
            }
            else
            {
                PrinterMode.SelectedValue = 2;

                // Both locally installed queues and connected network queues are listed.
                EnumeratedPrintQueueTypes[] enumerationFlags = { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections };
                var printServer = new LocalPrintServer();
                var listServerPrinter = printServer.GetPrintQueues(enumerationFlags)
                .Cast<PrintQueue>()
                .ToList()
                .Select(printer => printer)
                .ToList();

                foreach (var printer in listServerPrinter)
                {
                    // The value joins the hosting server name and the queue name with a backslash,
                    // and that string is what PRINTER_PORT stores.
                    listPrinter.Add(new ParamManagementChoiceString() { Text = printer.FullName, Value = printer.HostingPrintServer.Name + "\\" + printer.Name });
                }
            }

            // A saved port that is not found is appended as its own entry. For example, "COM7" on
            // a machine with only COM1 still appears and stays selected.
            if (listPrinter.Where(x =>  x.Value == _paramList.PRINTER_PORT).FirstOrDefault() == null)
            {
                listPrinter.Add(new ParamManagementChoiceString { Text = _paramList.PRINTER_PORT, Value = _paramList.PRINTER_PORT });
            }

            PrinterPort.ItemsSource = listPrinter;
            // Replacing ItemsSource drops the previous selection, so the saved port is selected
            // again.
            PrinterPort.SelectedValue = _paramList.PRINTER_PORT;
        }

        private void BtnQuitter_Click(object sender, RoutedEventArgs e)
        {
            this.IsActive = false;
            Application.Current.MainWindow.Close();
        }

        /// <summary>
        /// Saves only after a Yes. Nothing is written when the user answers No.
        /// </summary>
        private void BtnUpdate_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = System.Windows.MessageBox.Show("Etes vous sûr de vouloir mettre à jour les paramètres ? Toute erreur peut conduire à un disfonctionnement de l'application."
                , "Confirmation"
                , MessageBoxButton.YesNo);
            
            if
                (result == MessageBoxResult.Yes)
            {
                ServiceParameter serviceParam = new ServiceParameter();
                serviceParam.Update(this.DataContext as ParamManagement);
                // The singleton is reloaded and merged before AUTOMATIC_LAUNCH is read, so the
                // startup shortcut follows the reloaded value: 1 creates it, and any other value
                // deletes it.
                Common.Param.Instance.LoadData();
                ServiceParameter.Merge(Common.Param.Instance);

                // Activer le start up auto si coché
                if(Convert.ToInt32(Common.Param.Instance.AUTOMATIC_LAUNCH) == 1)
                {
                    ServiceTools.CreateStartupFolderShortcut();
                } else
                {
                    ServiceTools.DeleteStartupFolderShortcut();
                }
                System.Windows.MessageBox.Show("Les paramètres ont bien été mis à jour.");
            }
        }

        private void VirtualKeyboard_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Starts the touch keyboard at a fixed path. A Win32Exception, such as a missing
                // file, is swallowed, so the click simply does nothing.
                Process.Start(new ProcessStartInfo("C:\\Program Files\\Common Files\\Microsoft Shared\\Ink\\TabTip.exe") { UseShellExecute = true });
            }
            catch (Win32Exception)
            {
            }
        }

        private void BtnImportProducts_Click(object sender, RoutedEventArgs e)
        {
            // RunWorkerAsync throws InvalidOperationException while the worker is busy, so a
            // second click during an import is ignored.
            if (importBW.IsBusy)
            {
                return;
            }
            importBW.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on a worker thread and imports through the cash register handler for the shared
        /// Param's CS_TYPE.
        /// </summary>
        private void ImportBW_DoWork(object sender, DoWorkEventArgs e)
        {
            Common.Param param = Common.Param.Instance;
            if(param.CS_TYPE != null)
            {
                try
                {
                    CashRegisterFactory.Get(param.CS_TYPE).Import();
                }
                catch (Exception error)
                {
                    System.Windows.MessageBox.Show(error.Message);
                    ServiceLog.Write(error.Message, false);
                    // A failed import is marked by requesting cancellation, because
                    // ImportBW_RunWorkerCompleted tells failure from success by
                    // CancellationPending. When CS_TYPE is null no cancellation is requested, so
                    // the completion still reports the import as finished.
                    importBW.CancelAsync();
                }
            } else
            {
                System.Windows.MessageBox.Show("Aucun type de système d'encaissement renseigné");
            }
        }

        private void ImportBW_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void ImportBW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // True only when DoWork caught an exception and called CancelAsync.
            if (importBW.CancellationPending)
            {
                System.Windows.MessageBox.Show("L'import ne s'est pas terminé correctement");
            }
            else
            {
                System.Windows.MessageBox.Show("Import des produits terminé");
                ServiceLog.Write("Import des produits terminé", false);
            }
        }

        private void TextChanged(object sender, RoutedEventArgs e)
        {
        }

        private void BtnImportDLL_Click(object sender, RoutedEventArgs e)
        {
            ServiceTools.InitExtLib();
        }

        private void PrinterMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Value 1 means serial ports and any other value means print queues, matching the 1
            // and 2 that InitPrinter sets.
            InitPrinter((int)PrinterMode.SelectedValue == 1);
        }

        /// <summary>
        /// The chosen port or queue is the one saved. Replacing the list clears the selection for a
        /// moment; that empty selection is no choice.
        /// </summary>
        private void PrinterPort_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PrinterPort.SelectedValue != null)
            {
                _paramList.PRINTER_PORT = (string)PrinterPort.SelectedValue;
            }
        }

        /// <summary>
        /// Tests with PRINTER_TYPE from the record on screen, which may not be saved yet. With no
        /// type, nothing is printed and no message is shown.
        /// </summary>
        private void BtnTestPrinter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(_paramList.PRINTER_TYPE))
                {
                    ThermalPrinterFactory.Get(_paramList.PRINTER_TYPE).Test();
                }
            }
            catch (Exception error)
            {
                System.Windows.MessageBox.Show(error.Message);
                ServiceLog.Write(error.Message, false);
            }
        }

        /// <summary>
        /// After a Yes, the local config file is removed and the application restarts. The next
        /// start then lacks that config.
        /// </summary>
        private void BtnRestartInstall_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = System.Windows.MessageBox.Show("Etes vous sûr de vouloir supprimer le fichier de config ?"
                , "Confirmation"
                , MessageBoxButton.YesNo);

            if (result == MessageBoxResult.Yes)
            {
                LocalConfig.Instance.Remove();
                System.Windows.MessageBox.Show("Attention l'application va redémarrer !");
                // The Forms restart launches a new instance, and the following Shutdown ends this
                // one. That order keeps the page from closing before the new process is started.
                System.Windows.Forms.Application.Restart();
                System.Windows.Application.Current.Shutdown();
            }
        }

        private void PrinterBrand_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reapplies the brand rules, including the BORNE32 port default and list rebuild.
            BrandPrinterChange((string)PrinterType.SelectedValue);
        }

        private void BtnRestoreTemplate_Click(object sender, RoutedEventArgs e)
        {
            // The archive is BaseDirectory\Template\<TemplateName>.zip, where the loader for
            // CS_TYPE gives the name and an empty CS_TYPE is passed as null. A missing archive
            // makes File.OpenRead throw out of this handler.
            string pathToZipFile = AppDomain.CurrentDomain.BaseDirectory + string.Format("\\Template\\{0}.zip", CustomLoaderFactory.Get(string.IsNullOrEmpty(_param.CS_TYPE) ? null : _param.CS_TYPE).TemplateName);

            using (FileStream zipFile = File.OpenRead(pathToZipFile))
            {
                using (var zip = new ZipArchive(zipFile))
                {
                    // Entries with an empty Name are folders. They are created under
                    // SharedFolderRoot first so file entries have a folder to extract into.
                    zip.Entries
                        .Where(o => o.Name == String.Empty && !Directory.Exists(Path.Combine(_config.SharedFolderRoot, o.FullName)))
                        .ToList()
                        .ForEach( o => Directory.CreateDirectory(Path.Combine(_config.SharedFolderRoot, o.FullName)));

                    zip.Entries
                        .Where(o => o.Name != String.Empty)
                        .ToList()
                        .ForEach( f => {
                            string destFileName = Path.Combine(_config.SharedFolderRoot, f.FullName);
                            // Only missing files are extracted, so an existing "a/b.txt" under
                            // SharedFolderRoot is left as it is and the restore adds what was
                            // deleted.
                            if(!File.Exists(destFileName)) {
                                f.ExtractToFile(destFileName, true);
                            }
                        });
                }
            }
            System.Windows.MessageBox.Show("Template restauré !");
        }

        /// <summary>
        /// After a Yes, the catalogue is deleted through ServiceTools. A No changes nothing.
        /// </summary>
        private void BtnReinitDatabase_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = System.Windows.MessageBox.Show("Etes vous sûr de vouloir supprimer le catalogue ?"
                , "Confirmation"
                , MessageBoxButton.YesNo);

            if (result == MessageBoxResult.Yes)
            {
                ServiceTools.DeleteDatabase();
                System.Windows.MessageBox.Show("Le catalogue a été vidé !");
            }
        }

        /// <summary>
        /// Runs the same import as the worker, but on the UI thread, so the page waits until Import
        /// returns. No completion message follows a success.
        /// </summary>
        private void GetCatalog_Click(object sender, RoutedEventArgs e)
        {
            Common.Param param = Common.Param.Instance;
            if (param.CS_TYPE != null)
            {
                try
                {
                    CashRegisterFactory.Get(param.CS_TYPE).Import();
                }
                catch (Exception error)
                {
                    System.Windows.MessageBox.Show(error.Message);
                    ServiceLog.Write(error.Message, false);
                    importBW.CancelAsync();
                }
            }
            else
            {
                System.Windows.MessageBox.Show("Aucun type de système d'encaissement renseigné");
            }
        }

        /// <summary>
        /// Only the QOODOS service fetches shops, and only when both login and password are filled.
        /// The credentials and the application's client id and secret are written to the shared
        /// Param before the call.
        /// </summary>
        private void LoyaltyTextChanged(object sender, RoutedEventArgs e) {
            if(((ComboBoxItem)LoyaltyType.SelectedItem).Content.ToString() == LoyaltyFactory.Name.QOODOS) {
                if(!string.IsNullOrEmpty(LoyaltyLogin.Text) && !string.IsNullOrEmpty(LoyaltyPassword.Text)) {
                    try {
                        _param.LOYALTY_LOGIN = LoyaltyLogin.Text;
                        _param.LOYALTY_PASSWORD = LoyaltyPassword.Text;
                        _param.LOYALTY_CLIENT = LoyaltyClient.Text;
                        _param.LOYALTY_SECRET = LoyaltySecret.Text;
                        var shops = LoyaltyFactory.Get(((ComboBoxItem)LoyaltyType.SelectedItem).Content.ToString()).GetShop(LoyaltyLogin.Text);
                        LoyaltyDeviceId.ItemsSource = shops;

                        // A saved entity is preselected among the returned shops. If no shop has
                        // that Id, FirstOrDefault gives null and nothing is selected.
                        if(!string.IsNullOrEmpty(_param.LOYALTY_ENTITY) && shops != null && shops.Count > 0) {
                            LoyaltyDeviceId.SelectedItem = shops.Where(d => d.Id == _param.LOYALTY_ENTITY).FirstOrDefault();
                        }
                    } catch(Exception error) {
                        System.Windows.MessageBox.Show(error.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Switches the loyalty panels by the chosen service name; globalDiscount is shown only
        /// with LoyaltyQoodos. Any other name leaves all three panels as they were.
        /// </summary>
        private void LoyaltyChanged(object sender, RoutedEventArgs e) {
            switch(((ComboBoxItem)LoyaltyType.SelectedItem).Content.ToString()) {
                case LoyaltyFactory.Name.QOODOS:
                    LoyaltyAdelya.Visibility = Visibility.Hidden;
                    LoyaltyQoodos.Visibility = Visibility.Visible;
                    globalDiscount.Visibility = Visibility.Visible;
                    break;
                case LoyaltyFactory.Name.ADELYA:
                    LoyaltyAdelya.Visibility = Visibility.Visible;
                    LoyaltyQoodos.Visibility = Visibility.Hidden;
                    globalDiscount.Visibility = Visibility.Hidden;
                    break;
            }
        }
    }
}
