/*
 * Builds a fixed blue-and-white theme. The constructor fills the inherited ADesign properties with
 * literal values and reads no configuration: three font families, the dark-mode flag, the product
 * presenter, a colour list and a layout list. Each colour is a Parameter pairing a key with a
 * colour name or a hex string, and most of them are "#2e5aa0", "White" or "Transparent". Each
 * layout entry also carries a Type naming the kind of value its string holds. No dark palette is
 * assigned.
 */
using ElneTro.Common;
using System;

namespace ElneTro.UI.Component.Design.Theme
{
    public class BlueTheme: ADesign
    {
        /// <summary>
        /// All work happens in the constructor, which creates new FontFamily objects and new lists
        /// on every call, so two instances never share a list.
        /// </summary>
        public BlueTheme()
        {
            // FontFamily resolves the text before # against the application pack URI, which points
            // into the application's own packaged resources. The text after # is the family name.
            // "./font/#Montserrat" therefore asks for the Montserrat family from the packaged font
            // folder, and that name must match the one stored inside the font file. Title and body
            // text share this family.
            FontFamilyTitle = new System.Windows.Media.FontFamily(new System.Uri("pack://application:,,,/"), "./font/#Montserrat");
            FontFamilyNormal = new System.Windows.Media.FontFamily(new System.Uri("pack://application:,,,/"), "./font/#Montserrat");
            // Legend text uses a separate family, WigendaTypewrite, from the same folder.
            // TransparentTheme offers the same family for FONT "3".
            FontFamilyLegend = new System.Windows.Media.FontFamily(new System.Uri("pack://application:,,,/"), "./font/#WigendaTypewrite");
            // Set to false, and neither ResourceDarkColors nor ResourceDarkElements is assigned
            // here, so this theme has only the light lists below.
            SupportDarkMode = false;
            // Of the three themes, only this one assigns ProductPresenter. DefaultTheme and
            // TransparentTheme leave it at whatever ADesign holds. The string "Inline" is stored
            // as given.
            ProductPresenter = "Inline";
            // Values mix hex strings such as "#2e5aa0" with colour names such as "White" and
            // "Transparent", so whatever converts them has to accept both forms. Some entries
            // carry Type="Color" and others have no Type. In the code here the Type never changes
            // the string stored in Value.
            ResourceColors = new() {
                new Parameter { Key = "allergenTextColor", Value="#2e5aa0" },
                new Parameter { Key = "allergenButtonColor", Value="White"},
                new Parameter { Key = "categoryButtonColor", Value="#2e5aa0"},
                new Parameter { Key = "categoryTextColor", Value="White"},
                new Parameter { Key = "categoryTitleColor", Value="#2e5aa0" },
                new Parameter { Key = "categoryPaginationColor", Value="#2e5aa0" },
                new Parameter { Key = "categoryBreadcrumbBackgroundColor", Value="Transparent" },
                new Parameter { Key = "leftMenuTextColor", Value="#2e5aa0" },
                new Parameter { Key = "leftMenuBackgroundColor", Value="White", Type="Color" },
                new Parameter { Key = "cartBackgroundColor", Value="#2e5aa0", Type="Color"},
                new Parameter { Key = "cartConfirmTextColor", Value="#2e5aa0" },
                new Parameter { Key = "cartCancelTextColor", Value="#2e5aa0" },
                new Parameter { Key = "cartTitleColor", Value="White", Type="Color"},
                new Parameter { Key = "cartTextColor", Value="White", Type="Color" },
                new Parameter { Key = "cartConfirmButtonColor", Value="White" },
                new Parameter { Key = "cartHeaderBackgroundColor", Value="#2e5aa0", Type="Color"},
                new Parameter { Key = "cartCancelButtonColor", Value="White", Type="Color"},
                new Parameter { Key = "cartTotalBackgroundColor", Value="Transparent", Type="Color"},
                new Parameter { Key = "cartProductBackgroundColor", Value="Transparent", Type="Color"},
                new Parameter { Key = "cartPriceTextColor", Value="White", Type="Color"},
                new Parameter { Key = "defaultButtonColor", Value="White", Type="Color"},
                new Parameter { Key = "defaultButtonBackground", Value="#2e5aa0", Type="Color"},
                new Parameter { Key = "modeTextColor", Value="White" },
                new Parameter { Key = "modeTitleColor", Value="White" },
                new Parameter { Key = "productTextColor", Value="#2e5aa0" },
                new Parameter { Key = "productTitleColor", Value="#2e5aa0" },
                new Parameter { Key = "productBackgroundColor", Value="Transparent" },
                new Parameter { Key = "paymentTextColor", Value="White" },
                new Parameter { Key = "paymentTitleColor", Value="White" },
                new Parameter { Key = "popup1TextColor", Value="#2e5aa0" },
                new Parameter { Key = "popup2TextColor", Value="#2e5aa0"},
                new Parameter { Key = "homeButtonColor", Value="White" },
                new Parameter { Key = "confirmButtonColor", Value="White"  },
                new Parameter { Key = "cancelButtonColor", Value="White" },
                new Parameter { Key = "headerBackgroundColor", Value="Transparent" },
                new Parameter { Key = "defaultColor", Value="#2e5aa0"},
                new Parameter { Key = "defaultBackgroundColor", Value="White", Type="Color"},
                new Parameter { Key = "popupBackgroundColor", Value="White", Type="Color" },
                new Parameter { Key = "paymentBackgroundColor", Value="#2e5aa0", Type="Color"},
                new Parameter { Key = "stepProcessBackgroundColor", Value="Black", Type="Color"},
                new Parameter { Key = "noThanksButtonColor", Value="Black", Type="Color"},
                new Parameter { Key = "regularTextColor", Value="#2e5aa0", Type="Color" },
                new Parameter { Key = "headerActionBackgroundColor", Value="Black", Type="Color"},
                new Parameter { Key = "defaultBorderColor", Value="Transparent", Type="Color"},
                new Parameter { Key = "filterBackgroundColor", Value="#F4F4F4", Type="Color" },
                new Parameter { Key = "headerOpacityColor", Value="White", Type="Color"},
                new Parameter { Key = "headerCompoOpacityColor", Value="White", Type="Color"},
                new Parameter { Key = "productQuantityBackground", Value="#2e5aa0", Type="Color"},
                new Parameter { Key = "productQuantityForeground", Value="White", Type="Color"},
                new Parameter { Key = "compositionStepTextColor", Value="#2e5aa0", Type="Color"},
                new Parameter { Key = "compositionStepPointColor", Value="#2e5aa0", Type="Color"},
                new Parameter { Key = "compositionPriceForeground", Value="White", Type="Color"},
                new Parameter { Key = "compositionPriceBackground", Value="#2e5aa0", Type="Color"},
                new Parameter { Key = "compositionProductForeground", Value="#2e5aa0", Type="Color"},
                new Parameter { Key = "compositionProductBackground", Value="#2e5aa0", Type="Color"},
                new Parameter { Key = "cartBorderColor", Value="White", Type="Color"},
                new Parameter { Key = "headerNoOpacityColor", Value="Transparent", Type="Color"}
            };
            // Layout values are strings tagged with a Type. A corner radius of "10" rounds the
            // cart and regular buttons, where the other two themes use "0". "0,0,0,0" is a WPF
            // thickness in left, top, right, bottom order, so the cart top border has zero width.
            // compositionActionBarTop is "1", as in DefaultTheme.
            ResourceElements = new() {
                new Parameter { Key = "cartButtonCornerRadius", Value="10", Type="CornerRadius"},
                new Parameter { Key = "regularButtonCornerRadius", Value="10", Type="CornerRadius"},
                new Parameter { Key = "topCartBorderThickness", Value="0,0,0,0", Type="BorderThickness"},
                new Parameter { Key = "compositionActionBarTop", Value="1", Type="Visibility"}
            };
        }
    }
}
