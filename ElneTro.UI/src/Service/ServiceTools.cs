/*
 * Helpers for the kiosk's startup and upkeep. DownloadExtLib makes sure the extlib folder exists
 * under the machine-wide application data path, then runs the loader returned for "KEZIAII" and
 * blocks until it stops loading. InitExtLib copies what that folder holds into the current working
 * directory, so it should run after the download. The other methods turn a WPF key into text, test
 * for a running network interface, clear the local database and fetch a URI into a file.
 */
using ElneTro.Data;
using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Windows;
using System.Windows.Input;
using Newtonsoft.Json;
using System.Net.NetworkInformation;
using ElneTro.UI.Component.CustomLoader;
using ElneTro.Common;
using System.Text.Json;

namespace ElneTro.UI.Service
{
    public static class ServiceTools
    {
        #region DOWNLOAD
        public static void DownloadExtLib()
        {
            //dossier extlib pour les utilitaires
            if (!Directory.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "lorberia", "borne", "extlib")))
                Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "lorberia", "borne", "extlib"));
            // téléchargement
            var loader = CustomLoaderFactory.Get("KEZIAII");
            // When the factory returns null for this reference, nothing is loaded.
            if (loader != null)
            {
                // LoadLibrary only starts the work. The empty loop after it spins on State and
                // keeps the calling thread busy until the loader leaves Pending.
                loader.LoadLibrary();
                while (loader.State == CustomLoaderState.Pending);
            }
        }       

        public static void InitExtLib()
        {
            // Subfolders are searched too, but each file is copied by name alone into one flat
            // folder, so same-named files from different subfolders share a single target.
            string[] files = Directory.GetFiles(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "lorberia", "borne", "extlib"), "*", SearchOption.AllDirectories);
            string path = Directory.GetCurrentDirectory();
            foreach (string file in files)
            {
                FileInfo fileInfo = new FileInfo(file);
                if (!File.Exists(string.Format("{0}\\{1}", path, fileInfo.Name)))
                    File.Copy(file, string.Format("{0}\\{1}", path, fileInfo.Name));
                else
                {
                    // Any version difference, older or newer, causes a replacement. Files without
                    // version information report null on both sides, so they compare equal and are
                    // never refreshed.
                    if (FileVersionInfo.GetVersionInfo(file).FileVersion != FileVersionInfo.GetVersionInfo(string.Format("{0}\\{1}", path, fileInfo.Name)).FileVersion)
                    {
                        // The old copy is deleted first because File.Copy without the overwrite
                        // flag throws when the target exists.
                        File.Delete(string.Format("{0}\\{1}", path, fileInfo.Name));
                        File.Copy(file, string.Format("{0}\\{1}", path, fileInfo.Name));
                    }
                }
            }
        }

        #endregion
        #region KEY PRESS
        /// <summary>
        /// Keypad and top-row digits give the digit whatever the modifiers. Any other key gives its
        /// Key enum name in lower or upper case: Key.A gives "a", or "A" with Shift, and Key.Space
        /// gives "space".
        /// </summary>
        public static string GetInputKeyValue(Key key)
        {
            if (key == Key.LeftCtrl || key == Key.RightCtrl || key == Key.LeftAlt || key == Key.RightAlt || key == Key.LeftShift || key == Key.RightShift || key == Key.CapsLock || key == Key.Left || key == Key.Right || key == Key.Up || key == Key.Down)
            {
                return string.Empty;
            }
            else if (key == Key.NumPad0 || key == Key.D0)
            {
                return "0";
            }
            else if (key == Key.NumPad1 || key == Key.D1)
            {
                return "1";
            }
            else if (key == Key.NumPad2 || key == Key.D2)
            {
                return "2";
            }
            else if (key == Key.NumPad3 || key == Key.D3)
            {
                return "3";
            }
            else if (key == Key.NumPad4 || key == Key.D4)
            {
                return "4";
            }
            else if (key == Key.NumPad5 || key == Key.D5)
            {
                return "5";
            }
            else if (key == Key.NumPad6 || key == Key.D6)
            {
                return "6";
            }
            else if (key == Key.NumPad7 || key == Key.D7)
            {
                return "7";
            }
            else if (key == Key.NumPad8 || key == Key.D8)
            {
                return "8";
            }
            else if (key == Key.NumPad9 || key == Key.D9)
            {
                return "9";
            }
            else
            {
                // Both tests use exact equality, so Shift held together with Ctrl does not count
                // as Shift and gives lowercase.
                return (Keyboard.Modifiers != ModifierKeys.Shift && Keyboard.GetKeyStates(Key.CapsLock) != KeyStates.Toggled) ? key.ToString().ToLower() : key.ToString().ToUpper();
            }
        }
        #endregion
        #region NETWORK
        /// <summary>
        /// Interfaces reporting Up are examined in turn until one has a non-empty physical
        /// address. Up interfaces with an empty physical address are passed over.
        /// </summary>
        public static bool NetworkAvailable()
        {
            string str = "";
            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.OperationalStatus == OperationalStatus.Up)
                {
                    str += networkInterface.GetPhysicalAddress().ToString();
                    if (!string.IsNullOrEmpty(str))
                        break;
                }
            }
            return !string.IsNullOrEmpty(str);
        }
        #endregion  

        #region STARTUP
        public static void CreateStartupFolderShortcut()
        {
        }

        public static void DeleteStartupFolderShortcut()
        {
        }

        #endregion

        #region SYNCHRONIZATION
        public static void DeleteDatabase()
        {
            DataManagerFactory.Instance.Repository.DeleteDatabase();
        }
        #endregion

        #region FETCH DATABASE
        public static void DownloadFileAsync(string directoryPath, string fileName, Uri uri)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    var fileExtension = Path.GetExtension(uri.GetLeftPart(UriPartial.Path));
                    var filePath = Path.Combine(directoryPath, fileName + fileExtension);
                    Directory.CreateDirectory(directoryPath);

                    // The whole response is held in memory, and an existing file at filePath is
                    // overwritten.
                    var response = client.GetByteArrayAsync(uri).GetAwaiter().GetResult();
                    File.WriteAllBytesAsync(filePath, response).GetAwaiter().GetResult();
                }
            }
            catch(Exception e)
            {
                // Every failure is only logged, so the caller gets no signal that the file is
                // missing.
                ServiceLog.Write($"downloading error : {e.Message}");
            }
        }
        #endregion
    }
}
