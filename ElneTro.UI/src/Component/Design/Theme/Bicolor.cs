/*
 * Two theme classes fill the inherited ADesign members with fonts and with string-keyed resource
 * lists for light and dark display. Each constructor reads the primary color, secondary color and
 * font code from the Param singleton once. It turns the font code into a family name looked up in
 * the application's embedded font folder, then places the two color strings into many named slots.
 * Light and dark color lists share the same keys in the same order, so one list can be swapped for
 * the other key by key. Bicolor2Theme repeats BicolorTheme's fonts and colors and differs in the
 * compositionActionBarTop element value.
 */
namespace ElneTro.UI.Component.Design.Theme
{
    using Common;
    using System;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Light and dark palettes built from two configured colors. All the work happens in the
    /// constructor, so an instance reflects Param as it stood when the instance was created.
    /// </summary>
    public class BicolorTheme : ADesign
    {
        /// <summary>
        /// Sets the ADesign members in one pass: the three font families first, then the dark-mode
        /// flag, then four Parameter lists. The color strings are not checked here. Whatever Param
        /// holds is copied as-is into each slot that names PrimaryColor or SecondaryColor.
        /// </summary>
        public BicolorTheme()
        {
            // Read once into a local, and strings are immutable. A later change to
            // Param.Instance.PRIMARY_COLOR therefore does not reach the lists built below; a new
            // theme has to be constructed to pick it up.
            String PrimaryColor = Param.Instance.PRIMARY_COLOR;
            // Follows the same capture rule. In the light list it marks the cancel side while
            // PrimaryColor marks the confirm side. For example, cancelButtonColor and
            // cartCancelButtonColor take SecondaryColor, and confirmButtonColor and
            // cartConfirmButtonColor take PrimaryColor.
            String SecondaryColor = Param.Instance.SECONDARY_COLOR;
            // Starts empty so that a FONT code outside "1" to "8" leaves it unchanged. The title
            // and legend families are then built with nothing after the '#' separator.
            String fontTitle = "";
            // FONT is compared as an exact string, so values such as "01" or " 1" match no case.
            // Each case yields a family name that the '#' fragment below looks up inside the font
            // folder.
            switch (Param.Instance.FONT)
            {
                // Adding a font means adding a case here and the same case in Bicolor2Theme, plus
                // placing the font file under the font folder. Names containing spaces, such as
                // D-DIN Condensed, are used exactly as written.
                case "1": fontTitle = "Gunny Rewritten"; break;
                case "2": fontTitle = "Montserrat"; break;
                case "3": fontTitle = "WigendaTypewrite"; break;
                case "4": fontTitle = "Krsouty"; break;
                case "5": fontTitle = "Venomica"; break;
                case "6": fontTitle = "Poppins"; break;
                case "7": fontTitle = "D-DIN Condensed"; break;
                case "8": fontTitle = "SF Pro Display Bold"; break;
            }
            // The pack base URI points at the application's own resources, and "./font/#Lato"
            // names the Lato family inside the font folder relative to it. Body text uses Lato
            // whatever the FONT setting is.
            FontFamilyNormal = new FontFamily(new Uri("pack://application:,,,/"), "./font/#Lato");
            // The family name is appended after '#'. For FONT "6", for instance, the path becomes
            // ./font/#Poppins, and for FONT "8" it becomes ./font/#SF Pro Display Bold.
            FontFamilyTitle = new FontFamily(new Uri("pack://application:,,,/"), "./font/#" + fontTitle);
            // Legend text is built from the same composed path as the title, so the two always
            // change together when FONT changes.
            FontFamilyLegend = new FontFamily(new Uri("pack://application:,,,/"), "./font/#" + fontTitle);
            // Set together with the two dark lists built below, which carry the same keys as their
            // light counterparts.
            SupportDarkMode = true;
            #region Color

            // Light palette. Each Parameter pairs a resource key with a color string: a named
            // color such as White, Black or Transparent, a hex value such as #fafafa, or one of
            // the two configured colors. Entries from cartBackgroundColor through
            // cartConfirmButtonColor, plus headerBackgroundColor and defaultColor, leave Type
            // unset, and every other entry sets Type to Color. The dark list repeats that split
            // entry for entry, so a new key should follow the same pattern in both lists.
            ResourceColors = new System.Collections.Generic.List<Parameter>()
            {
                new Parameter() { Key = "cartBackgroundColor", Value = "#fafafa" },
                new Parameter() { Key = "modeTextColor", Value = "Black" },
                new Parameter() { Key = "modeTitleColor", Value = PrimaryColor },
                new Parameter() { Key = "categoryTextColor", Value = SecondaryColor },
                new Parameter() { Key = "categoryTitleColor", Value = PrimaryColor },
                new Parameter() { Key = "categoryPaginationColor", Value = PrimaryColor },
                new Parameter() { Key = "categoryBreadcrumbBackgroundColor", Value = "Transparent" },
                new Parameter() { Key = "productTextColor", Value = PrimaryColor },
                new Parameter() { Key = "productTitleColor", Value = PrimaryColor },
                new Parameter() { Key = "productBackgroundColor", Value = "Transparent" },
                new Parameter() { Key = "paymentTextColor", Value = PrimaryColor },
                new Parameter() { Key = "paymentTitleColor", Value = PrimaryColor },
                new Parameter() { Key = "popup1TextColor", Value = SecondaryColor },
                new Parameter() { Key = "popup2TextColor", Value = PrimaryColor },
                new Parameter() { Key = "cartConfirmTextColor", Value = SecondaryColor },
                new Parameter() { Key = "cartCancelTextColor", Value = PrimaryColor },
                new Parameter() { Key = "allergenTextColor", Value = SecondaryColor },
                new Parameter() { Key = "allergenButtonColor", Value = PrimaryColor },
                new Parameter() { Key = "homeButtonColor", Value = PrimaryColor },
                new Parameter() { Key = "categoryButtonColor", Value = PrimaryColor },
                new Parameter() { Key = "confirmButtonColor", Value = PrimaryColor },
                new Parameter() { Key = "cancelButtonColor", Value = SecondaryColor },
                new Parameter() { Key = "cartConfirmButtonColor", Value = PrimaryColor },
                new Parameter() { Key = "cartCancelButtonColor", Value = SecondaryColor, Type = "Color"},
                new Parameter() { Key = "headerBackgroundColor", Value = "Transparent" },
                new Parameter() { Key = "defaultColor", Value = SecondaryColor },
                new Parameter() { Key = "defaultBackgroundColor", Value = "#fafafa", Type = "Color"},
                new Parameter() { Key = "cartTotalBackgroundColor", Value = "#eaeaea", Type = "Color"},
                new Parameter() { Key = "cartProductBackgroundColor", Value = "White", Type = "Color"},
                new Parameter() { Key = "popupBackgroundColor", Value = "White", Type = "Color"},
                new Parameter() { Key = "paymentBackgroundColor", Value = "White", Type = "Color"},
                new Parameter() { Key = "stepProcessBackgroundColor", Value = PrimaryColor, Type = "Color"},
                new Parameter() { Key = "cartHeaderBackgroundColor", Value = SecondaryColor, Type = "Color"},
                new Parameter() { Key = "noThanksButtonColor", Value = SecondaryColor, Type = "Color"},
                new Parameter() { Key = "cartTitleColor", Value = PrimaryColor, Type = "Color"},
                new Parameter() { Key = "leftMenuTextColor", Value = SecondaryColor, Type = "Color"},
                new Parameter() { Key = "defaultButtonColor", Value = SecondaryColor, Type = "Color" },
                new Parameter() { Key = "defaultButtonBackground", Value = PrimaryColor, Type = "Color"},
                new Parameter() { Key = "leftMenuBackgroundColor", Value = "White", Type = "Color"},
                new Parameter() { Key = "regularTextColor", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "headerActionBackgroundColor", Value = "Black", Type = "Color" },
                new Parameter() { Key = "defaultBorderColor", Value = "Transparent", Type = "Color" },
                new Parameter() { Key = "cartTextColor", Value = "Black", Type = "Color" },
                new Parameter() { Key = "cartPriceTextColor", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "filterBackgroundColor", Value = "#F4F4F4", Type = "Color" },
                new Parameter() { Key = "headerOpacityColor", Value = "White", Type = "Color" },
                new Parameter() { Key = "headerCompoOpacityColor", Value = "White", Type = "Color" },
                new Parameter() { Key = "productQuantityBackground", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "productQuantityForeground", Value = "White", Type = "Color" },
                new Parameter() { Key = "compositionStepTextColor", Value = SecondaryColor, Type = "Color" },
                new Parameter() { Key = "compositionStepPointColor", Value = SecondaryColor, Type = "Color" },
                new Parameter() { Key = "compositionPriceForeground", Value = "White", Type = "Color" },
                new Parameter() { Key = "compositionPriceBackground", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "compositionProductForeground", Value = "Black", Type = "Color" },
                new Parameter() { Key = "compositionProductBackground", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "cartBorderColor", Value = "White", Type = "Color" },
                new Parameter() { Key = "headerNoOpacityColor", Value = "Transparent", Type = "Color" },
            };
            #endregion

            // Dark palette with the same keys in the same order as the light one, so a key added
            // to either list needs a matching entry in the other. Backgrounds move to Black or
            // #3D3D3D, and several colors swap. For example, regularTextColor is PrimaryColor in
            // light but White here, and headerBackgroundColor goes from Transparent to
            // PrimaryColor.
            ResourceDarkColors = new System.Collections.Generic.List<Parameter>()
            {
                new Parameter() { Key = "cartBackgroundColor", Value = "Black" },
                new Parameter() { Key = "modeTextColor", Value = PrimaryColor },
                new Parameter() { Key = "modeTitleColor", Value = PrimaryColor },
                new Parameter() { Key = "categoryTextColor", Value = PrimaryColor },
                new Parameter() { Key = "categoryTitleColor", Value = SecondaryColor },
                new Parameter() { Key = "categoryPaginationColor", Value = PrimaryColor },
                new Parameter() { Key = "categoryBreadcrumbBackgroundColor", Value = "Transparent" },
                new Parameter() { Key = "productTextColor", Value = PrimaryColor },
                new Parameter() { Key = "productTitleColor", Value = "White" },
                new Parameter() { Key = "productBackgroundColor", Value = "#212121" },
                new Parameter() { Key = "paymentTextColor", Value = PrimaryColor },
                new Parameter() { Key = "paymentTitleColor", Value = PrimaryColor },
                new Parameter() { Key = "popup1TextColor", Value = SecondaryColor },
                new Parameter() { Key = "popup2TextColor", Value = SecondaryColor },
                new Parameter() { Key = "cartConfirmTextColor", Value = SecondaryColor },
                new Parameter() { Key = "cartCancelTextColor", Value = PrimaryColor },
                new Parameter() { Key = "allergenTextColor", Value = SecondaryColor },
                new Parameter() { Key = "allergenButtonColor", Value = PrimaryColor },
                new Parameter() { Key = "homeButtonColor", Value = SecondaryColor },
                new Parameter() { Key = "categoryButtonColor", Value = "Transparent" },
                new Parameter() { Key = "confirmButtonColor", Value = PrimaryColor },
                new Parameter() { Key = "cancelButtonColor", Value = "White" },
                new Parameter() { Key = "cartConfirmButtonColor", Value = PrimaryColor },
                new Parameter() { Key = "cartCancelButtonColor", Value = SecondaryColor, Type = "Color"},
                new Parameter() { Key = "headerBackgroundColor", Value = PrimaryColor},
                new Parameter() { Key = "defaultColor", Value = PrimaryColor },
                new Parameter() { Key = "defaultBackgroundColor", Value = "Black", Type = "Color"},
                new Parameter() { Key = "cartTotalBackgroundColor", Value = "#3D3D3D", Type = "Color"},
                new Parameter() { Key = "cartProductBackgroundColor", Value = "#3D3D3D", Type = "Color"},
                new Parameter() { Key = "popupBackgroundColor", Value = "Black", Type = "Color"},
                new Parameter() { Key = "paymentBackgroundColor", Value = "Black", Type = "Color"},
                new Parameter() { Key = "stepProcessBackgroundColor", Value = "White", Type = "Color"},
                new Parameter() { Key = "cartHeaderBackgroundColor", Value = SecondaryColor, Type = "Color"},
                new Parameter() { Key = "noThanksButtonColor", Value = SecondaryColor, Type = "Color"},
                new Parameter() { Key = "cartTitleColor", Value = PrimaryColor, Type = "Color"},
                new Parameter() { Key = "leftMenuTextColor", Value = PrimaryColor, Type = "Color"},
                new Parameter() { Key = "defaultButtonColor", Value = SecondaryColor, Type = "Color" },
                new Parameter() { Key = "defaultButtonBackground", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "leftMenuBackgroundColor", Value = "Black", Type = "Color"},
                new Parameter() { Key = "regularTextColor", Value = "White", Type = "Color" },
                new Parameter() { Key = "headerActionBackgroundColor", Value = "#3D3D3D", Type = "Color" },
                new Parameter() { Key = "defaultBorderColor", Value = "Black", Type = "Color" },
                new Parameter() { Key = "cartTextColor", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "cartPriceTextColor", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "filterBackgroundColor", Value = "Black", Type = "Color" },
                new Parameter() { Key = "headerOpacityColor", Value = "Transparent", Type = "Color" },
                new Parameter() { Key = "headerCompoOpacityColor", Value = "Black", Type = "Color" },
                new Parameter() { Key = "productQuantityBackground", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "productQuantityForeground", Value = "White", Type = "Color" },
                new Parameter() { Key = "compositionStepTextColor", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "compositionStepPointColor", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "compositionPriceForeground", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "compositionPriceBackground", Value = SecondaryColor, Type = "Color" },
                new Parameter() { Key = "compositionProductForeground", Value = "Black", Type = "Color" },
                new Parameter() { Key = "compositionProductBackground", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "cartBorderColor", Value = "Black", Type = "Color" },
                new Parameter() { Key = "headerNoOpacityColor", Value = PrimaryColor, Type = "Color" },
            };

            // Non-color resources, held as strings tagged with the kind of value they feed. A "0"
            // corner radius gives square corners. "0,0,0,0" is a WPF Thickness in left, top,
            // right, bottom order, so the light cart gets no top border. If
            // compositionActionBarTop is parsed as System.Windows.Visibility, its "1" here means
            // Hidden, while Bicolor2Theme's "0" means Visible.
            ResourceElements = new System.Collections.Generic.List<Common.Parameter>()
            {
                new Parameter() { Key = "cartButtonCornerRadius", Value="0", Type="CornerRadius"},
                new Parameter() { Key = "regularButtonCornerRadius", Value="0", Type="CornerRadius"},
                new Parameter() { Key = "topCartBorderThickness", Value="0,0,0,0", Type="BorderThickness"},
                new Parameter() { Key = "compositionActionBarTop", Value = "1", Type="Visibility"},
            };
            // Differs from the light element list only in topCartBorderThickness. With the same
            // left, top, right, bottom order, "0,1,0,0" gives a 1-unit border on the top edge
            // alone.
            ResourceDarkElements = new System.Collections.Generic.List<Common.Parameter>()
            {
                new Parameter() { Key = "cartButtonCornerRadius", Value="0", Type="CornerRadius"},
                new Parameter() { Key = "regularButtonCornerRadius", Value="0", Type="CornerRadius"},
                new Parameter() { Key = "topCartBorderThickness", Value="0,1,0,0", Type="BorderThickness"},
                new Parameter() { Key = "compositionActionBarTop", Value = "1", Type="Visibility"},
            };
        }
    }

