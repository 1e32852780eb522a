/*
 * Writes a cart as four tab-separated ticket files (PET, EX, EP and ER) in a ticket folder under
 * the common application data directory, uploads each one by FTP, and returns the number used in
 * their names. Every register-specific value comes from the shared Param singleton taken in the
 * constructor: the terminal number, the seller code, the tax and payment codes, and the FTP host
 * and credentials. Send builds and writes all four files before any upload. It then calls FTPSend
 * for EX, EP, ER and PET in that order. CleanString rewrites each product name before it goes into
 * a product line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using ElneTro.UI.ViewModel;

namespace ElneTro.UI.Component.CashRegister
{
    public class LEO250 : ICashRegister
    {
        /// <summary>
        /// Shared settings singleton; every terminal, tax, payment, seller and FTP value here is
        /// read from it when Send runs.
        /// </summary>
        readonly ElneTro.Common.Param _param;

        public void Init() { }

        public void Import() { }

        public Customer LoadCustomer(string customer) { return null; }

        public void UpdateCatalog() { }

        public LEO250()
        {
            // The ticket folder is created here because Send writes into it without creating it.
            _param = ElneTro.Common.Param.Instance;
            //Specific : if folder doesn't exist, create it
            if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\lorberia\\borne\\tmp\\ticket"))
            {
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\lorberia\\borne\\tmp\\ticket");
            }
        }

        public string Send(Cart cart, bool paid)
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\lorberia\\borne\\tmp\\ticket\\";
            // Ticket number is 100000, plus 10000 times the terminal number, plus the last five
            // digits of the cart id; e.g. terminal 3 and cart 1234567 give 100000 + 30000 + 34567
            // = 164567, which suffixes all four file names and is the returned string.
            int date = 100000 + 10000 * Convert.ToInt16(_param.TER_NUMBER) + (cart.Id % 100000);
            var cb = _param.CS_SELLER;
            // A tax rate must match one of these keys exactly as a double; any other rate throws
            // KeyNotFoundException inside the product loop, before any file is written.
            var taxDic = new Dictionary<double, string>
                    {
                        { 0.2, _param.CS_TAX_20 },
                        { 0.1, _param.CS_TAX_10 },
                        { 0.07, _param.CS_TAX_7 },
                        { 0.05, _param.CS_TAX_5 }
                    };

            StringBuilder productBuilder = new StringBuilder();
            foreach (Product product in cart.ProductList)
            {
                // A menu with a product list is written as one header line and one line per
                // component not removed (quantity 0); anything else is a single line with quantity.
                if (product.IsMenu && product.ProductList != null)
                {
                    // Header line counts the menus at their own price; the component lines carry
                    // their quantity in all the menus and only their extra prices.
                    string[] line = new string[]
                    {
                        product.Quantity.ToString(),
                        CleanString(product.Name),
                        "",
                        product.Price.ToString().Replace(",", "."),
                        (product.Price * product.Quantity).ToString().Replace(",", "."),
                        product.Reference,
                        taxDic[product.Tax.Rate],
                        product.CategoryReference,
                        "0",
                        cb,
                        "0",
                        "",
                        "0",
                        "-1~" + product.Reference
                    };

                    productBuilder.AppendLine(string.Join("\t", line));
                    // Component index starts at 2; when it reaches the count of components written
                    // it wraps to 1, e.g. three components get 2, 3, 1.
                    int id = 2;
                    // Components with quantity 0 are dropped before numbering, so the wrap of the
                    // index counts only the kept components.
                    List<Product> componentList = product.ProductList.FindAll(p => p.Quantity > 0);
                    foreach (Product extraProduct in componentList)
                    {
                        // E.g. a component of quantity 1 in 2 menus gives 2; the Replace calls
                        // turn a comma decimal separator into a dot, so 12,5 becomes 12.5.
                        line = new string[]
                        {
                            (extraProduct.Quantity * product.Quantity).ToString(),
                            CleanString(extraProduct.Name),
                            "Menu",
                            extraProduct.PriceExtra.ToString().Replace(",", "."),
                            (extraProduct.PriceExtraTotal * product.Quantity).ToString().Replace(",", "."),
                            extraProduct.Reference,
                            taxDic[extraProduct.Tax.Rate],
                            extraProduct.CategoryReference,
                            "0",
                            cb,
                            "0",
                            "",
                            "0",
                            extraProduct.Reference + "~" + id.ToString()
                        };

                        productBuilder.AppendLine(string.Join("\t", line));
                        id = componentList.Count == id ? 1 : id + 1;
                    }
                }
                else
                {
                    // Plain products and menus without a component list share this layout; e.g. 3
                    // at 2.5 gives a total of 7.5.
                    string[] line = new string[]
                    {
                        product.Quantity.ToString(),
                        CleanString(product.Name),
                        "",
                        product.Price.ToString().Replace(",", "."),
                        (product.Price * product.Quantity).ToString().Replace(",", "."),
                        product.Reference,
                        taxDic[product.Tax.Rate],
                        product.CategoryReference,
                        "0",
                        cb,
                        "0",
                        "",
                        "0",
                        "-1~" + product.Reference
                    };

                    productBuilder.AppendLine(string.Join("\t", line));
                }
            }

            //PET
            File.WriteAllText(string.Format("{0}PET_{1}", path, date), productBuilder.ToString());

            //EX
            var exBuilder = new StringBuilder();
            string[] exLine = new string[]
                {
                    "1",
                    cb,
                    "0",
                    "1"
                };

            exBuilder.AppendLine(string.Join("\t", exLine));
            File.WriteAllText(string.Format("{0}EX_{1}", path, date), exBuilder.ToString());

            //EP
            var epBuilder = new StringBuilder();
            string[] epLine = new string[]
                {
                    "1",
                };

            epBuilder.AppendLine(string.Join("\t", epLine));
            File.WriteAllText(string.Format("{0}EP_{1}", path, date), epBuilder.ToString());

            //ER
            var erBuilder = new StringBuilder();
            // The payment code is CS_PAYMENT_CARD when paid is true, else CS_PAYMENT_DIF; the
            // amount is the cart total with a dot separator.
            string[] erLine = new string[]
                {
                    paid ? _param.CS_PAYMENT_CARD : _param.CS_PAYMENT_DIF,
                    "BORNE",
                    cart.Amount.ToString().Replace(",", "."),
                    cb
                };

            erBuilder.AppendLine(string.Join("\t", erLine));
            File.WriteAllText(string.Format("{0}ER_{1}", path, date), erBuilder.ToString());

            //POST FILES
            FTPSend(path, string.Format("EX_{0}", date));
            // If the upload above or any later one throws, Send stops there, the files not yet
            // sent stay on disk and no number is returned.
            FTPSend(path, string.Format("EP_{0}", date));
            FTPSend(path, string.Format("ER_{0}", date));
            FTPSend(path, string.Format("PET_{0}", date));

            return date.ToString();
        }

        /// <summary>
        /// The target URL is CS_HOST followed directly by fileName, so the host setting must end
        /// with a path separator; the transfer uses active mode and binary mode.
        /// </summary>
        void FTPSend(string path, string fileName)
        {
            var reqFTP = (FtpWebRequest)WebRequest.Create(_param.CS_HOST + fileName);
            reqFTP.Credentials = new NetworkCredential(_param.CS_LOGIN, _param.CS_PASSWORD);
            reqFTP.Method = WebRequestMethods.Ftp.UploadFile;
            // The file is read as text and re-encoded as UTF-8 only to set ContentLength; the
            // bytes actually sent are copied from the raw file below.
            byte[] bytes;
            using (var sourceStream = new StreamReader(path + fileName))
            {
                bytes = System.Text.Encoding.UTF8.GetBytes(sourceStream.ReadToEnd());
            }
            reqFTP.ContentLength = bytes.Length;
            reqFTP.KeepAlive = true;
            reqFTP.UseBinary = true;
            reqFTP.UsePassive = false;

            //Open local file and copy to stream
            FileInfo fi = new FileInfo(path + fileName);
            var buffer = new byte[4097];
            // The loop ends once as many bytes as the file length at open time have been copied,
            // with at most the buffer size per pass.
            var total = (int)fi.Length;

            using (FileStream fs = fi.OpenRead())
            {
                using (Stream rs = reqFTP.GetRequestStream())
                {
                    while (total > 0)
                    {
                        var bytesRead = fs.Read(buffer, 0, buffer.Length);
                        rs.Write(buffer, 0, bytesRead);
                        total -= bytesRead;
                    }

                    fs.Close();
                    rs.Close();
                }
                // Getting the response completes the upload; a server refusal surfaces here as an
                // exception thrown to Send.
                reqFTP.GetResponse().Close();
            }
        }

        /// <summary>
        /// Encodes the name as ISO-8859-8, decodes those bytes as UTF-8 and upper-cases the result
        /// with the current culture; a null name throws.
        /// </summary>
        private static string CleanString(string value)
        {
            byte[] bytes = Encoding.GetEncoding("ISO-8859-8").GetBytes(value);
            value = Encoding.UTF8.GetString(bytes);
            return value.ToUpper();
        }
    }
}
