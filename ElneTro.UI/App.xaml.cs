/*
 * The program's start. Without a config.ini naming a database the install wizard opens, and a
 * successful install comes back here. Otherwise the splash shows the progress of the start, which
 * runs on a background worker: the database is opened, created if needed and upgraded, the
 * settings are loaded and overlaid with config.ini, the cash register's libraries are loaded, the
 * licence is checked and the catalogue is read; then the kiosk window opens. Closing the kiosk
 * window with the staff exit code opens the management window, and closing that ends the program.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Windows;
using ElneTro.Common;
using ElneTro.Data;
using ElneTro.UI.Component.CustomLoader;
using ElneTro.UI.Controller.Modules;
using ElneTro.UI.Service;
using ElneTro.UI.View.Display.Landscape.Management;
using ElneTro.UI.View.Front;
using ElneTro.UI.View.Home;

namespace ElneTro.UI
{
	public partial class App : Application
	{
		private void Application_Startup(object sender, StartupEventArgs e)
		{
			// The printers and cash registers encode with code pages that .NET only has after this.
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
			if (string.IsNullOrEmpty(LocalConfig.Instance.Data["database"]["type"]))
			{
				// Closing the wizard before it has started the program ends it.
				var install = new Install();
				install.Closed += (s, args) => { if (!_started) Shutdown(); };
				install.Show();
			}
			else
			{
				Start();
			}
		}

		private bool _started;

		public void Start()
		{
			_started = true;
			var splashscreen = new Splashscreen();
			splashscreen.Show();
			var worker = new BackgroundWorker { WorkerReportsProgress = true };
			worker.DoWork += Start_DoWork;
			worker.ProgressChanged += (s, e) => splashscreen.SetProgress((string)e.UserState, e.ProgressPercentage, 5);
			worker.RunWorkerCompleted += (s, e) =>
			{
				splashscreen.Close();
				if (e.Error != null)
				{
					MessageBox.Show(e.Error.Message);
					Shutdown();
					return;
				}
				var windowMain = new WindowMain();
				windowMain.Closed += WindowMain_Closed;
				try
				{
					windowMain.Show();
				}
				catch (InvalidOperationException)
				{
					// The window closed itself while it was built (no payment mode is enabled).
					Shutdown();
				}
			};
			worker.RunWorkerAsync();
		}

		private static void Start_DoWork(object sender, DoWorkEventArgs e)
		{
			var worker = (BackgroundWorker)sender;
			LocalConfig config = LocalConfig.Instance;
			string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

			worker.ReportProgress(0, "Ouverture de la base de données");
			IDataManager dataManager = DataManagerFactory.Create(config.Data["database"]["type"], config.Data["database"]["connectionString"], version);
			dataManager.Init();
			dataManager.UpgradeDatabase();

			worker.ReportProgress(1, "Chargement des paramètres");
			Param param = Param.Instance;
			param.LoadData();
			ServiceParameter.Merge(param);

			worker.ReportProgress(2, "Chargement des bibliothèques");
			CustomLoaderFactory.Get(param.CS_TYPE).LoadLibrary();

			worker.ReportProgress(3, "Vérification de la licence");
			if (!LicenseIsActive())
			{
				throw new Exception("La licence de cette borne n'est pas active.");
			}
			new ServiceHUBOS().UpdateLicenseTerminal(Assembly.GetExecutingAssembly().GetName().Name, version);

			worker.ReportProgress(4, "Chargement du catalogue");
			_ = Repository.Instance;
			worker.ReportProgress(5, "");
		}

		/// <summary>
		/// A licence that is not active is activated again through HUBOS, with the settings that
		/// the activation stores read anew; a failed activation is counted on the licence.
		/// </summary>
		private static bool LicenseIsActive()
		{
			var service = new ServiceLicense();
			if (service.IsActive(service.Get()))
			{
				return true;
			}
			try
			{
				service.Active();
			}
			catch (Exception exception)
			{
				ServiceLog.Write("licence activation error : " + exception.Message);
				if (service.Get() != null)
				{
					service.ActivationFail();
				}
				return false;
			}
			Param.Instance.LoadData();
			ServiceParameter.Merge(Param.Instance);
			return service.IsActive(service.Get());
		}

		/// <summary>
		/// The kiosk window closes for staff when the exit pad took the staff's code.
		/// </summary>
		private void WindowMain_Closed(object sender, EventArgs e)
		{
			if (((WindowMain)sender).FrontViewModel.ExitPadModule.ExitCode == ExitPadModule.Code)
			{
				var windowManagement = new WindowManagement();
				windowManagement.Closed += (s, args) => Shutdown();
				windowManagement.Show();
			}
			else
			{
				Shutdown();
			}
		}
	}
}
