/*
 * Runs a first-time setup wizard in one window whose four panels are shown one at a time: database
 * choice, general settings, final options, then a loading screen. The click handlers check each
 * step and switch which panel is visible. StepFinalNext_Click copies the field values into private
 * strings and starts a BackgroundWorker. The worker rewrites config.ini under the user folder,
 * sets up and fills the chosen database, and passes shop and terminal parameters to a custom
 * loader. It then unpacks a template archive into the shared folder and creates working
 * directories, reporting 1 on success or 0 with an error message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using IniParser;
using IniParser.Model;
using ElneTro.Common;
using ElneTro.Data;
using ElneTro.UI.Component.CustomLoader;
using ElneTro.UI.Service;
using ElneTro.UI.ViewModel;

namespace ElneTro.UI.View.Home;

public partial class Install : Window
{
	/// <summary>
	/// Items shown by dbItemControl. This is a plain List, so selection changes reach the view
	/// through each item's NotifyPropertyChanged rather than through collection events.
	/// </summary>
	public List<DatabaseType> dbList = new List<DatabaseType>();

	/// <summary>
	/// Runs the install off the UI thread. Its progress value is used as the result code: 0 means
	/// failure and 1 means success.
	/// </summary>
	private readonly BackgroundWorker backgroundWorkerInstall;

	/// <summary>
	/// Snapshot fields filled from the controls in StepFinalNext_Click, because the worker thread
	/// cannot read WPF controls directly.
	/// </summary>
	private string _installMode;

	private bool _installDemoData;

	private string _installHost;

	private string _installLogin;

	private string _installPassword;

	private string _installPort;

	private string _installDatabase;

	private string _installTerminalHost;

	private string _installTerminalNumber;

	private string _installLicenseTerminal;

	private string _installFolderPath;

	private string _installPOS;

	private string _installBEC;

	private string _installShopName;

	private string _installWebsiteAddress;

	private string _connectionString;

	/// <summary>
	/// Assigned only after DbConfigNext_Click accepts the choice; StepFinalNext_Click reads its
	/// Name as the install mode.
	/// </summary>
	public DatabaseType selectedDb;

	public Install()
	{
		InitializeComponent();
		backgroundWorkerInstall = new BackgroundWorker
		{
			WorkerReportsProgress = true,
			WorkerSupportsCancellation = true
		};
		backgroundWorkerInstall.DoWork += BackgroundWorkerInstall_DoWork;
		backgroundWorkerInstall.RunWorkerCompleted += BackgroundWorkerInstall_RunWorkerCompleted;
		backgroundWorkerInstall.ProgressChanged += BackgroundWorkerInstall_ProgressChanged;
		// Both events run the same shared-folder derivation, so the folder path follows the host
		// whether it is typed or pasted and left.
		installHost.TextChanged += InstallHostTextChanged;
		installHost.LostFocus += InstallHost_LostFocus;
		dbList.Add(new DatabaseType
		{
			Name = "sqlserver",
			Image = "/img/db-sqlserver.png",
			IsSelected = false
		});
		dbList.Add(new DatabaseType
		{
			Name = "sqlite",
			Image = "/img/db-sqlite.png",
			IsSelected = false
		});
		dbItemControl.ItemsSource = dbList;
	}

	private void DbButton_Click(object sender, RoutedEventArgs e)
	{
		// The button's Tag carries the DatabaseType it was generated for. Selection is exclusive
		// and matched by Name.
		DatabaseType databaseType = (sender as System.Windows.Controls.Button).Tag as DatabaseType;
		foreach (DatabaseType item in dbList)
		{
			item.IsSelected = item.Name == databaseType.Name;
			item.NotifyPropertyChanged("IsSelected");
		}
		// Each case shows or hides the connection fields and fills in defaults. sqlite and localdb
		// hide the server fields and the test button, since their connection strings below use no
		// credentials.
		switch (databaseType.Name)
		{
		case "hfsql":
			configPort.Visibility = Visibility.Visible;
			dbConfig.Visibility = Visibility.Visible;
			testConnection.Visibility = Visibility.Visible;
			installLogin.Text = "admin";
			installPassword.Text = "";
			installDatabaseName.Text = "VelmetiaII";
			break;
		case "sqlserver":
			configPort.Visibility = Visibility.Collapsed;
			dbConfig.Visibility = Visibility.Visible;
			testConnection.Visibility = Visibility.Visible;
			installLogin.Text = "sa";
			installPassword.Text = "YOUR_PASSWORD";
			installDatabaseName.Text = "elnetro";
			break;
		case "sqlite":
			dbConfig.Visibility = Visibility.Collapsed;
			testConnection.Visibility = Visibility.Collapsed;
			break;
		case "localdb":
			dbConfig.Visibility = Visibility.Collapsed;
			testConnection.Visibility = Visibility.Collapsed;
			break;
		}
	}

	private void DbConfigNext_Click(object sender, RoutedEventArgs e)
	{
		// Reads the selection back from the list flags rather than from selectedDb, which is only
		// set once validation passes.
		DatabaseType databaseType = dbList.Where((DatabaseType d) => d.IsSelected).FirstOrDefault();
		if (databaseType == null)
		{
			System.Windows.MessageBox.Show("Merci de choisir une base de données !");
			return;
		}
		// SQL Server needs host, database, login and password. hfsql needs a port instead of a
		// password. Any other type passes with no fields filled.
		if ((databaseType.Name == "sqlserver" && (string.IsNullOrEmpty(installHost.Text) || string.IsNullOrEmpty(installDatabaseName.Text) || string.IsNullOrEmpty(installLogin.Text) || string.IsNullOrEmpty(installPassword.Text))) || (databaseType.Name == "hfsql" && (string.IsNullOrEmpty(installHost.Text) || string.IsNullOrEmpty(installDatabaseName.Text) || string.IsNullOrEmpty(installLogin.Text) || string.IsNullOrEmpty(installPort.Text))))
		{
			System.Windows.MessageBox.Show("Merci de compléter les champs obligatoires !");
			return;
		}
		selectedDb = databaseType;
		stepDbConfig.Visibility = Visibility.Collapsed;
		stepGeneralConfig.Visibility = Visibility.Visible;
	}

	private void GeneralConfigPrevious_Click(object sender, RoutedEventArgs e)
	{
		stepDbConfig.Visibility = Visibility.Visible;
		stepGeneralConfig.Visibility = Visibility.Collapsed;
	}

	private void GeneralConfigNext_Click(object sender, RoutedEventArgs e)
	{
		// The website address is the only general-step field allowed to stay empty.
		if (string.IsNullOrEmpty(installLicenseTerminal.Text) || string.IsNullOrEmpty(installpos.Text) || string.IsNullOrEmpty(installbec.Text) || string.IsNullOrEmpty(shopname.Text))
		{
			System.Windows.MessageBox.Show("Merci de compléter les champs obligatoires !");
			return;
		}
		stepGeneralConfig.Visibility = Visibility.Collapsed;
		stepFinalConfig.Visibility = Visibility.Visible;
	}

	private void StepFinalNext_Click(object sender, RoutedEventArgs e)
	{
		stepFinalConfig.Visibility = Visibility.Collapsed;
		stepLoading.Visibility = Visibility.Visible;
		loadingMessage.Text = "Merci de patienter, finalisation de l'installation...";
		// Values are copied here on the UI thread before RunWorkerAsync, and DoWork only reads
		// these fields.
		_installMode = selectedDb.Name;
		_installDemoData = installDataDemo.IsChecked.HasValue && installDataDemo.IsChecked.Value;
		_installHost = installHost.Text;
		_installLogin = installLogin.Text;
		_installPassword = installPassword.Text;
		_installPort = installPort.Text;
		_installTerminalHost = (installTerminalHost.Text.Contains(':') ? installTerminalHost.Text : (installTerminalHost.Text + ":8888"));
		// The terminal number and the point-of-sale id both come from the same installpos field.
		_installTerminalNumber = installpos.Text;
		_installLicenseTerminal = installLicenseTerminal.Text;
		_installFolderPath = installFolderPath.Text;
		// An empty database name falls back to "elnetro", the same default DatabaseTest_Click
		// uses.
		_installDatabase = (string.IsNullOrEmpty(installDatabaseName.Text) ? "elnetro" : installDatabaseName.Text);
		_installPOS = installpos.Text;
		_installBEC = installbec.Text;
		_installShopName = shopname.Text;
		_installWebsiteAddress = websiteaddress.Text;
		backgroundWorkerInstall.RunWorkerAsync();
	}

	private void StepFinalPrevious_Click(object sender, RoutedEventArgs e)
	{
		stepGeneralConfig.Visibility = Visibility.Visible;
		stepFinalConfig.Visibility = Visibility.Collapsed;
	}

	private void InstallFolderPathButton_Click(object sender, RoutedEventArgs e)
	{
		using FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
		// A cancelled dialog or a blank path leaves the current field value untouched.
		if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrWhiteSpace(folderBrowserDialog.SelectedPath))
		{
			installFolderPath.Text = folderBrowserDialog.SelectedPath;
		}
	}

	private void InstallHostTextChanged(object sender, RoutedEventArgs e)
	{
		// A host without a backslash derives the shared folder as \\host\VelmetiaDocuments, e.g.
		// "srv" gives "\\srv\VelmetiaDocuments". A host with an instance part such as
		// "srv\SQLEXPRESS" leaves the field unchanged.
		if (!string.IsNullOrEmpty(installHost.Text) && !installHost.Text.Contains('\\'))
		{
			installFolderPath.Text = "\\\\" + installHost.Text + "\\VelmetiaDocuments";
		}
	}

	private void InstallHost_LostFocus(object sender, RoutedEventArgs e)
	{
		InstallHostTextChanged(sender, e);
	}

	private void BackgroundWorkerInstall_ProgressChanged(object sender, ProgressChangedEventArgs e)
	{
		// ProgressChanged runs on the UI thread, so the window can be changed here. Code 0 shows
		// the error text and returns to the final step so the user can retry. Code 1 starts the
		// main application and closes the installer.
		switch (e.ProgressPercentage)
		{
		case 0:
			System.Windows.MessageBox.Show((string)e.UserState);
			stepFinalConfig.Visibility = Visibility.Visible;
			stepLoading.Visibility = Visibility.Collapsed;
			break;
		case 1:
			((App)System.Windows.Application.Current).Start();
			Close();
			break;
		}
	}

	private void BackgroundWorkerInstall_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
	}

	private void BackgroundWorkerInstall_DoWork(object sender, DoWorkEventArgs e)
	{
		BackgroundWorker backgroundWorker = sender as BackgroundWorker;
		try
		{
			LocalConfig instance = LocalConfig.Instance;
			// File.Create creates or truncates config.ini, so the parser reads an empty file and
			// every setting below is written from scratch. The using block releases the handle
			// before the read.
			using (File.Create(instance.UserFolderRoot + "\\config.ini"))
			{
			}
			FileIniDataParser fileIniDataParser = new FileIniDataParser();
			IniData iniData = fileIniDataParser.ReadFile(instance.UserFolderRoot + "\\config.ini");
			// Each mode builds its own connection string. localdb and sqlite also need the data
			// folder, which holds the sqlite database file. hfsql packs login, password, host,
			// port and database into one pipe-separated string, for example "admin||srv|4900|db"
			// when the password is empty.
			switch (_installMode)
			{
			case "localdb":
				_connectionString = "mssqllocaldb";
				iniData["database"]["connectionString"] = _connectionString;
				if (!Directory.Exists(instance.UserFolderRoot + "\\data"))
				{
					Directory.CreateDirectory(instance.UserFolderRoot + "\\data");
				}
				break;
			case "sqlserver":
				_connectionString = $"Data Source={_installHost};Initial Catalog={_installDatabase};User ID={_installLogin};Password={_installPassword};MultipleActiveResultSets=True;TrustServerCertificate=True";
				iniData["database"]["connectionString"] = _connectionString;
				break;
			case "sqlite":
				_connectionString = "Data Source=" + instance.UserFolderRoot + "\\data\\elnetro.db";
				iniData["database"]["connectionString"] = _connectionString;
				if (!Directory.Exists(instance.UserFolderRoot + "\\data"))
				{
					Directory.CreateDirectory(instance.UserFolderRoot + "\\data");
				}
				break;
			case "hfsql":
				_connectionString = $"{_installLogin}|{_installPassword}|{_installHost}|{_installPort}|{_installDatabase}";
				iniData["database"]["connectionString"] = _connectionString;
				break;
			}
			iniData["database"]["type"] = _installMode;
			iniData["terminal"]["port"] = _installTerminalHost;
			iniData["terminal"]["number"] = _installTerminalNumber;
			iniData["hubos"]["terminal"] = _installLicenseTerminal;
			iniData["cashregister"]["pointOfSaleId"] = _installPOS;
			iniData["cashregister"]["siteId"] = _installBEC;
			// The shared folder key is written only when a path was given.
			if (!string.IsNullOrEmpty(_installFolderPath))
			{
				iniData["general"]["sharedFolderRoot"] = _installFolderPath;
			}
			fileIniDataParser.WriteFile(instance.UserFolderRoot + "\\config.ini", iniData);
			// The same settings are also handed to the LocalConfig singleton, not only saved to
			// the file.
			instance.Data = iniData;
			// The data manager is built from the mode and connection string just written. Init
			// runs before ImportData, and demo data, when chosen, is loaded last.
			IDataManager dataManager = DataManagerFactory.Create(_installMode, _connectionString, Assembly.GetExecutingAssembly().GetName().Version.ToString());
			dataManager.Init();
			dataManager.ImportData();
			// Demo data is loaded only when the checkbox was ticked or the mode is "localdb".
			if (_installDemoData || _installMode == "localdb")
			{
				dataManager.LoadDemo();
			}
			Param instance2 = Param.Instance;
			// Parameters are merged into the Param singleton before the loader is chosen, because
			// CS_TYPE selects the loader; an empty CS_TYPE passes null.
			ServiceParameter.Merge(instance2);
			ICustomLoader customLoader = CustomLoaderFactory.Get((!string.IsNullOrEmpty(instance2.CS_TYPE)) ? instance2.CS_TYPE : null);
			// CS_HOST and ADS_ADDRESS drop a "\SQLEXPRESS" instance suffix: host "srv\SQLEXPRESS"
			// gives "srv" and an ads folder under "\\srv". Both printer templates are passed back
			// with their current Param values.
			customLoader.OverrideData(instance2, new List<Parameter>
			{
				new Parameter
				{
					Key = "SHOP_NAME",
					Value = _installShopName
				},
				new Parameter
				{
					Key = "WEBSITE_ADDRESS",
					Value = _installWebsiteAddress
				},
				new Parameter
				{
					Key = "PRINTER_TEMPLATE",
					Value = instance2.PRINTER_TEMPLATE
				},
				new Parameter
				{
					Key = "PRINTER_TEMPLATE_ERROR",
					Value = instance2.PRINTER_TEMPLATE_ERROR
				},
				new Parameter
				{
					Key = "CS_POS",
					Value = _installPOS
				},
				new Parameter
				{
					Key = "CS_BEC",
					Value = _installBEC
				},
				new Parameter
				{
					Key = "CS_HOST",
					Value = _installHost.Replace("\\SQLEXPRESS", "")
				},
				new Parameter
				{
					Key = "PAYMENT_TPE_DISABLED",
					Value = ((_installTerminalHost == ":8888") ? "1" : "0")
				},
				new Parameter
				{
					Key = "ADS_ADDRESS",
					Value = "\\\\" + _installHost.Replace("\\SQLEXPRESS", "") + "\\VelmetiaDocuments\\ads\\"
				}
			});
			// hfsql gets a second call carrying the raw host, the credentials and the database
			// name, so CS_HOST here keeps any instance suffix.
			if (_installMode == "hfsql")
			{
				customLoader.OverrideData(instance2, new List<Parameter>
				{
					new Parameter
					{
						Key = "CS_HOST",
						Value = _installHost
					},
					new Parameter
					{
						Key = "CS_LOGIN",
						Value = _installLogin
					},
					new Parameter
					{
						Key = "CS_PASSWORD",
						Value = _installPassword
					},
					new Parameter
					{
						Key = "CS_DB",
						Value = _installDatabase
					}
				});
			}
			// The template archive named by the loader is unpacked into the shared folder in two
			// passes. Entries with an empty Name are directories and are created first. Files are
			// then extracted only when absent, so existing files are not replaced even though
			// overwrite is true.
			using (FileStream stream = File.OpenRead(AppDomain.CurrentDomain.BaseDirectory + $"\\Template\\{customLoader.TemplateName}.zip"))
			{
				using ZipArchive zipArchive = new ZipArchive(stream);
				(from o in zipArchive.Entries
					where o.Name == string.Empty && !Directory.Exists(Path.Combine(instance.SharedFolderRoot, o.FullName))
					select o).ToList().ForEach(delegate(ZipArchiveEntry o)
				{
					Directory.CreateDirectory(Path.Combine(instance.SharedFolderRoot, o.FullName));
				});
				(from o in zipArchive.Entries
					where o.Name != string.Empty
					select o).ToList().ForEach(delegate(ZipArchiveEntry f)
				{
					if (!File.Exists(Path.Combine(instance.SharedFolderRoot, f.FullName)))
					{
						f.ExtractToFile(Path.Combine(instance.SharedFolderRoot, f.FullName), overwrite: true);
					}
				});
			}
			// The image subfolders and the user's extlib and log folders are created only when
			// missing, so a rerun over an existing install changes nothing here.
			if (!Directory.Exists(instance.SharedFolderRoot + "\\img\\c"))
			{
				Directory.CreateDirectory(instance.SharedFolderRoot + "\\img\\c");
			}
			if (!Directory.Exists(instance.SharedFolderRoot + "\\img\\p"))
			{
				Directory.CreateDirectory(instance.SharedFolderRoot + "\\img\\p");
			}
			if (!Directory.Exists(instance.UserFolderRoot + "\\extlib"))
			{
				Directory.CreateDirectory(instance.UserFolderRoot + "\\extlib");
			}
			if (!Directory.Exists(instance.UserFolderRoot + "\\log"))
			{
				Directory.CreateDirectory(instance.UserFolderRoot + "\\log");
			}
			// Reached only when every step above succeeded.
			backgroundWorker.ReportProgress(1);
		}
		catch (Exception ex)
		{
			// Any exception, including a missing template archive, ends the install with its
			// message. The config.ini and any database work done before the failure stay in place.
			backgroundWorker.ReportProgress(0, ex.Message);
		}
	}

	private void DatabaseTest_Click(object sender, RoutedEventArgs e)
	{
		DatabaseType databaseType = dbList.Where((DatabaseType d) => d.IsSelected).FirstOrDefault();
		if (databaseType != null)
		{
			// An empty database name is tested with the same "elnetro" default used during
			// install.
			string installDatabase = (string.IsNullOrEmpty(installDatabaseName.Text) ? "elnetro" : installDatabaseName.Text);
			// Only hfsql and sqlserver can be tested. Each checks its own fields, builds a
			// connection string like the installer's and shows whether DatabaseExist returned
			// true, or the exception text if it threw. The SQL Server test string leaves out
			// MultipleActiveResultSets.
			switch (databaseType.Name)
			{
			case "hfsql":
				// Unlike DbConfigNext_Click, the hfsql test also requires a password.
				if (string.IsNullOrEmpty(installHost.Text) || string.IsNullOrEmpty(installLogin.Text) || string.IsNullOrEmpty(installPassword.Text) || string.IsNullOrEmpty(installPort.Text))
				{
					System.Windows.MessageBox.Show("Veuillez renseigner tous les champs.");
					return;
				}
				try
				{
					string connectionString = $"{installLogin.Text}|{installPassword.Text}|{installHost.Text}|{installPort.Text}|{installDatabase}";
					System.Windows.MessageBox.Show(DataManagerFactory.Create(databaseType.Name, connectionString, Assembly.GetExecutingAssembly().GetName().Version.ToString()).DatabaseExist() ? "Succès de la connexion" : "Echec de la connexion");
				}
				catch (Exception ex)
				{
					System.Windows.MessageBox.Show(ex.Message);
				}
				break;
			case "sqlserver":
				if (string.IsNullOrEmpty(installHost.Text) || string.IsNullOrEmpty(installLogin.Text) || string.IsNullOrEmpty(installPassword.Text))
				{
					System.Windows.MessageBox.Show("Veuillez renseigner tous les champs.");
					return;
				}
				try
				{
					string connectionString = $"Data Source={installHost.Text};Initial Catalog={installDatabase};User ID={installLogin.Text};Password={installPassword.Text};TrustServerCertificate=True";
					System.Windows.MessageBox.Show(DataManagerFactory.Create(databaseType.Name, connectionString, Assembly.GetExecutingAssembly().GetName().Version.ToString()).DatabaseExist() ? "Succès de la connexion" : "Echec de la connexion");
				}
				catch (Exception ex2)
				{
					System.Windows.MessageBox.Show(ex2.Message);
				}
				break;
			default:
				System.Windows.MessageBox.Show("Impossible de tester la connexion de cette base de données.");
				break;
			}
		}
		else
		{
			System.Windows.MessageBox.Show("Veuillez sélectionner une base de données.");
		}
	}
}
