/*
 * Turns a cart into a printed receipt for a thermal printer connected through a serial port. Print
 * and PrintError first fill a text template from Param with cart data, giving a string of
 * bracketed tags separated by [rc]. Send then walks those segments, maps each tag to commands from
 * the shared command emitter, adds a fixed footer, the optional payment ticket, a feed and a full
 * cut, and writes the whole byte buffer in one call. The serial printer object is built in the
 * constructor and disposed at the end of Send or Test, so every job needs a constructed instance
 * first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using ElneTro.Common;
using ElneTro.UI.Component.ThermalPrinter.Utility;
using ElneTro.UI.Component.ThermalPrinter.Utility.Emitters.Enums;
using ElneTro.UI.Component.ThermalPrinter.Utility.Emitters;
using ElneTro.UI.Component.ThermalPrinter.Utility.Printers;
using ElneTro.UI.ViewModel;

namespace ElneTro.UI.Component.ThermalPrinter.EPSON
{
    /// <summary>
    /// IThermalPrinter implementation that holds one serial printer object and the emitter used to
    /// build every command sequence.
    /// </summary>
    class Printer : IThermalPrinter
    {
        /// <summary>
        /// Settings singleton read in the constructor for the port name and speed.
        /// </summary>
        private readonly Param _paramList;
        /// <summary>
        /// Output device written once per job by Send or Test and disposed straight after that
        /// write.
        /// </summary>
        private BasePrinter printer;
        /// <summary>
        /// Static, so all instances share it, and each constructor call replaces it with a new
        /// DefaultPrinter.
        /// </summary>
        private static ICommandEmitter command;

        /// <summary>
        /// PRINTER_SPEED must hold an integer string, or int.Parse throws FormatException and no
        /// instance is created. Both branches of the port test build the same SerialPrinter from
        /// PRINTER_PORT and the parsed speed.
        /// </summary>
        public Printer()
        {
            _paramList = Param.Instance;

            command = new DefaultPrinter();

            if (_paramList.PRINTER_PORT.StartsWith("COM"))
            {
                printer = new SerialPrinter(_paramList.PRINTER_PORT, int.Parse(_paramList.PRINTER_SPEED));
            }
            else
            {
                printer = new SerialPrinter(_paramList.PRINTER_PORT, int.Parse(_paramList.PRINTER_SPEED));
            }

        }

        /// <summary>
        /// Prints a test slip: ten blank lines, a centred line in a raw GS style mode, a style
        /// reset, ten more lines and a full cut. It returns true once Write and Dispose return, and
        /// any exception from them reaches the caller.
        /// </summary>
        public bool Test()
        {
            List<byte> data = new List<byte>();

            data.AddRange(ByteSplicer.Combine(
                command.FeedLines(10)
            ));

            // The style bytes go in directly rather than through SetStyles, and
            // SetStyles(PrintStyle.None) afterwards returns later text to normal.
            data.AddRange(ByteSplicer.Combine(
                command.CenterAlign(),
                new byte[] { BaseCommandValues.Cmd.GS, BaseCommandValues.Chars.StyleMode, 21 },
                command.PrintLine("- Ticket de test -"),
                command.SetStyles(PrintStyle.None)
            ));

            data.AddRange(ByteSplicer.Combine(
                command.FeedLines(10),
                command.FullCut()
            ));

            printer.Write(data.ToArray());
            printer.Dispose();

            return true;
        }

        /// <summary>
        /// Parses the tag markup into one byte buffer. Segments come from splitting on [rc]. An
        /// empty segment, or one not starting with '[', adds nothing, so untagged text never
        /// prints. The tag is removed with Replace, which strips every copy of it from the segment,
        /// not only the leading one.
        /// </summary>
        private void Send(string value, string paymentTicket = null)
        {
            var items = value.Split(new[] { "[rc]" }, StringSplitOptions.None);

            List<byte> data = new List<byte>();

            for (var i = 0; i < items.Length; i++)
            {
                // A segment that starts with '[' must be at least four characters long, or
                // Substring(0, 4) throws ArgumentOutOfRangeException.
                if (items[i] != "" && items[i].Substring(0, 1) == "[")
                {
                    // Four-character tags pick the layout here. Longer tags ([img], [code128],
                    // [qrcode]) match no case and are handled by the prefix tests below. A tag
                    // that matches nothing, such as an unreplaced [card], prints nothing.
                    switch (items[i].Substring(0, 4))
                    {
                        // [h1], [h2] and [h3] emit the same bytes: centred, bold and double width,
                        // then a reset so later segments print plain.
                        case "[h1]":
                            data.AddRange(ByteSplicer.Combine(
                                command.CenterAlign(),
                                command.SetStyles(PrintStyle.Bold | PrintStyle.DoubleWidth),
                                command.PrintLine(items[i].Replace("[h1]", "")),
                                command.SetStyles(PrintStyle.None)
                            ));
                            break;
                        case "[h2]":
                            data.AddRange(ByteSplicer.Combine(
                                command.CenterAlign(),
                                command.SetStyles(PrintStyle.Bold | PrintStyle.DoubleWidth),
                                command.PrintLine(items[i].Replace("[h2]", "")),
                                command.SetStyles(PrintStyle.None)
                            ));
                            break;
                        case "[h3]":
                            data.AddRange(ByteSplicer.Combine(
                                command.CenterAlign(),
                                command.SetStyles(PrintStyle.Bold | PrintStyle.DoubleWidth),
                                command.PrintLine(items[i].Replace("[h3]", "")),
                                command.SetStyles(PrintStyle.None)
                            ));
                            break;
                        case "[h0]":
                            data.AddRange(ByteSplicer.Combine(
                                command.CenterAlign(),
                                new byte[] { BaseCommandValues.Cmd.GS, BaseCommandValues.Chars.StyleMode, 51 },
                                command.PrintLine(items[i].Replace("[h0]", "")),
                                command.SetStyles(PrintStyle.None)
                            ));
                            break;
                        // Plain text is encoded with code page IBM865 and sent without PrintLine,
                        // so FeedLines(1) ends the line.
                        case "[pl]":
                            data.AddRange(ByteSplicer.Combine(
                                command.LeftAlign(),
                                Encoding.GetEncoding("IBM865").GetBytes(items[i].Replace("[pl]", "")),
                                command.FeedLines(1)
                            ));
                            break;
                        case "[pc]":
                            data.AddRange(ByteSplicer.Combine(
                                command.CenterAlign(),
                                Encoding.GetEncoding("IBM865").GetBytes(items[i].Replace("[pc]", "")),
                                command.FeedLines(1)
                            ));
                            break;
                        case "[pr]":
                            data.AddRange(ByteSplicer.Combine(
                                command.RightAlign(),
                                Encoding.GetEncoding("IBM865").GetBytes(items[i].Replace("[pr]", "")),
                                command.FeedLines(1)
                            ));
                            break;

                        case "[br]":
                            data.AddRange(ByteSplicer.Combine(
                                command.FeedLines(1)
                            ));
                            break;

                        // Prints a centred row of dashes with a blank line above and below.
                        case "[hr]":
                            data.AddRange(ByteSplicer.Combine(
                                command.CenterAlign(),
                                command.FeedLines(1),
                                command.PrintLine("--------------------"),
                                command.FeedLines(1)
                            ));
                            break;
                    }

                    // The rest of the segment is a file path read whole with File.ReadAllBytes. A
                    // missing file throws, and the job is then never written.
                    if (items[i] != "" && items[i].Length > 5 && items[i].Substring(0, 5) == "[img]")
                    {
                        data.AddRange(ByteSplicer.Combine(
                            command.CenterAlign(),
                            command.PrintImage(File.ReadAllBytes(items[i].Replace("[img]", "")), true, true, -1, 1)
                        ));
                    }

                    // Length > 8 allows a segment of exactly nine characters, so Substring(0, 9)
                    // is safe. A bare tag or a single character of data prints nothing, because
                    // the payload must be at least two characters long.
                    if (items[i] != "" && items[i].Length > 8 && items[i].Substring(0, 9) == "[code128]")
                    {
                        var code128 = items[i].Replace("[code128]", "");

                        if (!string.IsNullOrEmpty(code128) && code128.Length > 1)
                        {
                            // Centred CODE128 barcode, 320 dots high with the thickest bars, using
                            // code set B.
                            data.AddRange(ByteSplicer.Combine(
                                command.CenterAlign(),
                                command.SetBarcodeHeightInDots(320),
                                command.SetBarWidth(BarWidth.Thickest),
                                command.PrintBarcode(BarcodeType.CODE128, items[i].Replace("[code128]", ""), BarcodeCode.CODE_B)
                            ));
                        }
                    }

                    // Builds a QR code from raw GS ( k function blocks rather than emitter calls.
                    // Each block below follows the byte layout in its own comment.
                    if (items[i] != "" && items[i].Length > 7 && items[i].Substring(0, 8) == "[qrcode]")
                    {
                        var code128 = items[i].Replace("[qrcode]", "");

                        // The store command's length counts the three bytes cn, fn and m plus the
                        // data, split little-endian into pL and pH. For 300 characters: 303 gives
                        // pL = 303 % 256 = 47 and pH = 303 / 256 = 1.
                        var store_len = code128.Length + 3;
                        byte store_pl = (byte)(store_len % 256);
                        byte store_ph = (byte)(store_len / 256);

                        data.AddRange(ByteSplicer.Combine(
                            command.FeedLines(1),
                            command.CenterAlign()
                        ));

                        /* QRCode settings */
                        // Select the model
                        // Hex     1D      28      6B      04      00      31      41      n1(x32)     n2(x00) - size of model
                        // set n1 [49 x31, model 1] [50 x32, model 2] [51 x33, micro qr code]
                        // https://reference.epson-biz.com/modelcode/P80II/model_en_revc/refer/commands/qr.html
                        data.AddRange(new byte[] { 29, 40, 107, 4, 0, 49, 65, 50, 0 });

                        // Set the size of module
                        // Hex      1D      28      6B      03      00      31      43      n
                        // n depends on the printer
                        // https://reference.epson-biz.com/modelcode/P80II/model_en_revc/refer/commands/qr.html
                        data.AddRange(new byte[] { 29, 40, 107, 3, 0, 49, 67, 8 });

                        // Select the error correction level 
                        // Hex      1D      28      6B      03      00      31      45      n
                        // Set n for error correction [48 x30 -> 7%] [49 x31-> 15%] [50 x32 -> 25%] [51 x33 -> 30%] 
                        // https://reference.epson-biz.com/modelcode/P80II/model_en_revc/refer/commands/qr.html
                        data.AddRange(new byte[] { 29, 40, 107, 3, 0, 49, 69, 48 });

                        // Store the data in the symbol storage area
                        // Hex      1D      28      6B      pL      pH      31      50      30      d1...dk
                        // https://reference.epson-biz.com/modelcode/P80II/model_en_revc/refer/commands/qr.html
                        //          1D          28          6B         pL          pH  cn(49->x31) fn(80->x50) m(48->x30) d1…dk
                        data.AddRange(new byte[] { 29, 40, 107, store_pl, store_ph, 49, 80, 48 });
                        // Each char is cast straight to a byte, so only its low eight bits are
                        // sent. The length above counts chars, which keeps the two in step.
                        data.AddRange(code128.ToCharArray().Select(x => (byte)x));

                        // Print the symbol data in the symbol storage area
                        // Hex      1D      28      6B      03      00      31      51      m
                        // https://reference.epson-biz.com/modelcode/P80II/model_en_revc/refer/commands/qr.html
                        data.AddRange(new byte[] { 29, 40, 107, 3, 0, 49, 81, 48 });
                    }
                }
            }

            // This footer is added after every job, including PrintError, whatever the template
            // holds.
            data.AddRange(ByteSplicer.Combine(
                command.CenterAlign(),
                command.PrintLine("- ticket de commande uniquement -")
            ));

            // The payment ticket follows the footer and goes through command.Print without tag
            // parsing. Any [rc] inside it is therefore sent as literal text.
            if (!string.IsNullOrEmpty(paymentTicket))
            {
                data.AddRange(ByteSplicer.Combine(
                    command.LeftAlign(),
                    command.FeedLines(1),
                    command.Print(paymentTicket),
                    command.FeedLines(1)
                ));
            }

            data.AddRange(ByteSplicer.Combine(
                command.FeedLines(3),
                command.FullCut()
            ));

            // The whole receipt is written in a single call and the printer object is then
            // disposed.
            printer.Write(data.ToArray());
            printer.Dispose();
        }

        /// <summary>
        /// Fills PRINTER_TEMPLATE in a fixed order and passes the result to Send. [img] and
        /// [code128] keep their tag and gain a payload, so Send can still recognise them. [card],
        /// [transaction] and [customer] are only replaced when the template contains [cart];
        /// otherwise they stay as unmatched tags.
        /// </summary>
        public void Print(Cart cart)
        {
            string value = Param.Instance.PRINTER_TEMPLATE;
            // Builds "Le " followed by day/month/year and the hour without a leading zero, taken
            // from the local clock.
            value = value.Replace("[date]", string.Format("Le {0}", DateTime.Now.ToString("dd/MM/yyyy H:mm")));
            // The #0.00 format keeps at least one integer digit and two decimals, e.g. 7.5 gives
            // "7.50", with the current culture's separator.
            value = value.Replace("[total]", string.Format("{0:#0.00}", cart.Amount));
            value = value.Replace("[ticket]", cart.Reference);
            // A template segment "[img]logo.png" becomes "[img]" plus SharedFolderRoot plus
            // "\img\logo.png", the path that Send reads.
            value = value.Replace("[img]", "[img]" + LocalConfig.Instance.SharedFolderRoot + @"\img\");
            value = value.Replace("[trestle]", cart.TrestleNumber);
            value = value.Replace("[code128]", "[code128]" + cart.BarCode);

            if (value.IndexOf("[cart]") != -1)
            {
                var products = string.Empty;
                string product;
                for (var i = 0; i < cart.ProductList.Count; i++)
                {
                    var item = cart.ProductList[i];

                    // A product with custom content prints as its name, a comma, then that content
                    // in upper case.
                    product = !string.IsNullOrEmpty(item.CustomContent) ? item.Name + ", " + item.CustomContent.ToUpper() : item.Name;

                    // The item line and its amount become two segments: the name left-aligned,
                    // then the amount right-aligned on its own line, with two decimals and
                    // padded to nine characters.
                    products += string.Format(
                        "[pl]{0}[rc][pr]{1,9:N2} ",
                        item.Quantity + "x " + product,
                        Math.Round(item.Amount, 2)
                    );

                    // When PRINTER_WRITE_TAX is "1", the tax text is added to the same
                    // right-aligned segment as the amount, before the [rc] that closes it.
                    if (Param.Instance.PRINTER_WRITE_TAX == "1")
                    {
                        products += string.Format("  {0}", item.TaxFormat);
                    }

                    products += "[rc]";

                    // Menu components print on indented [pl] lines, each compared with its default
                    // quantity. For default 1 and quantity 3, the name prints and then "-> 2x
                    // name". At the default, only the name prints. Below the default, quantity 0
                    // prints "-> SANS name", quantities above 1 print "-> Nx name", and the rest,
                    // such as 1, print "-> name".
                    if (item.IsMenu) {
                        foreach(var prd in item.ProductList)
                        {
                            var prdName = !string.IsNullOrEmpty(prd.CustomContent) ? prd.Name + ", " + prd.CustomContent.ToUpper() : prd.Name;

                            if (prd.MenuDefaultQuantity == prd.Quantity)
                            {
                                products += "[pl]      " + prdName + "[rc]";
                            }
                            else if (prd.Quantity > prd.MenuDefaultQuantity)
                            {
                                products += "[pl]      " + prdName + "[rc]";
                                products += $"[pl]      -> {(prd.Quantity - prd.MenuDefaultQuantity)}x {prdName}[rc]";
                            }
                            else if (prd.Quantity > 1)
                            {
                                products += $"[pl]      -> {prd.Quantity}x {prdName}[rc]";
                            }
                            else if (prd.Quantity == 0)
                            {
                                products += $"[pl]      -> SANS {prdName}[rc]";
                            }
                            else
                            {
                                products += "[pl]      -> " + prdName + "[rc]";
                            }

                            // A null IsFetchedLater counts as false. Only true adds the "REMIS
                            // PLUS TARD" line.
                            if (prd.IsFetchedLater.HasValue)
                            {
                                if (prd.IsFetchedLater.Value)
                                {
                                    products += "[pl]     -> REMIS PLUS TARD[rc]";
                                }
                            }
                        }
                        
                        // The extra [rc] gives an empty segment, which Send skips, so it prints
                        // nothing.
                        products += "[rc]";                        
                    }

                    if (item.IsFetchedLater.HasValue)
                    {
                        if (item.IsFetchedLater.Value)
                        {
                            products += "[pl]     -> REMIS PLUS TARD[rc]";
                        }
                    }
                }

                // The choice adds a heading before the product lines. A value other than the three
                // handled here leaves them unchanged.
                if (!string.IsNullOrEmpty(cart.ConsumptionChoice))
                {
                    switch (cart.ConsumptionChoice)
                    {
                        case "takeaway":
                            products = "[h3]*** A EMPORTER ***[rc]" + "[br][rc]" + "[br][rc]" + products;
                            break;

                        case "onspot":
                            products = "[h3]*** SUR PLACE ***[rc]" + "[br][rc]" + "[br][rc]" + products;
                            break;

                        case "booking":
                            // GetValueOrDefault yields null for a missing key, so the name and
                            // phone lines are added only when both entries exist.
                            if (cart.PaymentInfo != null && cart.PaymentInfo.GetValueOrDefault("BookingName") != null && cart.PaymentInfo.GetValueOrDefault("BookingPhone") != null)
                            {
                                products = "[h3]*** PRE-COMMANDE ***[rc]"
                                    + "[br][rc]" + "[br][rc]"
                                    + "[h3]" + $"POUR LE {cart.DeliverySelected.ToString("dd/MM/yyyy")}" + "[rc]"
                                    + "[br][rc]"
                                    + "[h3]" + cart.PaymentInfo["BookingName"] + "[rc]"
                                    + "[h3]" + cart.PaymentInfo["BookingPhone"] + "[rc]"
                                    + "[br][rc]" + "[br][rc]"
                                    + products;
                            }
                            else
                            {
                                products = "[h3]*** PRE-COMMANDE ***[rc]"
                                    + "[br][rc]" + "[br][rc]"
                                    + "[h3]" + $"POUR LE {cart.DeliverySelected.ToString("dd/MM/yyyy")}" + "[rc]"
                                    + "[br][rc]"
                                    + products;
                            }
                            break;
                    }
                }

                // Every copy of [cart] gets the same product block.
                value = value.Replace("[cart]", products);

                // For example, 16 digits ending 3456 give twelve asterisks then 3456, and "123"
                // gives twelve asterisks then 123. The line break is Environment.NewLine rather
                // than [rc], so both lines stay in one segment.
                if (cart.PaymentInfo != null && cart.PaymentInfo.ContainsKey("CardNumber") && !string.IsNullOrEmpty(cart.PaymentInfo["CardNumber"]))
                {
                    // Numbers longer than four digits keep their last four. Numbers of four or
                    // fewer digits are shown whole after the asterisks.
                    value = value.Replace("[card]", string.Format("Carte débitée:" + Environment.NewLine + "************{0}", cart.PaymentInfo["CardNumber"].Count() > 4 ? cart.PaymentInfo["CardNumber"].Substring(cart.PaymentInfo["CardNumber"].Length - 4, 4) : cart.PaymentInfo["CardNumber"]));
                }

                // The replacement carries its own [pl], [rc] and a blank [br] line, so the
                // template needs only the bare [transaction] tag.
                if (cart.PaymentInfo != null && cart.PaymentInfo.ContainsKey("TransactionId") && !string.IsNullOrEmpty(cart.PaymentInfo["TransactionId"]))
                {
                    value = value.Replace("[transaction]", string.Format("[pl]Transaction bancaire : {0}[rc][br][rc]", cart.PaymentInfo["TransactionId"]));
                }

                if (cart.Customer != null)
                {
                    // Holds when the customer has at least one voucher, selected or not. Only
                    // selected vouchers are listed, and the block shows the balance from
                    // BalanceFormat.
                    if (cart.Customer.Fidelity != null && cart.Customer.Fidelity.VoucherList != null && cart.Customer.Fidelity.VoucherList.Count > 0)
                    {
                        List<Voucher> voucherUsedList = cart.Customer.Fidelity.VoucherList.Where(v => v.IsSelected == true).ToList();
                        string vouchers = string.Empty;
                        foreach(Voucher v in voucherUsedList)
                        {
                            // The euro sign in a voucher name is replaced with the text " EUR"
                            // before the line is sent.
                            vouchers += "[pl]Avantage: " + v.Name.Replace("€", " EUR") + "[rc]";
                        }

                        // Sums Discount over the top-level products only. A total of 3.5 prints as
                        // "3,50 EUR" because the fr-fr culture is given explicitly.
                        decimal discount = cart.ProductList.Sum(x => x.Discount);
                        if(discount > 0)
                        {
                            vouchers += "[pr]Total remises " + string.Format(CultureInfo.GetCultureInfo("fr-fr"), "{0:0.00}", Math.Round(discount, 2)) + " EUR" + "[rc]";
                        }

                        value = value.Replace(
                            "[customer]",
                            string.Format("[h3]*** VOTRE FIDELITE ***[rc][br][rc][pl]{0} {1}[rc][pr]réf {2}[rc]{3}[br][rc][h3]Solde {4}[rc][br][rc]", cart.Customer.Firstname, cart.Customer.Lastname, cart.Customer.Reference, vouchers, cart.Customer.Fidelity?.BalanceFormat)
                        );
                    }
                    else if (cart.Customer.Fidelity != null && cart.Customer.Fidelity.Amount > 0)
                    {
                        string cash = "";
                        if(cart.LoyaltyUsed > 0)
                        {
                            cash = "[pr]Cagnotte utilisée " + string.Format(CultureInfo.GetCultureInfo("fr-fr"), "{0:0.00}", Math.Round(cart.LoyaltyUsed, 2)) + " EUR" + "[rc]";
                        }                        

                        value = value.Replace(
                            "[customer]",
                            string.Format("[h3]*** VOTRE FIDELITE ***[rc][br][rc][pl]{0} {1}[rc][pr]réf {2}[rc]{3}[br][rc][h3]Solde {4}[rc][br][rc]", cart.Customer.Firstname, cart.Customer.Lastname, cart.Customer.Reference, cash, string.Format(CultureInfo.GetCultureInfo("fr-fr"), "{0:0.00}", Math.Round((double)cart.Customer.Fidelity?.Amount, 2)))
                        );
                    }
                    else
                    {
                        value = value.Replace(
                            "[customer]",
                            string.Format("[h3]*** VOTRE FIDELITE ***[rc][br][rc][pl]{0} {1}[rc][pr]réf {2}[rc][br][rc]", cart.Customer.Firstname, cart.Customer.Lastname, cart.Customer.Reference)
                        );
                    }
                }
                else
                {
                    // Removes only the exact text "[customer][rc]". A [customer] tag not followed
                    // by [rc] stays in the template.
                    value = value.Replace("[customer][rc]", "");
                }
            }

            // TransactionTicket is passed separately, so Send prints it after the footer without
            // tag parsing.
            Send(value, cart.PaymentInfo != null && cart.PaymentInfo.ContainsKey("TransactionTicket") ? cart.PaymentInfo["TransactionTicket"] : null);
        }

        /// <summary>
        /// Error variant: fills PRINTER_TEMPLATE_ERROR with the same date, total, ticket, image and
        /// barcode values, but no trestle, cart, card or customer data.
        /// </summary>
        public void PrintError(Cart cart)
        {
            string value = Param.Instance.PRINTER_TEMPLATE_ERROR;
            value = value.Replace("[date]", string.Format("Le {0}", DateTime.Now.ToString("dd/MM/yyyy H:mm")));
            value = value.Replace("[total]", string.Format("{0:#0.00}", cart.Amount));
            value = value.Replace("[ticket]", cart.Reference);
            value = value.Replace("[img]", "[img]" + LocalConfig.Instance.SharedFolderRoot + @"\img\");
            value = value.Replace("[code128]", "[code128]" + cart.BarCode);

            // Here the transaction ticket joins the template as a [pl] segment, so it prints
            // before the footer. Any [rc] inside it splits it into further segments.
            value += cart.PaymentInfo != null && cart.PaymentInfo.ContainsKey("TransactionTicket") ? "[pl]" + cart.PaymentInfo["TransactionTicket"] + "[rc][br][rc]" : "";

            // With no payment ticket argument, Send prints nothing after the footer except the
            // feed and the cut.
            Send(value);
        }
    }
}
