/*
 * Keeps a local license record in step with the remote service and decides whether the application
 * may run. Active fetches key/value parameters for this machine's hardware address through
 * ServiceHUBOS.GetLicenseInfo. It stores a SHA-1 of license reference plus address in LocalConfig
 * under general/secure, creates or updates the License row, and rewrites the HUBOS_* parameters.
 * IsActive later checks the row's state and date window and recomputes the same hash against the
 * stored value. Lock, DestroyAll and ActivationFail delete or mark the stored rows.
 */
using ElneTro.Common;
using ElneTro.Data.DAO;
using ElneTro.UI.Component.Hubos;
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using static ElneTro.Data.DataManagerFactory;

namespace ElneTro.UI.Service
{
    public class ServiceLicense : AService
    {
        #region Properties
        private readonly Param _param;

        #endregion

        public ServiceLicense()
        {
            _param = Param.Instance;
        }

        #region Method Public
        /// <summary>
        /// Uses the first interface that is Up, in the order the OS lists them. If none is Up, or
        /// that interface has no hardware address, the result is empty, and a different first
        /// adapter changes the hash used by IsActive.
        /// </summary>
        public static string MacAddress()
        {
            var physicalAddress = "";
            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.OperationalStatus == OperationalStatus.Up)
                {
                    physicalAddress += networkInterface.GetPhysicalAddress().ToString();
                    break;
                }
            }

            return physicalAddress;
        }

        public Data.DAO.License Get()
        {
            // The row is looked up by the HUBOS_LICENSE parameter that Active writes.
            var reference = _param.HUBOS_LICENSE;

            return _db.License.Get(reference);
        }

        public bool IsActive(Data.DAO.License license)
        {
            if (license == null)
            {
                return false;
            }

            // A state of 0 fails the check, and the window is inclusive. A license ending at 18:00
            // still passes at exactly 18:00.
            if (license.State == 0 || DateTime.Now < license.DateStart || DateTime.Now > license.DateEnd)
            {
                return false;
            }

            // The 40-character lower-case hex must be built exactly as in Active, or the
            // comparison with general/secure never matches.
            byte[] bytes = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(license.Reference + MacAddress()));
            LocalConfig config = LocalConfig.Instance;
            // With no hardware address the hash covers the reference alone. A match is allowed
            // only while ActivationFail is below 5, and each pass adds one, so at most five such
            // starts succeed.
            if (string.IsNullOrEmpty(MacAddress())) //L'adresse mac est vide
            {
                if (string.Concat(bytes.Select(b => b.ToString("x2"))) == config.Data["general"]["secure"])
                {
                    if (license.ActivationFail < 5)
                    {
                        // The counter is raised on the row returned by the parameterless Get, not
                        // on the object passed in.
                        license = _db.License.Get();
                        license.ActivationFail += 1;
                        _db.License.Update(license);
                        return true;
                    }
                }
                // Reached on a hash mismatch or once the counter hits 5. The row's state is
                // updated before returning false.
                _db.License.UpdateState(license);
                return false;
            }
            else
            {
                if (string.Concat(bytes.Select(b => b.ToString("x2"))) == config.Data["general"]["secure"])
                {
                    // With an address present, the counter must still be below 5 but is not
                    // increased here.
                    if (license.ActivationFail < 5)
                    {
                        license = _db.License.Get();
                        _db.License.Update(license);
                        return true;
                    }
                }
                // A mismatch here returns false without calling UpdateState, unlike the
                // empty-address branch.
                return false;
            }
        }

        public void Active()
        {
            string macaddress = MacAddress();

            var service = new ServiceHUBOS();

            // A failed remote call throws from here before anything local is written.
            var values = service.GetLicenseInfo(macaddress);

            // All six keys are checked before any write, so a missing key leaves the config and
            // the database untouched.
            var paramReference = values.Where(p => p.Key == "licenseReference").FirstOrDefault() ?? throw new Exception("LICENSE_NOT_FOUND");
            var paramState = values.Where(p => p.Key == "licenseState").FirstOrDefault() ?? throw new Exception("LICENSE_STATE__NOT_FOUND");
            var paramDateStart = values.Where(p => p.Key == "licenseDateStart").FirstOrDefault() ?? throw new Exception("LICENSE_DATE_START_NOT_FOUND");
            var paramDateEnd = values.Where(p => p.Key == "licenseDateEnd").FirstOrDefault() ?? throw new Exception("LICENSE_DATE_END_NOT_FOUND");
            var paramShopReference = values.Where(p => p.Key == "shopReference").FirstOrDefault() ?? throw new Exception("LICENSE_SHOP_NOT_FOUND");
            // If the user login appears more than once, the last entry wins, while the other keys
            // take the first.
            var paramUserLogin = values.Where(p => p.Key == "userLogin").LastOrDefault() ?? throw new Exception("LICENSE_USER_NOT_FOUND");

            byte[] bytes = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(paramReference.Value + macaddress));
            
            var config = LocalConfig.Instance;
            // The secure value is written before the dates are converted, so bad date text further
            // down throws after this write.
            config.Write("general", "secure", string.Concat(bytes.Select(b => b.ToString("x2"))));

            var license = _db.License.Get(paramReference.Value);

            // A row without a Reference is treated as missing and a new one is created.
            if (license == null || license.Reference == null)
            {
                var newLicense = new Data.DAO.License { Reference = paramReference.Value,
                    State = System.Convert.ToInt32(paramState.Value),
                    DateStart = System.Convert.ToDateTime(paramDateStart.Value),
                    DateEnd = System.Convert.ToDateTime(paramDateEnd.Value),
                    SecureKey = string.Concat(bytes.Select(b => b.ToString("x2"))),
                    DateLastConnection = System.DateTime.Now,
                    ActivationFail = 0
                };

                _db.License.Create(newLicense);
            }
            else
            {
                license.DateStart = System.Convert.ToDateTime(paramDateStart.Value);
                license.DateEnd = System.Convert.ToDateTime(paramDateEnd.Value);
                license.State = System.Convert.ToInt32(paramState.Value);
                license.SecureKey = string.Concat(bytes.Select(b => b.ToString("x2")));
                license.DateLastConnection = System.DateTime.Now;
                // A successful activation resets the counter that IsActive limits to 5.
                license.ActivationFail = 0;
                _db.License.Update(license);
            }

            Params p;

            p = _db.Params.Get("HUBOS_LICENSE");
            p.Value = paramReference.Value;
            _db.Params.Update(p);

            p = _db.Params.Get("HUBOS_SHOP");
            p.Value = paramShopReference.Value;
            _db.Params.Update(p);

            p = _db.Params.Get("HUBOS_LOGIN");
            p.Value = paramUserLogin.Value;
            _db.Params.Update(p);

            p = _db.Params.Get("HUBOS_TERMINAL");
            // HUBOS_TERMINAL is rewritten with the value already held in Param, not with anything
            // from the server.
            p.Value = _param.HUBOS_TERMINAL;
            _db.Params.Update(p);
        }

        public void Lock()
        {
            string reference = _param.HUBOS_LICENSE;
            var license = _db.License.Get(reference);

            // This removes the row that Get and IsActive read, so the next IsActive receives
            // whatever Get returns for a missing reference.
            _db.License.Delete(license);
        }

        public void DestroyAll()
        {
            _db.License.DeleteAll();
        }

        public void ActivationFail()
        {
            string reference = _param.HUBOS_LICENSE;
            var license = _db.License.Get(reference);

            // This adds to the same counter that IsActive stops accepting at 5.
            license.ActivationFail += 1;
            _db.License.Update(license);
        }
        #endregion
    }
}
