/*
 * Builds a theme whose colours and fonts come from kiosk settings. The constructor reads
 * PRIMARY_COLOR, SECONDARY_COLOR and FONT from Param.Instance once and turns them into two colour
 * strings and three font names. It then fills the inherited ADesign properties with those values.
 * Many backgrounds are fixed to "Transparent", while text, buttons and accents take the primary or
 * secondary colour. The strings are copied into the Parameter entries at construction, so a later
 * change to the settings takes effect only in a new instance. No dark palette is assigned.
 */
using ElneTro.Common;
using System;

namespace ElneTro.UI.Component.Design.Theme
{
    public class TransparentTheme: ADesign
    {
        public TransparentTheme()
        {
            var parametreKiosk = Param.Instance;
            // A null or empty setting falls back to "Black", and any other string is passed
            // through as is, so it has to be a colour name or hex value the reader of the list can
            // parse. Example: PRIMARY_COLOR "" gives confirmButtonColor "Black", while
            // PRIMARY_COLOR "Red" gives "Red". The same rule applies to SECONDARY_COLOR on the
            // next line.
            var primaryColor = string.IsNullOrEmpty(parametreKiosk.PRIMARY_COLOR) ? "Black" : parametreKiosk.PRIMARY_COLOR;
            var secondaryColor = string.IsNullOrEmpty(parametreKiosk.SECONDARY_COLOR) ? "Black" : parametreKiosk.SECONDARY_COLOR;
            
            // Lato is the body font for every FONT value except "7". Title and legend start empty
            // and change only when a case matches.
            var fontNormal = "Lato";
            var fontTitle = "";
            var fontLegend = "";

            // Each case sets title and legend to the same family. A value that matches no case,
            // null included, leaves fontTitle and fontLegend empty and fontNormal at Lato.
            // Example: FONT "2" gives Montserrat for title and legend and Lato for body text.
            switch (ElneTro.Common.Param.Instance.FONT)
            {
                case "1":
                    fontTitle = "Gunny Rewritten";
                    fontLegend = "Gunny Rewritten";
                    break;
                case "2":
                    fontTitle = "Montserrat";
                    fontLegend = "Montserrat";
                    break;
                case "3":
                    fontTitle = "WigendaTypewrite";
                    fontLegend = "WigendaTypewrite";
                    break;
                case "4":
                    fontTitle = "Krsouty";
                    fontLegend =  "Krsouty";
                    break;
                case "5":
                    fontTitle = "Venomica";
                    fontLegend =  "Venomica";
                    break;
                case "6":
                    fontTitle = "Poppins";
                    fontLegend =  "Poppins";
                    break;
                case "7":
                    // The only case that also replaces the body font.
                    fontNormal = "D-DIN Condensed";
                    fontTitle = "Oduda Bold";
                    fontLegend = "Oduda Bold";
                    break;
                case "8":
                    fontTitle = "SF Pro Display Bold";
                    fontLegend =  "SF Pro Display Bold";
                    break;
            }

            // Each chosen name is interpolated after the # of the pack path, so fontNormal "Lato"
            // becomes "./font/#Lato". The name must match the family name inside a font file
            // packaged under the font folder.
            FontFamilyNormal = new System.Windows.Media.FontFamily(new System.Uri("pack://application:,,,/"), $"./font/#{fontNormal}");
            FontFamilyTitle = new System.Windows.Media.FontFamily(new System.Uri("pack://application:,,,/"), $"./font/#{fontTitle}");
            FontFamilyLegend = new System.Windows.Media.FontFamily(new System.Uri("pack://application:,,,/"), $"./font/#{fontLegend}");
            // No dark lists are assigned, so this theme has a single palette.
            SupportDarkMode = false;
            // primaryColor feeds the confirm buttons, the popup and payment backgrounds,
            // defaultColor, and the productQuantity, compositionPrice and compositionProduct
            // backgrounds. secondaryColor feeds most text, the cancel buttons and the cart header.
            // Some values stay fixed whatever the settings: productTitleColor, the popup text and
            // cartTitleColor are White. Only this theme adds productBorderBackgroundColor, which
            // neither BlueTheme nor DefaultTheme defines.
            ResourceColors = new() {
                new Parameter { Key = "cartBackgroundColor", Value="Transparent"},
                new Parameter { Key = "modeTextColor", Value=primaryColor},
                new Parameter { Key = "modeTitleColor", Value=primaryColor},
                new Parameter { Key = "categoryTextColor", Value=secondaryColor },
                new Parameter { Key = "categoryTitleColor", Value=secondaryColor },
                new Parameter { Key = "categoryPaginationColor", Value=secondaryColor},
                new Parameter { Key = "categoryBreadcrumbBackgroundColor", Value="Transparent" },
                new Parameter { Key = "productTextColor", Value=primaryColor },
                new Parameter { Key = "productTitleColor", Value="White" },
                new Parameter { Key = "productBorderBackgroundColor", Value=secondaryColor},
                new Parameter { Key = "productBackgroundColor", Value="Transparent" },
                new Parameter { Key = "paymentTextColor", Value=secondaryColor },
                new Parameter { Key = "paymentTitleColor", Value=secondaryColor },
                new Parameter { Key = "popup1TextColor", Value="White" },
                new Parameter { Key = "popup2TextColor", Value="White" },
                new Parameter { Key = "cartConfirmTextColor", Value=secondaryColor },
                new Parameter { Key = "cartCancelTextColor", Value="White" },
                new Parameter { Key = "allergenTextColor", Value=secondaryColor },
                new Parameter { Key = "allergenButtonColor", Value="#ebedea"},
                new Parameter { Key = "homeButtonColor", Value="Transparent"},
                new Parameter { Key = "categoryButtonColor", Value="Transparent" },
                new Parameter { Key = "confirmButtonColor", Value=primaryColor},
                new Parameter { Key = "cancelButtonColor", Value=secondaryColor },
                new Parameter { Key = "cartConfirmButtonColor", Value=primaryColor },
                new Parameter { Key = "cartCancelButtonColor", Value=secondaryColor, Type="Color" },
                new Parameter { Key = "headerBackgroundColor", Value="Transparent" },
                new Parameter { Key = "defaultColor", Value=primaryColor },
                new Parameter { Key = "defaultBackgroundColor", Value="Transparent", Type="Color"},
                new Parameter { Key = "cartTotalBackgroundColor", Value="#eaeaea", Type="Color"},
                new Parameter { Key = "cartProductBackgroundColor", Value="White", Type="Color"},
                new Parameter { Key = "popupBackgroundColor", Value=primaryColor, Type="Color" },
                new Parameter { Key = "paymentBackgroundColor", Value=primaryColor, Type="Color" },
                new Parameter { Key = "stepProcessBackgroundColor", Value=secondaryColor, Type="Color"},
                new Parameter { Key = "cartHeaderBackgroundColor", Value=secondaryColor, Type="Color"},
                new Parameter { Key = "noThanksButtonColor", Value=secondaryColor, Type="Color"},
                new Parameter { Key = "cartTitleColor", Value="White", Type="Color"},
                new Parameter { Key = "leftMenuTextColor", Value=secondaryColor, Type="Color" },
                new Parameter { Key = "defaultButtonColor", Value="White", Type="Color"},
                new Parameter { Key = "defaultButtonBackground", Value=secondaryColor, Type="Color"},
                new Parameter { Key = "leftMenuBackgroundColor", Value="Transparent", Type="Color"},
                new Parameter { Key = "regularTextColor", Value=secondaryColor, Type="Color" },
                new Parameter { Key = "headerActionBackgroundColor", Value=secondaryColor, Type="Color" },
                new Parameter { Key = "defaultBorderColor", Value="Transparent", Type="Color"},
                new Parameter { Key = "cartTextColor", Value=secondaryColor, Type="Color"},
                new Parameter { Key = "cartPriceTextColor", Value=secondaryColor, Type="Color"},
                new Parameter { Key = "filterBackgroundColor", Value="Transparent", Type="Color" },
                new Parameter { Key = "headerOpacityColor", Value="Transparent", Type="Color"},
                new Parameter { Key = "headerCompoOpacityColor", Value="Transparent", Type="Color"},
                new Parameter { Key = "productQuantityBackground", Value=primaryColor, Type="Color"},
                new Parameter { Key = "productQuantityForeground", Value="White", Type="Color"},
                new Parameter { Key = "compositionStepTextColor", Value=secondaryColor, Type="Color"},
                new Parameter { Key = "compositionStepPointColor", Value=primaryColor, Type="Color"},
                new Parameter { Key = "compositionPriceForeground", Value="White", Type="Color"},
                new Parameter { Key = "compositionPriceBackground", Value=primaryColor, Type="Color"},
                new Parameter { Key = "compositionProductForeground", Value=secondaryColor, Type="Color"},
                new Parameter { Key = "compositionProductBackground", Value=primaryColor, Type="Color"},
                new Parameter { Key = "cartBorderColor", Value="White", Type="Color"},
                new Parameter { Key = "headerNoOpacityColor", Value="Transparent", Type="Color"},
            };
            // Matches DefaultTheme's light layout set except compositionActionBarTop, which is "0"
            // here against "1" in the other two themes.
            ResourceElements = new() {
                new Parameter { Key = "cartButtonCornerRadius", Value="0", Type="CornerRadius"},
                new Parameter { Key = "regularButtonCornerRadius", Value="0", Type="CornerRadius"},
                new Parameter { Key = "topCartBorderThickness", Value="0,0,0,0", Type="BorderThickness"},
                new Parameter { Key = "compositionActionBarTop", Value="0", Type="Visibility"},
            };
        }
    }
}
