/*
 * Turns a cart into a receipt for a thermal printer and sends it over the port set in
 * Param.Instance.PRINTER_PORT. Print and PrintError first fill a text template held in Param by
 * swapping bracketed tokens for cart data. Print also builds the cart, order-type, card,
 * transaction and loyalty sections as more tagged text. Send then cuts the text at "[rc]" and
 * turns each tag into printer command bytes through the shared ICommandEmitter. It finishes every
 * receipt with a footer, feed and full cut before sending the bytes in one call.
 */
using SixLabors.ImageSharp.Formats.Png;
using SixLabors.ImageSharp.Processing;
using SixLabors.ImageSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ElneTro.Common;
using System.IO;
using ElneTro.UI.Component.ThermalPrinter.Utility;
using System.Linq.Expressions;
using ElneTro.UI.ViewModel;
using ElneTro.UI.Component.ThermalPrinter.Utility.Emitters;
using ElneTro.UI.Component.ThermalPrinter.Utility.Emitters.Enums;
using QRCoder;

namespace ElneTro.UI.Component.ThermalPrinter.BORNE32
{
    /// <summary>
    /// Receipt printer that turns template text into one byte stream per ticket; Test prints a
    /// fixed sample ticket instead.
    /// </summary>
    class Printer : IThermalPrinter
    {
        /// <summary>
        /// Param singleton; Test and Send read the printer port from it, and Print and PrintError
        /// read the templates.
        /// </summary>
        readonly Param _paramList;
        /// <summary>
        /// Static, so every Printer instance shares one emitter, and each new Printer replaces it.
        /// </summary>
        static ICommandEmitter command;
        public Printer()
        {
            _paramList = Param.Instance;

            command = new DefaultPrinter();

        }

        /// <summary>
        /// Sends a short test ticket: a feed, one centred styled line, another feed and a cut.
        /// </summary>
        public bool Test()
        {
            var bytes = new List<byte>();

            // Printer
            bytes.AddRange(command.FeedLines(10));
            // The style is set here with raw bytes rather than SetStyles; SetStyles(None)
            // afterwards brings later text back to normal.
            bytes.AddRange(ByteSplicer.Combine(command.CenterAlign(),
                                               new byte[] { BaseCommandValues.Cmd.GS, BaseCommandValues.Chars.StyleMode, 0x15 },
                                               command.PrintLine($"- Ticket de test -"),
                                               command.SetStyles(PrintStyle.None)));

            bytes.AddRange(ByteSplicer.Combine(command.FeedLines(10),
                                               command.FullCut()));

            RawPrinterHelper.SendBytesToPrinter(_paramList.PRINTER_PORT, bytes.ToArray());

            // Returns true whatever the printer does, because the send call's outcome is never
            // checked.
            return true;
        }

