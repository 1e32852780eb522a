/*
 * Prints receipts through GDI+ from a small markup in which "[rc]" separates segments and a
 * leading tag picks the font, alignment, image, QR code or barcode of each segment. Print fills
 * the configured receipt template from a Cart, PrintError fills the error template, and Test sends
 * a fixed sample. All three hand their markup to Send. Send lays the segments out top to bottom on
 * a single page, keeping a running vertical offset. It then adds a footer and, if given, the
 * payment terminal's receipt text. Templates, the image folder and the tax flag come from the
 * shared Param and LocalConfig singletons.
 */
using BarcodeLib;
using ElneTro.Common;
using ElneTro.UI.Component.ThermalPrinter.Utility.Emitters;
using ElneTro.UI.ViewModel;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Processing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using PointF = System.Drawing.PointF;
using RectangleF = System.Drawing.RectangleF;
using SizeF = System.Drawing.SizeF;
using System.Linq;

namespace ElneTro.UI.Component.ThermalPrinter.BORNE32
{
    /// <summary>
    /// Works as an IThermalPrinter that renders a tagged string with System.Drawing onto the page
    /// of the PrintDocument's default printer.
    /// </summary>
    public class PrinterGraphic : IThermalPrinter
    {
        #region Attributs
        private readonly Param _paramList;
        private static ICommandEmitter command;
        #endregion Attributs

        public PrinterGraphic()
        {
            _paramList = Param.Instance;
            command = new DefaultPrinter();
        }

        #region Methodes
        /// <summary>
        /// Test d'impression
        /// </summary>
        /// <returns></returns>
        public bool Test()
        {
            // The sample uses most tags at least once, so one call shows fonts, alignment, image
            // scaling, the barcode and the QR code on paper.
            string test = "[img]" + LocalConfig.Instance.SharedFolderRoot + "\\img\\ticket.bmp" +
                "[rc][br][rc][pl]Le 03/01/2022 10:42" +
                "[rc][br][rc][h1]PDV DEMO" +
                "[rc][br][rc][h0]1530" +
                "[rc][br][rc][code128]1530" +
                "[rc][br][rc][h2]* COMMANDE *" +
                "[rc][br][rc][h3]*** SUR PLACE ***" +
                "[rc][br][rc][br][rc][pl]1x SUPPLEMENT EMMENTAL[rc][pr]     0,50 EUR" +
                "[rc][br][rc][h2]*** TOTAL ***" +
                "[rc][br][rc][h3]0,50 Euros" +
                "[rc][br][rc][qrcode]http://shop.example" +
                "[rc][br][rc][br][rc]";

            Send(test);

            // Returns true whenever Send returns; a failed load or print surfaces as an exception
            // from Send instead.
            return true;
        }

