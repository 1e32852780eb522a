/*
 * Defines the stock theme, the only one of the three that enables dark mode. Its constructor sets
 * three font families, turns SupportDarkMode on and fills four lists of Parameter entries: a light
 * colour palette, a dark colour palette, a light layout set and a dark layout set. Nothing is read
 * from configuration, so every instance holds the same literal values. Black, white and the accent
 * "#F6A121" carry most of the palette. The dark lists mirror the light ones key for key, and this
 * class does not choose which pair is applied.
 */
using ElneTro.Common;
using System;

namespace ElneTro.UI.Component.Design.Theme
{
    /// <summary>
    /// Like BlueTheme, every value is hard-coded. Unlike TransparentTheme, it reads nothing from
    /// Param.Instance, so kiosk colour and font settings have no effect on it.
    /// </summary>
    public class DefaultTheme: ADesign
    {
        /// <summary>
        /// Each call builds new FontFamily objects and new lists, so instances share no mutable
        /// state.
        /// </summary>
        public DefaultTheme()
        {
            // Title and legend share the Gunny Rewritten family, and body text uses Lato. This is
            // the same pairing TransparentTheme produces for FONT "1". The pack URI points at the
            // application's packaged resources. The text before # is the relative folder, and the
            // text after it is the family name, which must match the name stored in the font file.
            FontFamilyTitle = new System.Windows.Media.FontFamily(new System.Uri("pack://application:,,,/"), "./font/#Gunny Rewritten");
            // Lato is also TransparentTheme's body font for every FONT value except "7".
            FontFamilyNormal = new System.Windows.Media.FontFamily(new System.Uri("pack://application:,,,/"), "./font/#Lato");
            FontFamilyLegend = new System.Windows.Media.FontFamily(new System.Uri("pack://application:,,,/"), "./font/#Gunny Rewritten");
            // True here goes with the ResourceDarkColors and ResourceDarkElements assigned below.
            // The other two themes set it false and assign neither list.
            SupportDarkMode = true;
            // Light palette. The page and cart backgrounds are the near-white "#fafafa", and most
            // text is Black. The accent "#F6A121" marks defaultColor, the confirm buttons and the
            // productQuantity and composition backgrounds. Some entries carry Type="Color" and
            // others have no Type. The Type never alters the string in Value.
            ResourceColors = new() {
                new Parameter { Key = "cartBackgroundColor", Value="#fafafa"},
                new Parameter { Key = "modeTextColor", Value="Black" },
                new Parameter { Key = "modeTitleColor", Value="#F6A121" },
                new Parameter { Key = "categoryTextColor", Value="Black" },
                new Parameter { Key = "categoryTitleColor", Value="Black" },
                new Parameter { Key = "categoryPaginationColor", Value="black" },
                new Parameter { Key = "categoryBreadcrumbBackgroundColor", Value="Transparent" },
                new Parameter { Key = "productTextColor", Value="#F6A121" },
                new Parameter { Key = "productTitleColor", Value="Black" },
                new Parameter { Key = "productBackgroundColor", Value="Transparent" },
                new Parameter { Key = "paymentTextColor", Value="Black" },
                new Parameter { Key = "paymentTitleColor", Value="Gray" },
                new Parameter { Key = "popup1TextColor", Value="White" },
                new Parameter { Key = "popup2TextColor", Value="White"},
                new Parameter { Key = "cartConfirmTextColor", Value="Black" },
                new Parameter { Key = "cartCancelTextColor", Value="White" },
                new Parameter { Key = "allergenTextColor", Value="Black" },
                new Parameter { Key = "allergenButtonColor", Value="#ebedea" },
                new Parameter { Key = "homeButtonColor", Value="White"},
                new Parameter { Key = "categoryButtonColor", Value="Transparent" },
                new Parameter { Key = "confirmButtonColor", Value="#F6A121" },
                new Parameter { Key = "cancelButtonColor", Value="Black" },
                new Parameter { Key = "cartConfirmButtonColor", Value="#F6A121"},
                new Parameter { Key = "cartCancelButtonColor", Value="Black", Type="Color"},
                new Parameter { Key = "headerBackgroundColor", Value="Transparent" },
                new Parameter { Key = "defaultColor", Value="#F6A121" },
                new Parameter { Key = "defaultBackgroundColor", Value="#fafafa", Type="Color"},
                new Parameter { Key = "cartTotalBackgroundColor", Value="#eaeaea", Type="Color"},
                new Parameter { Key = "cartProductBackgroundColor", Value="White", Type="Color"},
                new Parameter { Key = "popupBackgroundColor", Value="White", Type="Color" },
                new Parameter { Key = "paymentBackgroundColor", Value="White", Type="Color"},
                new Parameter { Key = "stepProcessBackgroundColor", Value="Black", Type="Color"},
                new Parameter { Key = "cartHeaderBackgroundColor", Value="Black", Type="Color"},
                new Parameter { Key = "noThanksButtonColor", Value="Black", Type="Color"},
                new Parameter { Key = "cartTitleColor", Value="White", Type="Color"},
                new Parameter { Key = "leftMenuTextColor", Value="Black", Type="Color"},
                new Parameter { Key = "defaultButtonColor", Value="White", Type="Color"},
                new Parameter { Key = "defaultButtonBackground", Value="Black", Type="Color"},
                new Parameter { Key = "leftMenuBackgroundColor", Value="White", Type="Color"},
                new Parameter { Key = "regularTextColor", Value="Black", Type="Color" },
                new Parameter { Key = "headerActionBackgroundColor", Value="Black", Type="Color"},
                new Parameter { Key = "defaultBorderColor", Value="Transparent", Type="Color"},
                new Parameter { Key = "cartTextColor", Value="Black", Type="Color"},
                new Parameter { Key = "cartPriceTextColor", Value="Black", Type="Color"},
                new Parameter { Key = "filterBackgroundColor", Value="#F4F4F4", Type="Color" },
                new Parameter { Key = "headerOpacityColor", Value="White", Type="Color"},
                new Parameter { Key = "headerCompoOpacityColor", Value="White", Type="Color"},
                new Parameter { Key = "productQuantityBackground", Value="#F6A121", Type="Color"},
                new Parameter { Key = "productQuantityForeground", Value="White", Type="Color"},
                new Parameter { Key = "compositionStepTextColor", Value="Black", Type="Color"},
                new Parameter { Key = "compositionStepPointColor", Value="#F6A121", Type="Color"},
                new Parameter { Key = "compositionPriceForeground", Value="White", Type="Color"},
                new Parameter { Key = "compositionPriceBackground", Value="#F6A121", Type="Color"},
                new Parameter { Key = "compositionProductForeground", Value="Black", Type="Color"},
                new Parameter { Key = "compositionProductBackground", Value="#F6A121", Type="Color"},
                new Parameter { Key = "cartBorderColor", Value="White", Type="Color"},
                new Parameter { Key = "headerNoOpacityColor", Value="Transparent", Type="Color"},
            };
            // Light layout values. A radius of "0" gives square corners on cart and regular
            // buttons, against "10" in BlueTheme. The cart top border is "0,0,0,0", since WPF
            // thickness order is left, top, right, bottom.
            ResourceElements = new() {
                new Parameter { Key = "cartButtonCornerRadius", Value="0", Type="CornerRadius"},
                new Parameter { Key = "regularButtonCornerRadius", Value="0", Type="CornerRadius"},
                new Parameter { Key = "topCartBorderThickness", Value="0,0,0,0", Type="BorderThickness"},
                new Parameter { Key = "compositionActionBarTop", Value="1", Type="Visibility"}
            };
            // Dark palette. It repeats every key of the light palette in the same order, so the
            // two lists can be compared line by line, and a key added to one belongs in the other.
            // Text mostly flips from Black to White and backgrounds from near-white to Black.
            // "#3D3D3D" fills the cartTotal, cartProduct and headerAction backgrounds, and
            // "#212121" fills productBackgroundColor. The accent "#F6A121" stays, and
            // headerBackgroundColor changes from Transparent to that accent. Some entries are
            // identical in both modes, for example cartConfirmTextColor, allergenButtonColor and
            // noThanksButtonColor.
            ResourceDarkColors = new() {
                new Parameter { Key = "cartBackgroundColor", Value="Black"},
                new Parameter { Key = "modeTextColor", Value="White" },
                new Parameter { Key = "modeTitleColor", Value="#F6A121" },
                new Parameter { Key = "categoryTextColor", Value="White" },
                new Parameter { Key = "categoryTitleColor", Value="White" },
                new Parameter { Key = "categoryPaginationColor", Value="White" },
                new Parameter { Key = "categoryBreadcrumbBackgroundColor", Value="Transparent" },
                new Parameter { Key = "productTextColor", Value="#F6A121" },
                new Parameter { Key = "productTitleColor", Value="White" },
                new Parameter { Key = "productBackgroundColor", Value="#212121" },
                new Parameter { Key = "paymentTextColor", Value="White" },
                new Parameter { Key = "paymentTitleColor", Value="White" },
                new Parameter { Key = "popup1TextColor", Value="Black" },
                new Parameter { Key = "popup2TextColor", Value="Black"},
                new Parameter { Key = "cartConfirmTextColor", Value="Black" },
                new Parameter { Key = "cartCancelTextColor", Value="White" },
                new Parameter { Key = "allergenTextColor", Value="Black" },
                new Parameter { Key = "allergenButtonColor", Value="#ebedea" },
                new Parameter { Key = "homeButtonColor", Value="Black" },
                new Parameter { Key = "categoryButtonColor", Value="Transparent" },
                new Parameter { Key = "confirmButtonColor", Value="#F6A121"  },
                new Parameter { Key = "cancelButtonColor", Value="White" },
                new Parameter { Key = "cartConfirmButtonColor", Value="#F6A121" },
                new Parameter { Key = "cartCancelButtonColor", Value="Black", Type="Color" },
                new Parameter { Key = "headerBackgroundColor", Value="#F6A121" },
                new Parameter { Key = "defaultColor", Value="#F6A121"},
                new Parameter { Key = "defaultBackgroundColor", Value="Black", Type="Color"},
                new Parameter { Key = "cartTotalBackgroundColor", Value="#3D3D3D", Type="Color"},
                new Parameter { Key = "cartProductBackgroundColor", Value="#3D3D3D", Type="Color"},
                new Parameter { Key = "popupBackgroundColor", Value="Black", Type="Color" },
                new Parameter { Key = "paymentBackgroundColor", Value="Black", Type="Color"},
                new Parameter { Key = "stepProcessBackgroundColor", Value="White", Type="Color"},
                new Parameter { Key = "cartHeaderBackgroundColor", Value="Black", Type="Color"},
                new Parameter { Key = "noThanksButtonColor", Value="Black", Type="Color"},
                new Parameter { Key = "cartTitleColor", Value="White", Type="Color"},
                new Parameter { Key = "leftMenuTextColor", Value="White", Type="Color"},
                new Parameter { Key = "defaultButtonColor", Value="Black", Type="Color"},
                new Parameter { Key = "defaultButtonBackground", Value="White", Type="Color"},
                new Parameter { Key = "leftMenuBackgroundColor", Value="Black", Type="Color"},
                new Parameter { Key = "regularTextColor", Value="White", Type="Color"},
                new Parameter { Key = "headerActionBackgroundColor", Value="#3D3D3D", Type="Color"},
                new Parameter { Key = "defaultBorderColor", Value="White", Type="Color"},
                new Parameter { Key = "cartTextColor", Value="White", Type="Color"},
                new Parameter { Key = "cartPriceTextColor", Value="White", Type="Color"},
                new Parameter { Key = "filterBackgroundColor", Value="Black", Type="Color" },
                new Parameter { Key = "headerOpacityColor", Value="#F6A121", Type="Color"},
                new Parameter { Key = "headerCompoOpacityColor", Value="Black", Type="Color"},
                new Parameter { Key = "productQuantityBackground", Value="#F6A121", Type="Color"},
                new Parameter { Key = "productQuantityForeground", Value="White", Type="Color"},
                new Parameter { Key = "compositionStepTextColor", Value="White", Type="Color"},
                new Parameter { Key = "compositionStepPointColor", Value="#F6A121", Type="Color"},
                new Parameter { Key = "compositionPriceForeground", Value="White", Type="Color"},
                new Parameter { Key = "compositionPriceBackground", Value="#F6A121", Type="Color"},
                new Parameter { Key = "compositionProductForeground", Value="Black", Type="Color"},
                new Parameter { Key = "compositionProductBackground", Value="#F6A121", Type="Color"},
                new Parameter { Key = "cartBorderColor", Value="White", Type="Color"},
                new Parameter { Key = "headerNoOpacityColor", Value="Transparent", Type="Color"},
            };
            // Dark layout values match the light set except topCartBorderThickness. Here "0,1,0,0"
            // gives a one-unit border on the top edge only, with zero width on the left, right and
            // bottom edges.
            ResourceDarkElements = new() {
                new Parameter { Key = "cartButtonCornerRadius", Value="0", Type="CornerRadius"},
                new Parameter { Key = "regularButtonCornerRadius", Value="0", Type="CornerRadius"},
                new Parameter { Key = "topCartBorderThickness", Value="0,1,0,0", Type="BorderThickness"},
                new Parameter { Key = "compositionActionBarTop", Value="1", Type="Visibility"}
            };
        }
    }
}