        /// <summary>
        /// Turns tagged template text into printer bytes and prints it. value2, when not empty, is
        /// printed as-is after the footer line.
        /// </summary>
        void Send(string value, string value2 = null)
        {
            // Each "[rc]" ends a segment, so "[h1]Hello[rc][pc]World" gives "[h1]Hello" and
            // "[pc]World". A trailing "[rc]" leaves an empty segment, which is skipped.
            var split = value.Split(new[] { "[rc]" }, StringSplitOptions.None);

            var bytes = new List<byte>();

            for (int loop = 0; loop < split.Length; loop++)
            {
                // Only segments that begin with "[" produce output; any other segment is dropped.
                if (split[loop] != "" && split[loop].Substring(0, 1) == "[")
                {
                    // The first four characters choose the layout. Replace then removes every copy
                    // of the tag in the segment, not only the leading one.
                    switch (split[loop].Substring(0, 4))
                    {
                        // [h1], [h2] and [h3] all print the same way: centred, bold and double
                        // width, with styles reset afterwards.
                        case "[h1]":
                            bytes.AddRange(ByteSplicer.Combine(command.CenterAlign(),
                                                               command.SetStyles(PrintStyle.Bold | PrintStyle.DoubleWidth),
                                                               command.PrintLine(split[loop].Replace("[h1]", "")),
                                                               command.SetStyles(PrintStyle.None)));
                            break;
                        case "[h2]":
                            bytes.AddRange(ByteSplicer.Combine(command.CenterAlign(),
                                                               command.SetStyles(PrintStyle.Bold | PrintStyle.DoubleWidth),
                                                               command.PrintLine(split[loop].Replace("[h2]", "")),
                                                               command.SetStyles(PrintStyle.None)));
                            break;
                        case "[h3]":
                            bytes.AddRange(ByteSplicer.Combine(command.CenterAlign(),
                                                               command.SetStyles(PrintStyle.Bold | PrintStyle.DoubleWidth),
                                                               command.PrintLine(split[loop].Replace("[h3]", "")),
                                                               command.SetStyles(PrintStyle.None)));
                            break;
                        // [h0] sets its style with raw bytes rather than SetStyles, then resets to
                        // no style like the other headings.
                        case "[h0]":
                            bytes.AddRange(ByteSplicer.Combine(command.CenterAlign(),
                                                               new byte[] { BaseCommandValues.Cmd.GS, BaseCommandValues.Chars.StyleMode, 0x33 },
                                                               command.PrintLine(split[loop].Replace("[h0]", "")),
                                                               command.SetStyles(PrintStyle.None)));
                            break;
                        // [pl], [pc] and [pr] write text encoded as IBM865 instead of going
                        // through PrintLine, then add one feed.
                        case "[pl]":
                            bytes.AddRange(ByteSplicer.Combine(command.LeftAlign(),
                                                               Encoding.GetEncoding("IBM865").GetBytes(split[loop].Replace("[pl]", "")),
                                                               command.FeedLines(1)));
                            break;
                        case "[pc]":
                            bytes.AddRange(ByteSplicer.Combine(command.CenterAlign(),
                                                               Encoding.GetEncoding("IBM865").GetBytes(split[loop].Replace("[pc]", "")),
                                                               command.FeedLines(1)));
                            break;
                        case "[pr]":
                            bytes.AddRange(ByteSplicer.Combine(command.RightAlign(),
                                                               Encoding.GetEncoding("IBM865").GetBytes(split[loop].Replace("[pr]", "")),
                                                               command.FeedLines(1)));
                            break;
                        // [br] adds one blank feed, and [hr] prints a centred rule of twenty
                        // dashes between two feeds.
                        case "[br]":
                            bytes.AddRange(ByteSplicer.Combine(command.FeedLines(1)));
                            break;
                        case "[hr]":
                            bytes.AddRange(ByteSplicer.Combine(command.CenterAlign(),
                                                               command.FeedLines(1),
                                                               command.PrintLine("--------------------"),
                                                               command.FeedLines(1)));
                            break;
                        default:
                            break;
                    }


                    // These prefix checks run after the switch on the same segment. The switch
                    // ignores "[img", "[cod" and "[qrc", so only these blocks act on them.
                    if (split[loop] != "" && split[loop].Length > 5 && split[loop].Substring(0, 5) == "[img]")
                    {
                        // The rest of the segment is a file path that Print or PrintError built
                        // from the shared folder root. File.ReadAllBytes throws if the file is
                        // missing.
                        bytes.AddRange(ByteSplicer.Combine(command.CenterAlign(),
                                                           command.PrintImage(File.ReadAllBytes(split[loop].Replace("[img]", "")),true,true,-1,1)));

                    }

                    // Code128 barcode: the data follows the tag, and data of one character or less
                    // is skipped.
                    if (split[loop] != "" && split[loop].Length > 8 && split[loop].Substring(0, 9) == "[code128]")
                    {
                        #region imprimeBarre1Del
                        string toSend = split[loop].Replace("[code128]", "");
                        if (string.IsNullOrEmpty(toSend) || toSend.Length <= 1)
                            continue;

                        // The length byte is the data length plus 2, so "12345" gives 7. Each char
                        // is cast to byte, which keeps only its low 8 bits.
                        bytes.AddRange(ByteSplicer.Combine(command.CenterAlign(), 
                            new byte[] { 0x1d, 0x77, 0x03 }, 
                            new byte[] { 0x1d, 0x68, 0x64 }, 
                            new byte[] { 0x1d, 0x6b, 0x49, (byte)(toSend.Length + 2), 0x7b, 0x41 }, 
                            toSend.ToCharArray().Select(x => (byte)x).ToArray()));
                        #endregion
                    }

                    // QR code: the text after the tag becomes the code's data.
                    if (split[loop] != "" && split[loop].Length > 7 && split[loop].Substring(0, 8) == "[qrcode]")
                    {
                        #region Print QrCode

                        string qrValue = split[loop].Replace("[qrcode]", "");

                        // The stored length is the data length plus 3, split into a low and a high
                        // byte. For 300 characters, 303 gives pL 47 and pH 1.
                        int storeLen = qrValue.Length + 3;
                        byte store_pL = (byte)(storeLen % 256);
                        byte store_pH = (byte)(storeLen / 256);

                        bytes.AddRange(ByteSplicer.Combine(command.FeedLines(1), command.CenterAlign()));


                        // Setup commands come before the store command, and the print command must
                        // come after the stored data.
                        bytes.AddRange(new byte[] { 0x1d, 0x28, 0x6b, 0x04, 0x00, 0x31, 0x41, 0x32, 0x00 });
                        bytes.AddRange(new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x43, 0x08 });
                        bytes.AddRange(new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x45, 0x30 });
                        bytes.AddRange(new byte[] { 0x1d, 0x28, 0x6b, store_pL, store_pH, 0x31, 0x50, 0x30 });
                        bytes.AddRange(qrValue.ToCharArray().Select(x => (byte)x));

                        bytes.AddRange(new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x51, 0x30 }); // printqrcode -> The binary data sent is composed of ASCII values ranges from 0 - 255 in decimal.
                        #endregion
                    }

                }
            }

            // This footer line and the final cut are added to every ticket, whatever the template
            // holds.
            bytes.AddRange(ByteSplicer.Combine(command.CenterAlign(),
                                               command.PrintLine("- ticket de commande uniquement -")));

            if (!string.IsNullOrEmpty(value2))
                bytes.AddRange(ByteSplicer.Combine(command.LeftAlign(),
                                                   command.FeedLines(1),
                                                   command.Print(value2),
                                                   command.FeedLines(1)));

            // Three feeds and then a full cut; all the bytes go to the port in a single send.
            bytes.AddRange(ByteSplicer.Combine(command.FeedLines(3),
                                               command.FullCut()));

            RawPrinterHelper.SendBytesToPrinter(_paramList.PRINTER_PORT, bytes.ToArray());
        }

        /// <summary>
        /// Fills PRINTER_TEMPLATE from the cart and prints it, passing the payment terminal's
        /// TransactionTicket, if there is one, to Send.
        /// </summary>
        public void Print(Cart cart)
        {
            // Simple tokens are replaced first; the "[cart]" block below adds more tagged text.
            string actLocalConfig = Param.Instance.PRINTER_TEMPLATE;
            actLocalConfig = actLocalConfig.Replace("[date]", string.Format("Le {0}", System.DateTime.Now.ToString("dd/MM/yyyy H:mm")));
            actLocalConfig = actLocalConfig.Replace("[total]", string.Format("{0:#0.00}", cart.Amount));
            actLocalConfig = actLocalConfig.Replace("[ticket]", cart.Reference);
            // The tag is kept and the folder path is put after it, so "[img]logo.bmp" becomes
            // "[img]<root>\img\logo.bmp" and Send reads that file.
            actLocalConfig = actLocalConfig.Replace("[img]", "[img]" + LocalConfig.Instance.SharedFolderRoot + "\\img\\");
            actLocalConfig = actLocalConfig.Replace("[trestle]", cart.TrestleNumber);
            // Keeps the tag and adds the cart barcode after it, so Send prints the barcode.
            actLocalConfig = actLocalConfig.Replace("[code128]", "[code128]" + cart.BarCode);

            // [card], [transaction] and [customer] are filled only when the template has [cart];
            // otherwise they stay as text.
            if (actLocalConfig.IndexOf("[cart]") != -1)
            {
                string cartLine = string.Empty;
                foreach (ViewModel.Product product in cart.ProductList)
                {
                    string productName = !string.IsNullOrEmpty(product.CustomContent) ? product.Name + ", " + product.CustomContent.ToUpper() : product.Name;
                    // One product gives a left line and a right-aligned amount padded to 9
                    // characters in the current culture. Quantity 2, "Burger", custom "no onion",
                    // amount 3.5 gives "[pl]2x Burger, NO ONION[rc][pr]     3.50 ".
                    cartLine = cartLine + string.Format("[pl]{0}[rc][pr]{1,9:N2} ", product.Quantity.ToString() + "x " + productName, Math.Round(product.Amount, 2));

                    // Tax text is added only when PRINTER_WRITE_TAX is exactly "1".
                    if (Param.Instance.PRINTER_WRITE_TAX == "1")
                        cartLine += string.Format("  {0}", product.TaxFormat);
                    
                    cartLine+="[rc]";

                    // Menu items are indented, and each compares its quantity with
                    // MenuDefaultQuantity.
                    if (product.IsMenu)
                    {
                        foreach (ViewModel.Product menuProduct in product.ProductList)
                        {
                            string menuProductName = !string.IsNullOrEmpty(menuProduct.CustomContent) ? menuProduct.Name + ", " + menuProduct.CustomContent.ToUpper() : menuProduct.Name;

                            // At the default quantity, the name prints alone. Above it, the name
                            // prints, then the extra: default 1 and quantity 3 gives "-> 2x name".
                            // Below it, 0 gives "SANS" and quantities above 1 show a count.
                            if (menuProduct.MenuDefaultQuantity == menuProduct.Quantity)
                                cartLine = cartLine + "[pl]      " + menuProductName + "[rc]";
                            else
                            if (menuProduct.Quantity > menuProduct.MenuDefaultQuantity)
                            {
                                cartLine = cartLine + "[pl]      " + menuProductName + "[rc]";
                                cartLine = cartLine + $"[pl]      -> {menuProduct.Quantity - menuProduct.MenuDefaultQuantity}x {menuProductName}[rc]";
                            }
                            else
                            if (menuProduct.Quantity > 1)
                                cartLine = cartLine + $"[pl]      -> {menuProduct.Quantity}x {menuProductName}[rc]";
                            else
                            if (menuProduct.Quantity == 0)
                                cartLine = cartLine + $"[pl]      -> SANS {menuProductName}[rc]";
                            else
                                cartLine = cartLine + $"[pl]      -> {menuProductName}[rc]";

                            // An item to be handed over later gets a "REMIS PLUS TARD" line, at
                            // menu item and at product level.
                            if (menuProduct.IsFetchedLater != null && menuProduct.IsFetchedLater.Value)
                                cartLine += "[pl]     -> REMIS PLUS TARD[rc]";
                        }
                        cartLine += "[rc]";
                    }

                    if (product.IsFetchedLater != null && product.IsFetchedLater.Value)
                        cartLine += "[pl]     -> REMIS PLUS TARD[rc]";

                }

                // The order-type heading is put before the product lines; unknown values add
                // nothing.
                if (!string.IsNullOrEmpty(cart.ConsumptionChoice))
                {
                    switch (cart.ConsumptionChoice)
                    {
                        case "takeaway":
                            cartLine = $"[h3]*** A EMPORTER ***[rc][br][rc][br][rc]" + cartLine;
                            break;
                        case "onspot":
                            cartLine = $"[h3]*** SUR PLACE ***[rc][br][rc][br][rc]" + cartLine;
                            break;
                        case "booking":
                            // Booking always shows the delivery date. Name and phone are added
                            // only when both keys have non-null values.
                            if (cart.PaymentInfo != null && cart.PaymentInfo.GetValueOrDefault("BookingName") != null && cart.PaymentInfo.GetValueOrDefault("BookingPhone") != null)
                                cartLine = $"[h3]*** PRE-COMMANDE ***[rc][br][rc][br][rc]" + $"[h3]POUR LE {cart.DeliverySelected.ToString("dd/MM/yyyy")}[rc][br][rc]" + $"[h3]{cart.PaymentInfo["BookingName"]}[rc][h3]{cart.PaymentInfo["BookingPhone"]}[rc][br][rc][br][rc]" + cartLine;
                            else
                                cartLine = $"[h3]*** PRE-COMMANDE ***[rc][br][rc][br][rc]" + $"[h3]POUR LE {cart.DeliverySelected.ToString("dd/MM/yyyy")}[rc][br][rc]" + cartLine;
                            break;
                        default:
                            break;

                    }
                }


                // Card details are masked to their last four characters, so "1234567890" prints as
                // "************7890". Values of four characters or fewer print whole.
                actLocalConfig = actLocalConfig.Replace("[cart]", cartLine);

                if (cart.PaymentInfo != null && cart.PaymentInfo.ContainsKey("CardNumber") && !string.IsNullOrEmpty(cart.PaymentInfo["CardNumber"]))
                    actLocalConfig = actLocalConfig.Replace("[card]", string.Format("Carte débitée:" + Environment.NewLine + "************{0}", cart.PaymentInfo["CardNumber"].Length > 4 ? cart.PaymentInfo["CardNumber"].Substring(cart.PaymentInfo["CardNumber"].Length - 4, 4) : cart.PaymentInfo["CardNumber"]));

                // Like [card], [transaction] stays as text when there is no TransactionId.
                if (cart.PaymentInfo != null && cart.PaymentInfo.ContainsKey("TransactionId") && !string.IsNullOrEmpty(cart.PaymentInfo["TransactionId"]))
                    actLocalConfig = actLocalConfig.Replace("[transaction]", string.Format("[pl]Transaction bancaire : {0}[rc][br][rc]", cart.PaymentInfo["TransactionId"]));


                // The loyalty block has three cases: selected vouchers, a positive balance, or
                // only the name and reference.
                if (cart.Customer != null)
                {
                    if (cart.Customer.Fidelity != null && cart.Customer.Fidelity.VoucherList != null && cart.Customer.Fidelity.VoucherList.Count > 0)
                    {
                        // Only vouchers marked selected are listed, with "€" printed as " EUR".
                        List<Voucher> vouchers = cart.Customer.Fidelity.VoucherList.Where(v => v.IsSelected == true).ToList();

                        string messageVoucher = string.Empty;
                        foreach (var voucher in vouchers)
                        {
                            messageVoucher += "[pl]Avantage: " + voucher.Name.Replace("€", " EUR") + "[rc]";
                        }

                        // The discount is summed over all products and shown in fr-fr format, so
                        // 2.5 prints as "2,50".
                        var totalDiscount = cart.ProductList.Sum(x => x.Discount);
                        if (totalDiscount > 0)
                        {
                            messageVoucher += "[pr]Total remises " + string.Format(System.Globalization.CultureInfo.GetCultureInfo("fr-fr"), "{0:0.00}", Math.Round(totalDiscount, 2)) + " EUR[rc]";
                        }

                        actLocalConfig = actLocalConfig.Replace("[customer]", string.Format("[h3]*** VOTRE FIDELITE ***[rc][br][rc][pl]{0} {1}[rc][pr]réf {2}[rc]{3}[br][rc][h3]Solde {4}[rc][br][rc]", cart.Customer.Firstname, cart.Customer.Lastname, cart.Customer.Reference, messageVoucher, cart.Customer.Fidelity?.BalanceFormat));
                    }
                    else if (cart.Customer.Fidelity != null && cart.Customer.Fidelity.Amount > 0)
                    {
                        // Si l'utilisateur a de la cagnotte, on l'affiche
                        string messageCagnotteUtilisee = "";
                        // The amount of loyalty balance used is shown only when it is above zero.
                        if (cart.LoyaltyUsed > 0)
                        {
                            messageCagnotteUtilisee = "[pr]Cagnotte utilisée " + string.Format(System.Globalization.CultureInfo.GetCultureInfo("fr-fr"), "{0:0.00}", Math.Round(cart.LoyaltyUsed, 2)) + " EUR[rc]";
                        }

                        actLocalConfig = actLocalConfig.Replace("[customer]", string.Format("[h3]*** VOTRE FIDELITE ***[rc][br][rc][pl]{0} {1}[rc][pr]réf {2}[rc]{3}[br][rc][h3]Solde {4}[rc][br][rc]", cart.Customer.Firstname, cart.Customer.Lastname, cart.Customer.Reference, messageCagnotteUtilisee, string.Format(System.Globalization.CultureInfo.GetCultureInfo("fr-fr"), "{0:0.00}", Math.Round((decimal)cart.Customer.Fidelity?.Amount, 2))));
                    }
                    else
                    {
                        actLocalConfig = actLocalConfig.Replace("[customer]", string.Format("[h3]*** VOTRE FIDELITE ***[rc][br][rc][pl]{0} {1}[rc][pr]réf {2}[rc][br][rc]", cart.Customer.Firstname, cart.Customer.Lastname, cart.Customer.Reference));
                    }
                }
                else
                {
                    // With no customer, only the exact text "[customer][rc]" is removed; a lone
                    // [customer] stays.
                    actLocalConfig = actLocalConfig.Replace("[customer][rc]", "");
                }

            }

            Send(actLocalConfig, cart.PaymentInfo != null && cart.PaymentInfo.ContainsKey("TransactionTicket") ? cart.PaymentInfo["TransactionTicket"] : null);
        }

        /// <summary>
        /// Fills PRINTER_TEMPLATE_ERROR with the simple tokens only, with no cart, card or customer
        /// sections.
        /// </summary>
        public void PrintError(Cart cart)
        {
            string actLocalConfig = Param.Instance.PRINTER_TEMPLATE_ERROR;
            actLocalConfig = actLocalConfig.Replace("[date]", string.Format("Le {0}", System.DateTime.Now.ToString("dd/MM/yyyy H:mm")));
            actLocalConfig = actLocalConfig.Replace("[total]", string.Format("{0:#0.00}", cart.Amount));
            actLocalConfig = actLocalConfig.Replace("[ticket]", cart.Reference);
            actLocalConfig = actLocalConfig.Replace("[img]", "[img]" + LocalConfig.Instance.SharedFolderRoot + "\\img\\");
            actLocalConfig = actLocalConfig.Replace("[code128]", "[code128]" + cart.BarCode);
            // Here the TransactionTicket goes into the template as a [pl] line, so Send is called
            // without value2.
            actLocalConfig += cart.PaymentInfo != null && cart.PaymentInfo.ContainsKey("TransactionTicket") ? "[pl]" + cart.PaymentInfo["TransactionTicket"] + "[rc][br][rc]" : "";
            Send(actLocalConfig);
        }
    }
}
