/*
 * Keeps an external library folder current from an update server. LoadLibrary sets State to
 * Canceled when there is no network or the probe host does not resolve. Otherwise it compares the
 * local DLL's file version with the version in a remote XML file and calls Download when they
 * differ or the DLL is absent. Download obtains a zip through ServiceTools, extracts it into the
 * extlib folder, deletes it and calls ServiceTools.InitExtLib. Design builds its parameters from
 * the JSON in Param.Instance.DESIGN.
 */
using ElneTro.Common;
using ElneTro.UI.Service;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Formatting = Newtonsoft.Json.Formatting;
using Path = System.IO.Path;
using System.Diagnostics;
using System.Xml;

namespace ElneTro.UI.Component.CustomLoader
{
    public class LoaderGALVONEX : ACustomLoader, ICustomLoader
    {

        /// <summary>
        /// Remote file names are appended to this by plain concatenation, so an extlibUrl override
        /// must end with a slash.
        /// </summary>
        private readonly string _baseUrl = "http://updates.example/KEZIABORNE/";
        private readonly string _probeHost = "www.google.com";
        /// <summary>
        /// Ends with the directory separator, which the string.Format calls below rely on to put
        /// jdctmp.zip inside the folder.
        /// </summary>
        private readonly string _basePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "lorberia", "borne", "extlib") + Path.DirectorySeparatorChar;

        public LoaderGALVONEX()
        {
            TemplateName = "borne_galvonex";
            // config.ini [general] extlibUrl points the update server, and the network probe with it, elsewhere.
            string extlibUrl = LocalConfig.Instance.Data["general"]?["extlibUrl"];
            if (!string.IsNullOrEmpty(extlibUrl))
            {
                _baseUrl = extlibUrl;
                // new Uri throws UriFormatException when extlibUrl is not an absolute URI, so the
                // constructor fails.
                _probeHost = new Uri(extlibUrl).Host;
            }
        }


        public List<Common.Parameter> Design()
        {
            List<Common.Parameter> parameters = new List<Common.Parameter>();

            // A null or empty DESIGN yields an empty list; JSON that fails to parse is logged and
            // the list stays empty.
            if (Param.Instance.DESIGN != null && Param.Instance.DESIGN != "")
            {
                try
                {
                    var paramListApi = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Common.Parameter>>(Param.Instance.DESIGN);

                    foreach (var design in paramListApi)
                    {
                        var match = paramListApi.Where(d => d.Key == design.Key).FirstOrDefault();
                        design.Value = match == null ? design.Value : match.Value;
                        parameters.Add(design);
                    }
                }
                catch (Exception ex)
                {
                    ServiceLog.Write("PARAM DESIGN ERROR : " + ex, false);
                }
            }

            return parameters;
        }

        private bool IsInternetAvailable()
        {
            try
            {
                // Only SocketException counts as offline; any other exception from the lookup
                // reaches the caller.
                Dns.GetHostEntry(_probeHost);
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// State ends as Canceled when offline, and as Downloaded after a matching version or a
        /// finished download; an exception from the version check or the download leaves it at
        /// Pending.
        /// </summary>
        public void LoadLibrary()
        {


            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                this.State = CustomLoaderState.Canceled;
                return;
            }

            if (!IsInternetAvailable())
            {
                this.State = CustomLoaderState.Canceled;
                return;
            }

            // We have network !
            this.State = CustomLoaderState.Pending;

            var libraryPath = Path.Combine(_basePath, "VelmetiaII", "KII_bib_Borne_QuickOPen.dll");
            if (File.Exists(libraryPath))
            {
                string version = FileVersionInfo.GetVersionInfo(libraryPath).FileVersion;
                XmlDocument xDoc = new XmlDocument();
                if (!LocalConfig.Instance.BetaMode)
                {
                    // The current file time in the query string makes each request URL unique, so
                    // a cached copy of the version file is not served.
                    xDoc.Load(_baseUrl + "VersionKIIBorne.xml?t=" + DateTime.Now.ToFileTime());
                }
                else
                {
                    try
                    {
                        // The beta version file is tried first, and any error falls back to the
                        // regular one, whose own failure is not caught.
                        xDoc.Load(_baseUrl + "beta/VersionKIIBorne.xml?t=" + DateTime.Now.ToFileTime());
                    }
                    catch(Exception)
                    {
                        xDoc.Load(_baseUrl + "VersionKIIBorne.xml?t=" + DateTime.Now.ToFileTime());
                    }
                }


                string xmlVersion = xDoc.DocumentElement["version"].InnerText;

                // Any difference triggers a download, including an older remote version, because
                // the check is an exact string comparison with the DLL's file version.
                if (version != xmlVersion)
                {
                    Download();
                }else
                {
                    this.State = CustomLoaderState.Downloaded;
                }
            } else
            {
                Download();
            }
        }

        private void Download()
        {
            // Download
            if (!LocalConfig.Instance.BetaMode)
            {
                ServiceTools.DownloadFileAsync(_basePath, "jdctmp", new Uri(_baseUrl + "extlib.zip"));
            }
            else
            {
                ServiceTools.DownloadFileAsync(_basePath, "jdctmp", new Uri(_baseUrl + "beta/extlib.zip"));
                // The regular archive is requested only if no jdctmp.zip exists after the beta
                // request.
                if (!File.Exists(string.Format(@"{0}jdctmp.zip", _basePath)))
                {
                    ServiceTools.DownloadFileAsync(_basePath, "jdctmp", new Uri(_baseUrl + "extlib.zip"));
                }
            }
            using (ZipArchive archive = ZipFile.Open(string.Format(@"{0}jdctmp.zip", _basePath), ZipArchiveMode.Read))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    // Each entry is resolved to an absolute path that must still start with
                    // _basePath; otherwise IOException stops extraction, keeping earlier entries
                    // and leaving the zip undeleted.
                    var entryPath = Path.GetFullPath(Path.Combine(string.Format(@"{0}", _basePath), entry.FullName));
                    if (!entryPath.StartsWith(string.Format(@"{0}", _basePath), StringComparison.OrdinalIgnoreCase))
                        throw new IOException("Trying to extract file outside of destination directory. See this link for more info: https://snyk.io/research/zip-slip-vulnerability");

                    var topFolder = entry.FullName.Split('/').First();
                    if (!Directory.Exists(string.Format(@"{0}{1}", _basePath, topFolder)))
                    {
                        Directory.CreateDirectory(Path.Combine(_basePath, topFolder));
                    }

                    // Entries whose path is an existing directory are skipped; all others are
                    // extracted, overwriting any existing file.
                    if (!Directory.Exists(entryPath))
                    {
                        entry.ExtractToFile(entryPath, true);
                    }
                }
            }

            // The archive is removed and State set before InitExtLib runs on the newly extracted
            // files.
            File.Delete(string.Format(@"{0}jdctmp.zip", _basePath));
            this.State = CustomLoaderState.Downloaded;

            ServiceTools.InitExtLib();
        }
    }
}
