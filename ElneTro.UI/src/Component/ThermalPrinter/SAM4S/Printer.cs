/*
 * Builds receipts for a serial thermal printer from a text template and sends them as one raw byte
 * stream. Print and PrintError fill the template's bracketed tags with cart, payment and loyalty
 * data, then pass the marked-up string to Send. Send splits the string on "[rc]" and turns each
 * tagged segment into emitter commands or raw bytes. It then appends a fixed footer, an optional
 * free-text block, a feed and a cut, and writes everything in one Write call. Test writes a short
 * fixed sample the same way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElneTro.Common;
using ElneTro.UI.Component.ThermalPrinter.SAM4S;
using ElneTro.UI.Component.ThermalPrinter.Utility;
using ElneTro.UI.Component.ThermalPrinter.Utility.Emitters;
using ElneTro.UI.Component.ThermalPrinter.Utility.Emitters.Enums;
using ElneTro.UI.Component.ThermalPrinter.Utility.Printers;
using ElneTro.UI.ViewModel;

namespace ElneTro.UI.Component.ThermalPrinter.SAM4S
{
    /// <summary>
    /// Receipt printer that turns a tag-based template into byte commands and writes them to the
    /// port opened at construction.
    /// </summary>
    class Printer : IThermalPrinter
    {
        /// <summary>
        /// Settings singleton read for the port name, speed, templates and the tax-display flag.
        /// </summary>
        private readonly Param _paramList;
        /// <summary>
        /// Port wrapper opened at construction, used for one Write and then disposed by Test or
        /// Send.
        /// </summary>
        private readonly BasePrinter printer;
        /// <summary>
        /// Static, so every Printer instance shares one emitter, and each constructor call replaces
        /// it.
        /// </summary>
        private static ICommandEmitter command;

        /// <summary>
        /// Reads the port and speed from the settings and opens a SerialPrinter for them.
        /// </summary>
        public Printer()
        {
            _paramList = Param.Instance;
            command = new DefaultPrinter();
            // Both branches build the same SerialPrinter. A PRINTER_SPEED that is not an integer
            // makes int.Parse throw, so construction fails.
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
        /// Prints a fixed sample: feed, a centred title in inverted style, a style reset, more
        /// feed, then a full cut. It returns true whenever Write and Dispose do not throw.
        /// </summary>
        public bool Test()
        {
            var bytes = new List<byte>();

            bytes.AddRange(ByteSplicer.Combine(
                command.FeedLines(10)));

            // SetStyles(None) follows the title so the raw style byte sequence does not carry
            // over.
            bytes.AddRange(ByteSplicer.Combine(
                command.CenterAlign(),
                new byte[] { BaseCommandValues.Cmd.GS, BaseCommandValues.Chars.StyleMode, 0x15 }, // Invert the colors
                command.PrintLine("- Ticket de test -"),
                command.SetStyles(PrintStyle.None)));

            bytes.AddRange(ByteSplicer.Combine(
                command.FeedLines(10),
                command.FullCut()));

            // All commands go out in one Write, and the port is disposed right after, so this
            // instance does not write again.
            printer.Write(bytes.ToArray());
            printer.Dispose();

            return true;
        }

        /// <summary>
        /// Renders the tag markup in value. Each "[rc]"-separated segment is read by its leading
        /// tag. Segments that are empty or do not start with "[" add nothing. After the segments
        /// come a fixed centred footer line, value2 as plain left-aligned text if it is given,
        /// three feed lines and a full cut.
        /// </summary>
        private void Send(string value, string value2 = null)
        {
            // Separateur
            string[] separatingStrings = { "[rc]" };

            // StringSplitOptions.None keeps empty segments. They are skipped by the != "" check
            // below rather than removed here.
            string[] line = value.Split(separatingStrings, System.StringSplitOptions.None);

            var bytes = new List<byte>();
            for (int counter = 0; counter < line.Length; counter++)
            {
                // A segment is only examined if its first character is "[". Text outside a tag at
                // the start of a segment is never printed.
                if (line[counter] != "" && line[counter].Substring(0, 1) == "[")
                {
                    // The switch matches on the first four characters only. Longer tags such as
                    // "[img]", "[code128]" and "[qrcode]" fall through it unmatched and are
                    // handled by the prefix checks below.
                    switch (line[counter].Substring(0, 4))
                    {
                        // The tag is removed with Replace, which also strips any later "[h1]"
                        // inside the same segment.
                        case "[h1]":
                            bytes.AddRange(ByteSplicer.Combine(
                                          command.CenterAlign(),
                                         command.SetStyles(PrintStyle.Bold | PrintStyle.DoubleWidth),
                                         command.PrintLine(line[counter].Replace("[h1]", "")),
                                         command.SetStyles(PrintStyle.None)
                                       ));
                            break;
                        case "[h2]":
                            bytes.AddRange(ByteSplicer.Combine(
                                          command.CenterAlign(),
                                          command.SetStyles(PrintStyle.Bold | PrintStyle.DoubleWidth),
                                          command.PrintLine(line[counter].Replace("[h2]", "")),
                                          command.SetStyles(PrintStyle.None)
                                       ));
                            break;
                            case "[h3]":
                            bytes.AddRange(ByteSplicer.Combine(
                                         command.CenterAlign(),
                                          command.SetStyles(PrintStyle.Bold | PrintStyle.DoubleWidth),
                                          command.PrintLine(line[counter].Replace("[h3]", "")),
                                         command.SetStyles(PrintStyle.None)
                                       ));
                            break;
                        // Centred line whose style is set by the raw style-mode bytes rather than
                        // SetStyles, then reset to PrintStyle.None.
                        case "[h0]":
                            bytes.AddRange(ByteSplicer.Combine(
                                          command.CenterAlign(),
                                          new byte[] { BaseCommandValues.Cmd.GS, BaseCommandValues.Chars.StyleMode, 0x33 }, // Invert the colors
                                          command.PrintLine(line[counter].Replace("[h0]", "")),
                                         command.SetStyles(PrintStyle.None)
                                       ));
                            break;
                            // The text is encoded with the IBM865 code page directly instead of
                            // going through PrintLine, followed by one feed line. For example,
                            // "[pl]2x Burger" prints "2x Burger" left-aligned.
                            case "[pl]":
                            // left
                            bytes.AddRange(ByteSplicer.Combine(
                                         command.LeftAlign(),
                                         System.Text.Encoding.GetEncoding("IBM865").GetBytes(line[counter].Replace("[pl]", "")),
                                         command.FeedLines(1)
                                       ));
                            break;
                        case "[pc]":
                            // center
                            bytes.AddRange(ByteSplicer.Combine(
                                         command.CenterAlign(),
                                           System.Text.Encoding.GetEncoding("IBM865").GetBytes(line[counter].Replace("[pc]", "")),
                                         command.FeedLines(1)
                                       ));
                            break;
                        case "[pr]":
                            // right
                            bytes.AddRange(ByteSplicer.Combine(
                                         command.RightAlign(),
                                            System.Text.Encoding.GetEncoding("IBM865").GetBytes(line[counter].Replace("[pr]", "")),
                                         command.FeedLines(1)
                                       ));
                            break;
                        // Blank line. The template builders in Print use "[br][rc]" pairs to add
                        // vertical space.
                        case "[br]":
                            bytes.AddRange(ByteSplicer.Combine(
                                          command.FeedLines(1)
                                       ));
                            break;
                        // Centred dash rule with one blank line above and one below.
                        case "[hr]":
                            // center
                            bytes.AddRange(ByteSplicer.Combine(
                                          command.CenterAlign(),
                                          command.FeedLines(1),
                                         command.PrintLine("--------------------"),
                                         command.FeedLines(1)
                                       ));
                            break;
                    }

                    // The rest of the segment after "[img]" is used as a file path. Print has
                    // already prefixed it with the shared image folder, so "[img]logo.bmp" reads
                    // <SharedFolderRoot>\img\logo.bmp from disk.
                    if (line[counter] != "" && line[counter].Length > 5 && line[counter].Substring(0, 5) == "[img]")
                    {
                        bytes.AddRange(ByteSplicer.Combine(
                                           command.CenterAlign(),
                                           command.PrintImage(File.ReadAllBytes(line[counter].Replace("[img]", "")), true, true, -1, 1)));
                    }

                    // The data is whatever follows "[code128]". Print builds it by appending
                    // cart.BarCode to the tag.
                    if (line[counter] != "" && line[counter].Length > 8 && line[counter].Substring(0, 9) == "[code128]")
                    {
                        var str = line[counter].Replace("[code128]", "");
                        // Both an empty payload and a one-character payload are rejected, so no
                        // barcode command is emitted for them.
                        if (!string.IsNullOrEmpty(str) && str.Length > 1) // Do not accept code128 empty
                        {

                            bytes.AddRange(ByteSplicer.Combine(
                                   command.CenterAlign(),
                                   command.SetBarcodeHeightInDots(320),
                                   command.SetBarWidth(BarWidth.Thickest),
                                   command.PrintBarcode(BarcodeType.CODE128, line[counter].Replace("[code128]", ""), BarcodeCode.CODE_B)
                                 ));
                        }
                    }

                    // QR data is sent as raw command bytes rather than through the emitter. The
                    // sequence is feed and centre, the three setup blocks, the store block with
                    // the data, and the print block. The order matters because the print block
                    // prints whatever was last stored.
                    if (line[counter] != "" && line[counter].Length > 7 && line[counter].Substring(0, 8) == "[qrcode]")
                    {
                        var str = line[counter].Replace("[qrcode]", "");
                        // The stored length counts the three bytes written after the two length
                        // bytes, plus the data. For example, 300 characters give 303, so STORE_PL
                        // = 303 % 256 = 47 and STORE_PH = 303 / 256 = 1.
                        int STORE_LEN = str.Length + 3;
                        byte STORE_PL = (byte)(STORE_LEN % 256);
                        byte STORE_PH = (byte)(STORE_LEN / 256);

                        // center
                        bytes.AddRange(ByteSplicer.Combine(
                                          command.FeedLines(1),
                                          command.CenterAlign()));

                        // Set native mode
                        bytes.AddRange(
                                          new byte[] { 0x1d, 0x28, 0x6b, 0x4, 0, 0x31, 0x41, 0x32, 0 }
                                       );


                        // Set size 2mm
                        bytes.AddRange(
                                         new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0, 0x31, 0x43, 0x8 }
                                       );


                        // Set correction level 0
                        bytes.AddRange(
                                         new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0, 0x31, 0x45, 0x30 }
                                       );

                        //Choose the data to be stored in the symbol
                        bytes.AddRange(
                                                 new byte[] { 0x1d, 0x28, 0x6b, STORE_PL, STORE_PH, 0x31, 0x50, 0x30 }
                                               );
                        // Each character is narrowed to a single byte by the cast, so the byte
                        // count matches str.Length used in STORE_LEN.
                        bytes.AddRange(
                                         str.ToCharArray().Select(x => (byte)x));


                        //Print QR
                        bytes.AddRange(
                                        new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0, 0x31, 0x51, 0x30 }
                                      );
                    }
                }
            }


            // This footer line is always printed, whatever the template held.
            bytes.AddRange(ByteSplicer.Combine(
                          command.CenterAlign(),
                          command.PrintLine("- ticket de commande uniquement -")));

            // value2 goes through Print rather than PrintLine and does not pass through tag
            // parsing, so any brackets in it are printed as text.
            if (!string.IsNullOrEmpty(value2))
            {

                bytes.AddRange(ByteSplicer.Combine(
                          command.LeftAlign(),
                           command.FeedLines(1),
                          command.Print(value2),
                          command.FeedLines(1)));
            }

            // The feed after the last content moves the printed area past the cutter before
            // FullCut.
            bytes.AddRange(ByteSplicer.Combine(
                          command.FeedLines(3),
                          command.FullCut()));

            // Same single-write-then-dispose pattern as Test.
            printer.Write(bytes.ToArray());
            printer.Dispose();
        }

        /// <summary>
        /// Print ticket
        /// </summary>
        /// <param name="cart"></param>
        public void Print(Cart cart)
        {
            // Fills the main receipt template. The simple tags [date], [total], [ticket], [img],
            // [trestle] and [code128] are replaced first. [cart], [card], [transaction] and
            // [customer] are only handled when the template contains [cart]. The result is sent
            // together with any TransactionTicket from PaymentInfo.
            string value = Param.Instance.PRINTER_TEMPLATE;
            // Produces text such as "Le 05/03/2024 9:07". The hour has no leading zero.
            value = value.Replace("[date]", string.Format("Le {0}", DateTime.Now.ToString("dd/MM/yyyy H:mm")));
            value = value.Replace("[total]", string.Format("{0:#0.00}", cart.Amount));
            value = value.Replace("[ticket]", cart.Reference);
            // Only the tag is rewritten to carry the folder prefix. The image file name written
            // after "[img]" in the template stays in place after it.
            value = value.Replace("[img]", "[img]" + LocalConfig.Instance.SharedFolderRoot + "\\img\\");
            value = value.Replace("[trestle]", cart.TrestleNumber);
            // The barcode value is appended after the tag, which Send then reads as the payload.
            value = value.Replace("[code128]", "[code128]" + cart.BarCode);
        
            // If the template lacks [cart], tags such as [card] or [customer] stay in the text as
            // written. Standing at the start of a segment they match no case in Send and print
            // nothing.
            if (value.IndexOf("[cart]") != -1)
            {
                // Field are selceted => Set product in cart
                string txtCart = string.Empty;
                foreach (Product product in cart.ProductList)
                {
                    // Custom content is appended in upper case. For example, Name "Burger" with
                    // CustomContent "sans oignon" gives "Burger, SANS OIGNON".
                    string name = !string.IsNullOrEmpty(product.CustomContent) ? product.Name + ", " + product.CustomContent.ToUpper() : product.Name ;
                    // Each product becomes two segments: the quantity and name on the left, and
                    // the amount on the right. {1,9:N2} pads the amount to nine characters with
                    // two decimals in the current culture. For example, 2 x 3.5 gives "[pl]2x
                    // Burger[rc][pr]     3.50 ".
                    txtCart += string.Format("[pl]{0}[rc][pr]{1,9:N2} ", product.Quantity+ "x " + name, Math.Round(product.Amount, 2) );
                    
                    // When the flag is "1", the tax text is added on the same right-aligned
                    // segment, before its closing "[rc]".
                    if (Param.Instance.PRINTER_WRITE_TAX == "1")
                    {
                        txtCart += string.Format("  {0}", product.TaxFormat);
                    }
                    txtCart += "[rc]";
                    

                    // Menu items list their components indented under the menu line and compare
                    // each quantity with the component's default.
                    if (product.IsMenu)
                    {
                        foreach (var p in product.ProductList)
                        {
                            string name2 = !string.IsNullOrEmpty(p.CustomContent) ? p.Name + ", " + p.CustomContent.ToUpper() : p.Name;    
                            // Example with MenuDefaultQuantity 2: a quantity of 2 prints the name
                            // only, and 3 prints the name plus "-> 1x name".
                            if (p.Quantity == p.MenuDefaultQuantity)
                            {
                                txtCart += "[pl]      " + name2 + "[rc]";
                            }
                            else if (p.Quantity > p.MenuDefaultQuantity)
                            {
                                txtCart += "[pl]      " + name2 + "[rc]";
                                txtCart += $"[pl]      -> {p.Quantity - p.MenuDefaultQuantity}x {name2}[rc]";
                            }
                            else
                            {
                                // Below the default: a quantity above 1 shows the count, 0 shows
                                // "SANS", and any other value shows the name after the arrow.
                                if (p.Quantity > 1)
                                {
                                    txtCart += $"[pl]      -> {p.Quantity}x {name2}[rc]";
                                }else if (p.Quantity == 0)
                                {
                                    txtCart += "[pl]      -> SANS " + name2 + "[rc]";
                                }
                                else
                                {
                                    txtCart += "[pl]      -> " + name2 + "[rc]";
                                }

                                
                            }

                            // A null IsFetchedLater is treated like false, and no line is added.
                            if (p.IsFetchedLater != null)
                            {
                                if (p.IsFetchedLater.Value)
                                {
                                    txtCart += "[pl]     -> REMIS PLUS TARD[rc]";
                                }
                            }
                        }

                        // An empty segment after a menu. Send skips it, so it only separates text
                        // in the template string.
                        txtCart += "[rc]";
                    }

                    if (product.IsFetchedLater != null)
                    {
                        if (product.IsFetchedLater.Value)
                        {
                            txtCart += "[pl]     -> REMIS PLUS TARD[rc]";
                        }
                    }
                }

                // The consumption header is put in front of the product list. A value other than
                // the three handled ones leaves the list unchanged.
                if (!string.IsNullOrEmpty(cart.ConsumptionChoice))
                {
                    switch (cart.ConsumptionChoice)
                    {
                        case "takeaway":
                            txtCart = "[h3]*** A EMPORTER ***[rc][br][rc][br][rc]" + txtCart;
                            break;
                        case "onspot":
                            txtCart = "[h3]*** SUR PLACE ***[rc][br][rc][br][rc]" + txtCart;
                            break;
                        case "booking":
                            // Name and phone are printed only when both keys are present and
                            // non-null. Otherwise only the header and the delivery date are added.
                            if (cart.PaymentInfo != null &&
                                cart.PaymentInfo.GetValueOrDefault("BookingName") != null &&
                                cart.PaymentInfo.GetValueOrDefault("BookingPhone") != null)
                            {
                                txtCart = "[h3]*** PRE-COMMANDE ***[rc][br][rc][br][rc]" +
                                        $"[h3]POUR LE {cart.DeliverySelected:dd/MM/yyyy}[rc][br][rc]" +
                                        $"[h3]{cart.PaymentInfo["BookingName"]}[rc]" +
                                        $"[h3]{cart.PaymentInfo["BookingPhone"]}[rc][br][rc][br][rc]" +
                                        txtCart;
                            }
                            else
                            {
                                txtCart = "[h3]*** PRE-COMMANDE ***[rc][br][rc][br][rc]" +
                                  $"[h3]POUR LE {cart.DeliverySelected:dd/MM/yyyy}[rc][br][rc]" + 
                                   txtCart;
                            }

                            break;
                    }
                }

                // Replaces the [cart] placeholder with the full product list, including any
                // consumption header.
                value = value.Replace("[cart]", txtCart);


                // Add Card number
                if (cart.PaymentInfo != null &&
                    cart.PaymentInfo.ContainsKey("CardNumber") &&
                    !string.IsNullOrEmpty(cart.PaymentInfo["CardNumber"]))
                {
                    // Only the last four characters are kept after twelve asterisks. "1234567890"
                    // becomes "************7890", and a value of four characters or fewer is shown
                    // as is.
                    value = value.Replace("[card]", string.Format("Carte débitée:" + Environment.NewLine + "************{0}",
                         cart.PaymentInfo["CardNumber"].Length > 4 ? cart.PaymentInfo["CardNumber"].Substring(cart.PaymentInfo["CardNumber"].Length - 4, 4) : cart.PaymentInfo["CardNumber"]));
                }

                // Add Transaction number
                if (cart.PaymentInfo != null &&
                    cart.PaymentInfo.ContainsKey("TransactionId") &&
                    !string.IsNullOrEmpty(cart.PaymentInfo["TransactionId"]))
                {
                    // The transaction id is inserted as a left-aligned segment followed by a blank
                    // line.
                    value = value.Replace("[transaction]", string.Format("[pl]Transaction bancaire : {0}[rc][br][rc]",cart.PaymentInfo["TransactionId"]));
                }
                

                // Add customer
                if (cart.Customer != null)
                {
                    // There are three customer layouts: one with a voucher list, one with a
                    // positive loyalty amount, and one with name and reference only.
                    if (cart.Customer.Fidelity != null &&
                        cart.Customer.Fidelity.VoucherList != null &&
                        cart.Customer.Fidelity.VoucherList.Count > 0 )
                    {

                        // Only selected vouchers are listed. A list with no selected voucher still
                        // takes this branch, so the block shows the name, reference and balance
                        // without any voucher lines.
                        var avantages = cart.Customer.Fidelity.VoucherList.Where(v => v.IsSelected).ToList();
                        string vouchers = string.Empty;
                        foreach (var av in avantages)
                        {
                            vouchers += "[pl]Avantage: " + av.Name.Replace("€"," EUR") +"[rc]";
                        }

                        // The discount total is summed over the cart's products, not over the
                        // vouchers. It is shown only when positive, formatted with fr-FR, so 12.5
                        // prints "12,50 EUR".
                        var totalRemise = cart.ProductList.Sum(x => x.Discount);
                        if (totalRemise > 0)
                        {
                            vouchers += "[pr]Total remises " + string.Format(System.Globalization.CultureInfo.GetCultureInfo("fr-fr"), "{0:0.00}", Math.Round(totalRemise, 2)) + " EUR[rc]";
                        }
                        value = value.Replace("[customer]", string.Format("[h3]*** VOTRE FIDELITE ***[rc][br][rc][pl]{0} {1}[rc][pr]réf {2}[rc]{3}[br][rc][h3]Solde {4}[rc][br][rc]", cart.Customer.Firstname, cart.Customer.Lastname, cart.Customer.Reference
                            , vouchers , cart.Customer.Fidelity?.BalanceFormat));
                    }
                    else if (cart.Customer.Fidelity != null && cart.Customer.Fidelity.Amount > 0)
                    {
                        // The amount used is shown only when positive. The balance is rounded to
                        // two decimals and formatted with fr-FR.
                        var loyaltyUsed = "";
                        if (cart.LoyaltyUsed > 0)
                        {
                            loyaltyUsed = "[pr]Cagnotte utilisée " + string.Format(System.Globalization.CultureInfo.GetCultureInfo("fr-fr"), "{0:0.00}", Math.Round(cart.LoyaltyUsed, 2)) + " EUR[rc]";
                        }
                        // The inserted block is the header, a blank line, the name on the left,
                        // the reference on the right, the optional amount-used line, a blank line
                        // and the balance as a centred heading.
                        value = value.Replace("[customer]", string.Format("[h3]*** VOTRE FIDELITE ***[rc][br][rc][pl]{0} {1}[rc][pr]réf {2}[rc]{3}[br][rc][h3]Solde {4}[rc][br][rc]", cart.Customer.Firstname, cart.Customer.Lastname, 
                            cart.Customer.Reference,
                            loyaltyUsed,
                            string.Format(System.Globalization.CultureInfo.GetCultureInfo("fr-fr"), "{0:0.00}", Math.Round((double)cart.Customer.Fidelity?.Amount, 2))
                            ));
                    }
                    else
                    {
                        // Customer selected
                        value = value.Replace("[customer]", string.Format("[h3]*** VOTRE FIDELITE ***[rc][br][rc][pl]{0} {1}[rc][pr]réf {2}[rc][br][rc]", cart.Customer.Firstname, cart.Customer.Lastname, cart.Customer.Reference));
                    }
                }
                else
                {
                    // With no customer, the tag is removed only when "[rc]" follows it directly. A
                    // bare "[customer]" stays in the text.
                    value = value.Replace("[customer][rc]", "");
                }
            }
            // The card terminal's ticket text is passed as value2, so Send prints it as plain text
            // after the footer line.
            Send(value, cart.PaymentInfo != null && cart.PaymentInfo.ContainsKey("TransactionTicket") ? cart.PaymentInfo["TransactionTicket"] : null);
        }

        /// <summary>
        /// Fills the error template with the same simple tags as Print, except [trestle]. It has no
        /// product, customer or payment-tag handling.
        /// </summary>
        public void PrintError(Cart cart)
        {
            string value = Param.Instance.PRINTER_TEMPLATE_ERROR;
            value = value.Replace("[date]", string.Format("Le {0}", DateTime.Now.ToString("dd/MM/yyyy H:mm")));
            value = value.Replace("[total]", string.Format("{0:#0.00}", cart.Amount));
            value = value.Replace("[ticket]", cart.Reference);
            value = value.Replace("[img]", "[img]" + LocalConfig.Instance.SharedFolderRoot + "\\img\\");
            value = value.Replace("[code128]", "[code128]" + cart.BarCode);

          
            // Transaction is not ok
            value += cart.PaymentInfo != null && cart.PaymentInfo.ContainsKey("TransactionTicket") ? "[pl]" + cart.PaymentInfo["TransactionTicket"] + "[rc][br][rc]" : "";
            // Here the transaction ticket is appended as a "[pl]" segment rather than passed as
            // value2. It is therefore encoded as one IBM865 left-aligned line before the footer,
            // and value2 stays null.
            Send(value);
        }
    }
}
