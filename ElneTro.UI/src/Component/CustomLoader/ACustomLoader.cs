/*
 * Base class for the loaders, holding their load state and template name. OverrideData fills the
 * shop name and website into the printer templates, writes the results both to the settings object
 * and to the matching entries of the parameter list, then passes that list to
 * ServiceParameter.Update.
 */
using ElneTro.Common;
using ElneTro.UI.Service;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows;
using Formatting = Newtonsoft.Json.Formatting;
using Path = System.IO.Path;
using System.Xml;

namespace ElneTro.UI.Component.CustomLoader
{
    public abstract class ACustomLoader
    {

        public CustomLoaderState State { get; set; }
        public string TemplateName { get; set; }

        /// <summary>
        /// The replacements change param's own templates, so the website pass works on the output
        /// of the shop pass, and a second call finds no placeholders left. Example: "[shop] -
        /// [website]" with SHOP_NAME "Cafe" and WEBSITE_ADDRESS "x" becomes "Cafe - x".
        /// </summary>
        public virtual void OverrideData(Param param, List<Parameter> paramList)
        {
            Parameter shopName = paramList.Where(p => p.Key == "SHOP_NAME").FirstOrDefault();

            if(shopName != null)
            {
                param.SHOP_NAME = shopName.Value;

                param.PRINTER_TEMPLATE = param.PRINTER_TEMPLATE.Replace("[shop]", shopName.Value);
                // paramList must hold PRINTER_TEMPLATE and PRINTER_TEMPLATE_ERROR entries, and
                // param's templates must be non-null, or this step throws NullReferenceException.
                paramList.Where(p => p.Key == "PRINTER_TEMPLATE").FirstOrDefault().Value = param.PRINTER_TEMPLATE;

                param.PRINTER_TEMPLATE_ERROR = param.PRINTER_TEMPLATE_ERROR.Replace("[shop]", shopName.Value);
                paramList.Where(p => p.Key == "PRINTER_TEMPLATE_ERROR").FirstOrDefault().Value = param.PRINTER_TEMPLATE_ERROR;
            }
            Parameter website = paramList.Where(p => p.Key == "WEBSITE_ADDRESS").FirstOrDefault();
            if(website != null)
            {
                param.WEBSITE_ADDRESS = website.Value;

                param.PRINTER_TEMPLATE = param.PRINTER_TEMPLATE.Replace("[website]", website.Value);
                paramList.Where(p => p.Key == "PRINTER_TEMPLATE").FirstOrDefault().Value = param.PRINTER_TEMPLATE;
            }
            // Update is called even when neither key was present in the list.
            new ServiceParameter().Update(paramList);
        }
    }
}