    /// <summary>
    /// Second bicolor variant whose fonts and light and dark color lists match BicolorTheme's line
    /// for line. Its element lists set compositionActionBarTop to "0" instead of "1". A change to a
    /// shared color or font has to be made in both classes to keep the two variants alike.
    /// </summary>
    public class Bicolor2Theme : ADesign
    {
        /// <summary>
        /// Runs the same sequence as the BicolorTheme constructor and reads the same Param.Instance
        /// values. Two themes built while Param is unchanged therefore end up with identical colors
        /// and title font.
        /// </summary>
        public Bicolor2Theme()
        {
            // Captured once at construction, as in BicolorTheme. A color changed in Param
            // afterwards needs a new Bicolor2Theme instance before it appears in these lists.
            String PrimaryColor = Param.Instance.PRIMARY_COLOR;
            // Placed into the same slots as in BicolorTheme, such as cancelButtonColor in the
            // light list and compositionPriceBackground in the dark list.
            String SecondaryColor = Param.Instance.SECONDARY_COLOR;
            // Empty default again: an unknown FONT code yields "./font/#" with no family name for
            // both title and legend.
            String fontTitle = "";
            // This case list must stay in step with the switch in BicolorTheme so that a given
            // FONT code picks the same title face in both variants.
            switch (Param.Instance.FONT)
            {
                // Codes are one-character strings "1" to "8". The code-to-family mapping is
                // written out separately in each class, so renaming a font file means editing both
                // switches.
                case "1": fontTitle = "Gunny Rewritten"; break;
                case "2": fontTitle = "Montserrat"; break;
                case "3": fontTitle = "WigendaTypewrite"; break;
                case "4": fontTitle = "Krsouty"; break;
                case "5": fontTitle = "Venomica"; break;
                case "6": fontTitle = "Poppins"; break;
                case "7": fontTitle = "D-DIN Condensed"; break;
                case "8": fontTitle = "SF Pro Display Bold"; break;
            }
            // The body font is fixed to Lato from the application's font folder, independent of
            // FONT, exactly as in BicolorTheme.
            FontFamilyNormal = new FontFamily(new Uri("pack://application:,,,/"), "./font/#Lato");
            // Example: FONT "2" resolves the title family to ./font/#Montserrat against the pack
            // base URI. FONT "3" gives ./font/#WigendaTypewrite.
            FontFamilyTitle = new FontFamily(new Uri("pack://application:,,,/"), "./font/#" + fontTitle);
            // Reuses the same composed path, so title and legend text cannot use different faces
            // in this theme.
            FontFamilyLegend = new FontFamily(new Uri("pack://application:,,,/"), "./font/#" + fontTitle);
            // Dark support is switched on, matching the two dark lists filled below.
            SupportDarkMode = true;
            #region Color

            // Same light palette as BicolorTheme. For example, defaultBackgroundColor is #fafafa,
            // cartTotalBackgroundColor is #eaeaea, and the configured colors fill the same keys.
            ResourceColors = new System.Collections.Generic.List<Parameter>()
            {
                new Parameter() { Key = "cartBackgroundColor", Value = "#fafafa" },
                new Parameter() { Key = "modeTextColor", Value = "Black" },
                new Parameter() { Key = "modeTitleColor", Value = PrimaryColor },
                new Parameter() { Key = "categoryTextColor", Value = SecondaryColor },
                new Parameter() { Key = "categoryTitleColor", Value = PrimaryColor },
                new Parameter() { Key = "categoryPaginationColor", Value = PrimaryColor },
                new Parameter() { Key = "categoryBreadcrumbBackgroundColor", Value = "Transparent" },
                new Parameter() { Key = "productTextColor", Value = PrimaryColor },
                new Parameter() { Key = "productTitleColor", Value = PrimaryColor },
                new Parameter() { Key = "productBackgroundColor", Value = "Transparent" },
                new Parameter() { Key = "paymentTextColor", Value = PrimaryColor },
                new Parameter() { Key = "paymentTitleColor", Value = PrimaryColor },
                new Parameter() { Key = "popup1TextColor", Value = SecondaryColor },
                new Parameter() { Key = "popup2TextColor", Value = PrimaryColor },
                new Parameter() { Key = "cartConfirmTextColor", Value = SecondaryColor },
                new Parameter() { Key = "cartCancelTextColor", Value = PrimaryColor },
                new Parameter() { Key = "allergenTextColor", Value = SecondaryColor },
                new Parameter() { Key = "allergenButtonColor", Value = PrimaryColor },
                new Parameter() { Key = "homeButtonColor", Value = PrimaryColor },
                new Parameter() { Key = "categoryButtonColor", Value = PrimaryColor },
                new Parameter() { Key = "confirmButtonColor", Value = PrimaryColor },
                new Parameter() { Key = "cancelButtonColor", Value = SecondaryColor },
                new Parameter() { Key = "cartConfirmButtonColor", Value = PrimaryColor },
                new Parameter() { Key = "cartCancelButtonColor", Value = SecondaryColor, Type = "Color"},
                new Parameter() { Key = "headerBackgroundColor", Value = "Transparent" },
                new Parameter() { Key = "defaultColor", Value = SecondaryColor },
                new Parameter() { Key = "defaultBackgroundColor", Value = "#fafafa", Type = "Color"},
                new Parameter() { Key = "cartTotalBackgroundColor", Value = "#eaeaea", Type = "Color"},
                new Parameter() { Key = "cartProductBackgroundColor", Value = "White", Type = "Color"},
                new Parameter() { Key = "popupBackgroundColor", Value = "White", Type = "Color"},
                new Parameter() { Key = "paymentBackgroundColor", Value = "White", Type = "Color"},
                new Parameter() { Key = "stepProcessBackgroundColor", Value = PrimaryColor, Type = "Color"},
                new Parameter() { Key = "cartHeaderBackgroundColor", Value = SecondaryColor, Type = "Color"},
                new Parameter() { Key = "noThanksButtonColor", Value = SecondaryColor, Type = "Color"},
                new Parameter() { Key = "cartTitleColor", Value = PrimaryColor, Type = "Color"},
                new Parameter() { Key = "leftMenuTextColor", Value = SecondaryColor, Type = "Color"},
                new Parameter() { Key = "defaultButtonColor", Value = SecondaryColor, Type = "Color" },
                new Parameter() { Key = "defaultButtonBackground", Value = PrimaryColor, Type = "Color"},
                new Parameter() { Key = "leftMenuBackgroundColor", Value = "White", Type = "Color"},
                new Parameter() { Key = "regularTextColor", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "headerActionBackgroundColor", Value = "Black", Type = "Color" },
                new Parameter() { Key = "defaultBorderColor", Value = "Transparent", Type = "Color" },
                new Parameter() { Key = "cartTextColor", Value = "Black", Type = "Color" },
                new Parameter() { Key = "cartPriceTextColor", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "filterBackgroundColor", Value = "#F4F4F4", Type = "Color" },
                new Parameter() { Key = "headerOpacityColor", Value = "White", Type = "Color" },
                new Parameter() { Key = "headerCompoOpacityColor", Value = "White", Type = "Color" },
                new Parameter() { Key = "productQuantityBackground", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "productQuantityForeground", Value = "White", Type = "Color" },
                new Parameter() { Key = "compositionStepTextColor", Value = SecondaryColor, Type = "Color" },
                new Parameter() { Key = "compositionStepPointColor", Value = SecondaryColor, Type = "Color" },
                new Parameter() { Key = "compositionPriceForeground", Value = "White", Type = "Color" },
                new Parameter() { Key = "compositionPriceBackground", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "compositionProductForeground", Value = "Black", Type = "Color" },
                new Parameter() { Key = "compositionProductBackground", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "cartBorderColor", Value = "White", Type = "Color" },
                new Parameter() { Key = "headerNoOpacityColor", Value = "Transparent", Type = "Color" },
            };
            #endregion

            // Same dark palette as BicolorTheme, pairing each light key with its dark value. For
            // example, productBackgroundColor is #212121 here in place of the light Transparent,
            // and cartBorderColor is Black instead of White.
            ResourceDarkColors = new System.Collections.Generic.List<Parameter>()
            {
                new Parameter() { Key = "cartBackgroundColor", Value = "Black" },
                new Parameter() { Key = "modeTextColor", Value = PrimaryColor },
                new Parameter() { Key = "modeTitleColor", Value = PrimaryColor },
                new Parameter() { Key = "categoryTextColor", Value = PrimaryColor },
                new Parameter() { Key = "categoryTitleColor", Value = SecondaryColor },
                new Parameter() { Key = "categoryPaginationColor", Value = PrimaryColor },
                new Parameter() { Key = "categoryBreadcrumbBackgroundColor", Value = "Transparent" },
                new Parameter() { Key = "productTextColor", Value = PrimaryColor },
                new Parameter() { Key = "productTitleColor", Value = "White" },
                new Parameter() { Key = "productBackgroundColor", Value = "#212121" },
                new Parameter() { Key = "paymentTextColor", Value = PrimaryColor },
                new Parameter() { Key = "paymentTitleColor", Value = PrimaryColor },
                new Parameter() { Key = "popup1TextColor", Value = SecondaryColor },
                new Parameter() { Key = "popup2TextColor", Value = SecondaryColor },
                new Parameter() { Key = "cartConfirmTextColor", Value = SecondaryColor },
                new Parameter() { Key = "cartCancelTextColor", Value = PrimaryColor },
                new Parameter() { Key = "allergenTextColor", Value = SecondaryColor },
                new Parameter() { Key = "allergenButtonColor", Value = PrimaryColor },
                new Parameter() { Key = "homeButtonColor", Value = SecondaryColor },
                new Parameter() { Key = "categoryButtonColor", Value = "Transparent" },
                new Parameter() { Key = "confirmButtonColor", Value = PrimaryColor },
                new Parameter() { Key = "cancelButtonColor", Value = "White" },
                new Parameter() { Key = "cartConfirmButtonColor", Value = PrimaryColor },
                new Parameter() { Key = "cartCancelButtonColor", Value = SecondaryColor, Type = "Color"},
                new Parameter() { Key = "headerBackgroundColor", Value = PrimaryColor},
                new Parameter() { Key = "defaultColor", Value = PrimaryColor },
                new Parameter() { Key = "defaultBackgroundColor", Value = "Black", Type = "Color"},
                new Parameter() { Key = "cartTotalBackgroundColor", Value = "#3D3D3D", Type = "Color"},
                new Parameter() { Key = "cartProductBackgroundColor", Value = "#3D3D3D", Type = "Color"},
                new Parameter() { Key = "popupBackgroundColor", Value = "Black", Type = "Color"},
                new Parameter() { Key = "paymentBackgroundColor", Value = "Black", Type = "Color"},
                new Parameter() { Key = "stepProcessBackgroundColor", Value = "White", Type = "Color"},
                new Parameter() { Key = "cartHeaderBackgroundColor", Value = SecondaryColor, Type = "Color"},
                new Parameter() { Key = "noThanksButtonColor", Value = SecondaryColor, Type = "Color"},
                new Parameter() { Key = "cartTitleColor", Value = PrimaryColor, Type = "Color"},
                new Parameter() { Key = "leftMenuTextColor", Value = PrimaryColor, Type = "Color"},
                new Parameter() { Key = "defaultButtonColor", Value = SecondaryColor, Type = "Color" },
                new Parameter() { Key = "defaultButtonBackground", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "leftMenuBackgroundColor", Value = "Black", Type = "Color"},
                new Parameter() { Key = "regularTextColor", Value = "White", Type = "Color" },
                new Parameter() { Key = "headerActionBackgroundColor", Value = "#3D3D3D", Type = "Color" },
                new Parameter() { Key = "defaultBorderColor", Value = "Black", Type = "Color" },
                new Parameter() { Key = "cartTextColor", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "cartPriceTextColor", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "filterBackgroundColor", Value = "Black", Type = "Color" },
                new Parameter() { Key = "headerOpacityColor", Value = "Transparent", Type = "Color" },
                new Parameter() { Key = "headerCompoOpacityColor", Value = "Black", Type = "Color" },
                new Parameter() { Key = "productQuantityBackground", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "productQuantityForeground", Value = "White", Type = "Color" },
                new Parameter() { Key = "compositionStepTextColor", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "compositionStepPointColor", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "compositionPriceForeground", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "compositionPriceBackground", Value = SecondaryColor, Type = "Color" },
                new Parameter() { Key = "compositionProductForeground", Value = "Black", Type = "Color" },
                new Parameter() { Key = "compositionProductBackground", Value = PrimaryColor, Type = "Color" },
                new Parameter() { Key = "cartBorderColor", Value = "Black", Type = "Color" },
                new Parameter() { Key = "headerNoOpacityColor", Value = PrimaryColor, Type = "Color" },
            };

            // Light elements: square corners, no top cart border, and compositionActionBarTop "0",
            // the value that separates this variant from BicolorTheme.
            ResourceElements = new System.Collections.Generic.List<Common.Parameter>()
            {
                new Parameter() { Key = "cartButtonCornerRadius", Value="0", Type="CornerRadius"},
                new Parameter() { Key = "regularButtonCornerRadius", Value="0", Type="CornerRadius"},
                new Parameter() { Key = "topCartBorderThickness", Value="0,0,0,0", Type="BorderThickness"},
                new Parameter() { Key = "compositionActionBarTop", Value = "0", Type="Visibility"},
            };
            // Differs from the light element list only in topCartBorderThickness, whose second
            // field sets a 1-unit top edge. compositionActionBarTop stays "0", as in the light
            // list.
            ResourceDarkElements = new System.Collections.Generic.List<Common.Parameter>()
            {
                new Parameter() { Key = "cartButtonCornerRadius", Value="0", Type="CornerRadius"},
                new Parameter() { Key = "regularButtonCornerRadius", Value="0", Type="CornerRadius"},
                new Parameter() { Key = "topCartBorderThickness", Value="0,1,0,0", Type="BorderThickness"},
                new Parameter() { Key = "compositionActionBarTop", Value = "0", Type="Visibility"},
            };
        }
    }

}