        /// <summary>
        /// Envoi de commandes
        /// </summary>
        /// <param name="value"></param>
        /// <param name="value2"></param>
        private void Send(string value, string value2 = null)
        {
            // PrintPage runs when pd.Print() is called below; the handler never sets HasMorePages,
            // so the whole receipt goes on one page.
            PrintDocument pd = new();

            pd.PrintPage += (sender, e) =>
            {
                // w is the full page width, since all margins are set to zero below; h is the
                // running y position and add is the gap appended after each row.
                int w = e.PageBounds.Width;
                int h = 0;
                int add = 5;

                Graphics graph = e.Graphics;

                // Splitting with None keeps empty entries: "[h1]A[rc][rc][pl]B" gives "[h1]A", ""
                // and "[pl]B"; empty entries are skipped without moving h, so a blank line needs
                // [br].
                string[] trames = value.Split(new[] { "[rc]" }, System.StringSplitOptions.None);

                for (int l = 0; l < trames.Length; l++)
                {
                    // A segment that does not start with '[' is ignored entirely, so printable
                    // text must always follow a tag.
                    if (trames[l] != "" && trames[l][0..1] == "[")
                    {
                        // Only four-character tags are matched here; longer tags such as [img],
                        // [qrcode] and [code128] match no case and are handled by the prefix
                        // checks after the switch.
                        switch (trames[l][0..4])
                        {
                            case "[h1]":
                                {
                                    // Replace removes every occurrence of the tag in the segment;
                                    // the row is as tall as the point size plus add, here 18 + 5 =
                                    // 23.
                                    graph.DrawString(trames[l].Replace("[h1]", ""), new Font("Arial Black", 18, FontStyle.Bold), Brushes.Black, new RectangleF(new PointF(0, h), new SizeF(w, 18 + add)), new StringFormat()
                                    {
                                        Alignment = StringAlignment.Center,
                                        LineAlignment = StringAlignment.Center
                                    });
                                    h += 18 + add;
                                }
                                break;
                            case "[h2]":
                                {
                                    graph.DrawString(trames[l].Replace("[h2]", ""), new Font("Arial Black", 16, FontStyle.Bold), Brushes.Black, new RectangleF(new PointF(0, h), new SizeF(w, 16 + add)), new StringFormat()
                                    {
                                        Alignment = StringAlignment.Center,
                                        LineAlignment = StringAlignment.Center
                                    });
                                    h += 16 + add;
                                }
                                break;
                            case "[h3]":
                                {
                                    graph.DrawString(trames[l].Replace("[h3]", ""), new Font("Arial Black", 14, FontStyle.Bold), Brushes.Black, new RectangleF(new PointF(0, h), new SizeF(w, 14 + add)), new StringFormat()
                                    {
                                        Alignment = StringAlignment.Center,
                                        LineAlignment = StringAlignment.Center
                                    });
                                    h += 14 + add;
                                }
                                break;
                            // [h0] is the largest, non-bold style, taking a 45-unit row.
                            case "[h0]":
                                {
                                    graph.DrawString(trames[l].Replace("[h0]", ""), new Font("Arial Black", 40), Brushes.Black, new RectangleF(new PointF(0, h), new SizeF(w, 40 + add)), new StringFormat()
                                    {
                                        Alignment = StringAlignment.Center,
                                        LineAlignment = StringAlignment.Center
                                    });
                                    h += 40 + add;
                                }
                                break;
                            // [pl] uses a default StringFormat, so text sits at the top left of a
                            // 14-unit row.
                            case "[pl]":
                                {
                                    graph.DrawString(trames[l].Replace("[pl]", ""), new Font("Lucida Console", 9, FontStyle.Regular), Brushes.Black, new RectangleF(new PointF(0, h), new SizeF(w, 9 + add)), new StringFormat());
                                    h += 9 + add;
                                }
                                break;
                            case "[pc]":
                                {
                                    graph.DrawString(trames[l].Replace("[pc]", ""), new Font("Lucida Console", 9, FontStyle.Regular), Brushes.Black, new RectangleF(new PointF(0, h), new SizeF(w, 9 + add)), new StringFormat()
                                    {
                                        Alignment = StringAlignment.Center,
                                        LineAlignment = StringAlignment.Center
                                    });
                                    h += 9 + add;
                                }
                                break;
                            // Far on both axes puts the text at the right edge and bottom of its
                            // row; since it is its own segment, it lands on the row below the
                            // preceding [pl] line.
                            case "[pr]":
                                {
                                    graph.DrawString(trames[l].Replace("[pr]", ""), new Font("Lucida Console", 9, FontStyle.Regular), Brushes.Black, new RectangleF(new PointF(0, h), new SizeF(w, 9 + add)), new StringFormat()
                                    {
                                        Alignment = StringAlignment.Far,
                                        LineAlignment = StringAlignment.Far
                                    });
                                    h += 9 + add;
                                }
                                break;
                            // [br] draws nothing and only advances h by one 14-unit row.
                            case "[br]":
                                {
                                    h += 9 + add;
                                }
                                break;
                            case "[hr]":
                                {
                                    // h moves before drawing, so the dashed rule follows a blank
                                    // row and [hr] takes 28 units in total.
                                    h += 9 + add;
                                    graph.DrawString("--------------------", new Font("Lucida Console", 9, FontStyle.Regular), Brushes.Black, new RectangleF(new PointF(0, h), new SizeF(w, 9 + add)), new StringFormat()
                                    {
                                        Alignment = StringAlignment.Center,
                                        LineAlignment = StringAlignment.Center
                                    });
                                    h += 9 + add;
                                }
                                break;
                        }

                        // The path is everything after the tag and is loaded from disk; Length > 5
                        // requires at least one character after "[img]".
                        if (trames[l] != "" && trames[l].Length > 5 && trames[l][..5] == "[img]")
                        {
                            using (SixLabors.ImageSharp.Image img = SixLabors.ImageSharp.Image.Load(trames[l].Replace("[img]", "")))
                            {
                                float resizer = 0;

                                // An image no wider than the page is scaled by the smaller of
                                // w/width and w/height, so with w = 576 a 288x144 image gives
                                // min(2, 4) = 2. A wider image is scaled down to the page width.
                                if (img.Width <= w)
                                {
                                    resizer = new List<float>() { (float)w / (float)img.Width, (float)w / (float)img.Height }.Min();
                                }
                                else
                                {
                                    resizer = (float)w / (float)img.Width;
                                }

                                // 10 is subtracted from each dimension before scaling: a 1000x500
                                // image with w = 576 gets a factor of 0.576 and becomes
                                // floor(570.24) x floor(282.24) = 570x282.
                                SixLabors.ImageSharp.Size resultSize = new(Convert.ToInt32(Math.Floor((double)((img.Width - 10) * resizer))), Convert.ToInt32(Math.Floor((double)((img.Height - 10) * resizer))));

                                img.Mutate(x => x.Resize(resultSize));

                                // The ImageSharp image is re-encoded as BMP in memory and rewound
                                // so that System.Drawing can read it back and draw it with GDI+.
                                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                                img.SaveAsBmp(ms);
                                ms.Position = 0;
                                graph.DrawImage(System.Drawing.Image.FromStream(ms), 0, h);
                                ms.Dispose();
                                // img.Height is read after Mutate, so h advances by the resized
                                // height, 282 + 5 in the example above.
                                h += img.Height + add;
                            }
                        }

                        else if (trames[l] != "" && trames[l].Length > 7 && trames[l][..8] == "[qrcode]")
                        {
                            using (QRCoder.QRCodeGenerator qrGenerator = new())
                            {
                                // Error correction level Q and 4 pixels per module; the bitmap is
                                // then centred horizontally on the page.
                                Bitmap qrBitmap = new QRCoder.QRCode(qrGenerator.CreateQrCode(trames[l].Replace("[qrcode]", ""), QRCoder.QRCodeGenerator.ECCLevel.Q)).GetGraphic(4);

                                graph.DrawImage(qrBitmap, w / 2 - qrBitmap.Width / 2, h);
                                h += qrBitmap.Height + add;
                            }
                        }

                        else if (trames[l] != "" && trames[l].Length > 8 && trames[l][..9] == "[code128]")
                        {
                            // Everything after the tag is encoded, including any text that the
                            // template placed after the barcode value.
                            string value128 = trames[l].Replace("[code128]", "");

                            // Fewer than two characters after the tag draws nothing and leaves h
                            // unchanged.
                            if (!string.IsNullOrEmpty(value128) && value128.Length > 1)
                            {
                                // The barcode is requested at page width and 50 pixels high, then
                                // centred using the width of the returned image.
                                System.Drawing.Image x = new BarcodeLib.Barcode().Encode(TYPE.CODE128, value128, System.Drawing.Color.Black, System.Drawing.Color.White, w, 50);
                                graph.DrawImage(x, w / 2 - x.Width / 2, h);
                                h += x.Height + add;
                            }
                        }
                    }
                }

                // The footer is drawn after all segments on every call, whether or not any segment
                // printed.
                graph.DrawString("- ticket de commande uniquement -", new Font("Lucida Console", 9, FontStyle.Regular), Brushes.Black, new RectangleF(new PointF(0, h), new SizeF(w, 9 + add)), new StringFormat()
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center
                });
                h += 9 + add;

                // value2 is drawn as plain text and is never parsed as markup, so tags inside it
                // print literally.
                if (!string.IsNullOrEmpty(value2))
                {
                    // The box reaches the bottom of the page, so every line of a multi-line
                    // payment receipt prints. Nothing is drawn after it.
                    graph.DrawString(value2, new Font("Lucida Console", 9, FontStyle.Regular), Brushes.Black, new RectangleF(new PointF(0, h), new SizeF(w, e.PageBounds.Height - h)), new StringFormat());
                    h += 9 + add;
                }
            };

            // StandardPrintController prints without a status dialog; the zero margins let rows
            // span the full page width used above.
            pd.PrintController = new StandardPrintController();
            pd.DefaultPageSettings.Margins.Left = 0;
            pd.DefaultPageSettings.Margins.Right = 0;
            pd.DefaultPageSettings.Margins.Top = 0;
            pd.DefaultPageSettings.Margins.Bottom = 0;
            // Print runs the PrintPage handler before returning, so disposing the document right
            // after it is done once the page has been drawn.
            pd.Print();
            pd.Dispose();
        }

        /// <summary>
        /// Only the date, total, ticket, image, trestle and barcode placeholders are always filled;
        /// cart lines, card, transaction and customer are filled only when the template contains
        /// [cart].
        /// </summary>
        public void Print(Cart cart)
        {
            string template = Param.Instance.PRINTER_TEMPLATE;
            // H gives the hour without a leading zero, so 9:05 prints as "9:05"; [total] uses the
            // current culture's decimal separator, so 7.5 becomes "7.50" or "7,50".
            template = template.Replace("[date]", $"Le {DateTime.Now.ToString("dd/MM/yyyy H:mm")}");
            template = template.Replace("[total]", $"{cart.Amount:#0.00}");
            template = template.Replace("[ticket]", cart.Reference);
            // Every [img] gains the shared folder's img path, so "[img]logo.bmp" in the template
            // becomes a full file path for Send to load.
            template = template.Replace("[img]", "[img]" + LocalConfig.Instance.SharedFolderRoot + "\\img\\");
            template = template.Replace("[trestle]", cart.TrestleNumber);
            template = template.Replace("[code128]", "[code128]" + cart.BarCode);

            // When [cart] is absent, placeholders such as [card] or [transaction] stay in the
            // text; a segment starting with one matches no tag in Send and prints nothing.
            if (template.IndexOf("[cart]") != -1)
            {
                string cartData = "";

                foreach (Product product in cart.ProductList)
                {
                    // Custom content is appended in upper case after a comma, for example "Burger,
                    // SANS OIGNON".
                    string pName = (!string.IsNullOrEmpty(product.CustomContent)) ? product.Name + ", " + product.CustomContent.ToUpper() : product.Name;
                    // The amount gets two decimals and a width of 9, right-padding the value, for
                    // example 0.5 becomes five spaces plus "0,50".
                    cartData += string.Format(@"[pl]{0}[rc][pr]{1,9:N2} ", $@"{product.Quantity}x {pName}", Math.Round(product.Amount, 2));

                    // The tax text joins the same [pr] segment, so it prints right-aligned after
                    // the amount.
                    if (Param.Instance.PRINTER_WRITE_TAX == "1")
                    {
                        cartData += string.Format("  {0}", product.TaxFormat);
                    }

                    cartData = cartData + "[rc]";

                    // Menu components follow their menu on rows indented by six spaces.
                    if (product.IsMenu)
                    {
                        foreach (Product subProduct in product.ProductList)
                        {
                            string spName = (!string.IsNullOrEmpty(subProduct.CustomContent)) ? subProduct.Name + ", " + subProduct.CustomContent.ToUpper() : subProduct.Name;

                            // Each component is compared with its default menu quantity. With a
                            // default of 1 and a quantity of 3, the name prints and is followed by
                            // "-> 2x". A quantity of 0 prints "SANS". Below the default, a
                            // quantity above 1 prints "-> Nx", and any other quantity prints "->
                            // name".
                            if (subProduct.MenuDefaultQuantity == subProduct.Quantity)
                            {
                                cartData = cartData + "[pl]      " + spName + "[rc]";
                            }
                            else if (subProduct.Quantity > subProduct.MenuDefaultQuantity)
                            {
                                cartData = cartData + "[pl]      " + spName + "[rc]";
                                cartData = cartData + $"[pl]      -> {subProduct.Quantity - subProduct.MenuDefaultQuantity}x {spName}[rc]";
                            }
                            else if (subProduct.Quantity > 1)
                            {
                                cartData = cartData + $"[pl]      -> {subProduct.Quantity}x {spName}[rc]";
                            }
                            else if (subProduct.Quantity == 0)
                            {
                                cartData = cartData + "[pl]      -> SANS " + spName + "[rc]";
                            }
                            else
                            {
                                cartData = cartData + "[pl]      -> " + spName + "[rc]";
                            }

                            if (subProduct.IsFetchedLater != null)
                            {
                                // IsFetchedLater is nullable; both null and false print nothing.
                                if (subProduct.IsFetchedLater == true)
                                {
                                    cartData = cartData + "[pl]     -> REMIS PLUS TARD[rc]";
                                }
                            }
                        }

                        // The previous text already ends in [rc], so this adds an empty segment
                        // that Send skips; it produces no visible gap.
                        cartData = cartData + "[rc]";
                    }
                    if (product.IsFetchedLater != null)
                    {
                        if (product.IsFetchedLater == true)
                        {
                            cartData = cartData + "[pl]     -> REMIS PLUS TARD[rc]";
                        }
                    }
                }

                // The consumption header is prepended ahead of all product lines; any unrecognised
                // choice leaves cartData unchanged.
                if (!string.IsNullOrEmpty(cart.ConsumptionChoice))
                {
                    switch (cart.ConsumptionChoice)
                    {
                        case "takeaway":
                            cartData = "[h3]*** A EMPORTER ***[rc][br][rc][br][rc]" + cartData;
                            break;

                        case "onspot":
                            cartData = "[h3]*** SUR PLACE ***[rc][br][rc][br][rc]" + cartData;
                            break;

                        case "booking":
                            // GetValueOrDefault yields null for a missing key, so the name and
                            // phone print only when both keys exist with non-null values;
                            // otherwise only the date header is printed.
                            if (cart.PaymentInfo != null &&
                                cart.PaymentInfo.GetValueOrDefault("BookingName") != null &&
                                cart.PaymentInfo.GetValueOrDefault("BookingPhone") != null)
                            {
                                cartData = "[h3]*** PRE-COMMANDE ***[rc][br][rc][br][rc][h3]POUR LE " + cart.DeliverySelected.ToString(@"dd/MM/yyyy") + "[rc][br][rc]" + $"[h3]{cart.PaymentInfo["BookingName"]}[rc][h3]{cart.PaymentInfo["BookingPhone"]}[rc][br][rc][br][rc]" + cartData;
                            }
                            else
                            {
                                cartData = "[h3]*** PRE-COMMANDE ***[rc][br][rc][br][rc][h3]POUR LE " + cart.DeliverySelected.ToString(@"dd/MM/yyyy") + "[rc][br][rc]" + cartData;
                            }

                            break;
                    }
                }

                template = template.Replace("[cart]", cartData);

                // Only the last four characters of the card number are kept behind twelve
                // asterisks, so "1234567890123456" prints as "************3456"; four or fewer
                // characters print as they are.
                if (cart.PaymentInfo != null && cart.PaymentInfo.ContainsKey("CardNumber") && !string.IsNullOrEmpty(cart.PaymentInfo["CardNumber"]))
                {
                    template = template.Replace("[card]", $"Carte débitée:" + Environment.NewLine + "************{0}"
                        .Replace("{0}", (cart.PaymentInfo["CardNumber"].Count() > 4) ? cart.PaymentInfo["CardNumber"].Substring(cart.PaymentInfo["CardNumber"].Length - 4, 4) : cart.PaymentInfo["CardNumber"]));
                }

                if (cart.PaymentInfo != null && cart.PaymentInfo.ContainsKey("TransactionId") && !string.IsNullOrEmpty(cart.PaymentInfo["TransactionId"]))
                {
                    // Without a non-empty TransactionId, the [transaction] placeholder is left in
                    // place.
                    template = template.Replace("[transaction]", string.Format("[pl]Transaction bancaire : {0}[rc][br][rc]", cart.PaymentInfo["TransactionId"]));
                }

                if (cart.Customer != null)
                {
                    // The customer block has three forms: with a non-empty voucher list, with a
                    // positive loyalty amount, or with name and reference only.
                    if (cart.Customer.Fidelity != null && cart.Customer.Fidelity.VoucherList != null && cart.Customer.Fidelity.VoucherList.Count > 0)
                    {
                        // Only vouchers marked as selected are listed, and a "€" in a voucher name
                        // is printed as " EUR".
                        var vouchersUsed = cart.Customer.Fidelity.VoucherList.Where(v => v.IsSelected).ToList();

                        string vouchers = string.Empty;

                        foreach (Voucher v in vouchersUsed)
                        {
                            vouchers += "[pl]Avantage: " + v.Name.Replace("€", " EUR") + "[rc]";
                        }

                        // The discount is summed over the top-level products only and printed with
                        // a French comma, so 3.456 prints as "3,46"; at zero or below, no total
                        // line is added.
                        decimal discountMoney = cart.ProductList.Sum(x => x.Discount);

                        if (discountMoney > 0)
                        {
                            vouchers = vouchers + "[pr]Total remises " + string.Format(System.Globalization.CultureInfo.GetCultureInfo("fr-fr"), @"{0:0.00}", Math.Round(discountMoney, 2)) + " EUR[rc]";
                        }

                        // Here the balance comes from BalanceFormat as provided, while the next
                        // branch formats Fidelity.Amount itself.
                        template = template.Replace(
                            "[customer]",
                            string.Format(
                                "[h3]*** VOTRE FIDELITE ***[rc][br][rc][pl]{0} {1}[rc][pr]réf {2}[rc]{3}[br][rc][h3]Solde {4}[rc][br][rc]"
                                ,cart.Customer.Firstname
                                ,cart.Customer.Lastname
                                ,cart.Customer.Reference
                                ,vouchers
                                ,cart.Customer.Fidelity?.BalanceFormat
                            )
                        );
                    }
                    else if (cart.Customer.Fidelity != null && cart.Customer.Fidelity.Amount > 0.0M)
                    {
                        string loyaltyUsed = "";

                        // The amount used from the loyalty balance is listed only when it is
                        // positive.
                        if (cart.LoyaltyUsed > 0)
                        {
                            loyaltyUsed = "[pr]Cagnotte utilisée " + string.Format(System.Globalization.CultureInfo.GetCultureInfo("fr-fr"), @"{0:0.00}", Math.Round(cart.LoyaltyUsed, 2)) + " EUR[rc]";
                        }

                        template = template.Replace(
                            "[customer]",
                            string.Format(
                                "[h3]*** VOTRE FIDELITE ***[rc][br][rc][pl]{0} {1}[rc][pr]réf {2}[rc]{3}[br][rc][h3]Solde {4}[rc][br][rc]"
                                ,cart.Customer.Firstname
                                ,cart.Customer.Lastname
                                ,cart.Customer.Reference
                                ,loyaltyUsed
                                ,string.Format(System.Globalization.CultureInfo.GetCultureInfo("fr-fr"), @"{0:0.00}", Math.Round((double)cart.Customer.Fidelity?.Amount, 2))
                            )
                        );
                    }
                    else
                    {
                        template = template.Replace("[customer]", string.Format("[h3]*** VOTRE FIDELITE ***[rc][br][rc][pl]{0} {1}[rc][pr]réf {2}[rc][br][rc]", cart.Customer.Firstname, cart.Customer.Lastname, cart.Customer.Reference));
                    }
                }
                else
                {
                    // Only the exact sequence "[customer][rc]" is removed; a [customer] not
                    // followed by [rc] stays in the text.
                    template = template.Replace("[customer][rc]", "");
                }
            }

            // The TransactionTicket entry becomes value2 and is printed as raw text below the
            // footer; with no such key, nothing is drawn after the footer.
            Send(template, cart.PaymentInfo != null && cart.PaymentInfo.ContainsKey("TransactionTicket") ? cart.PaymentInfo["TransactionTicket"] : null);
        }

        /// <summary>
        /// Prints PRINTER_TEMPLATE_ERROR with the basic placeholders only. The terminal receipt is
        /// appended one tagged line per receipt line, so it prints before the footer, not after it
        /// as it does in Print.
        /// </summary>
        public void PrintError(Cart cart)
        {
            // The cart, card, transaction and customer placeholders are not handled here.
            string template = Param.Instance.PRINTER_TEMPLATE_ERROR;

            template = template.Replace("[date]", $"Le {DateTime.Now.ToString("dd/MM/yyyy H:mm")}");
            template = template.Replace("[total]", $"{cart.Amount:#0.00}");
            template = template.Replace("[ticket]", cart.Reference);
            template = template.Replace("[img]", "[img]" + LocalConfig.Instance.SharedFolderRoot + "\\img\\");
            template = template.Replace("[code128]", "[code128]" + cart.BarCode);

            // ReplaceLineEndings turns each receipt line into its own [pl] segment, so "A\r\nB"
            // becomes "[pl]A[rc][pl]B[rc][br][rc]". The first line starts a new segment only when
            // the template ends with [rc].
            template = template + (cart.PaymentInfo != null && cart.PaymentInfo.ContainsKey("TransactionTicket")
                ? "[pl]" + cart.PaymentInfo["TransactionTicket"]?.ReplaceLineEndings("[rc][pl]") + "[rc][br][rc]"
                : ""
            );

            // No value2 is passed, so Send draws only the footer after the markup.
            Send(template);
        }
        #endregion Methodes
    }
}
