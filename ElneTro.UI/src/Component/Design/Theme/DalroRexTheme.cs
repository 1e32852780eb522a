/*
 * Sets up a kiosk theme in two stages. The constructor chooses fonts and fills two lists of string
 * parameters: colours, which come mostly from two configured colours, and element settings such as
 * corner radii and thicknesses. The two ApplyCustom overloads then change controls that already
 * exist. The window overload handles only WindowMain: it hides logos and titles, resizes payment
 * buttons, restyles the ticket number and loads optional background images from the img folder
 * under the shared root. The user-control overload handles only the category and product pages.
 * Neither overload reads the parameter lists.
 */
namespace ElneTro.UI.Component.Design.Theme;

using Color = System.Windows.Media.Color;
using Colors = System.Windows.Media.Colors;
using LinearGradientBrush = System.Windows.Media.LinearGradientBrush;
using Parameter = Common.Parameter;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ElneTro.UI.Component.View;
using ElneTro.UI.View.Front;
using ElneTro.UI.ViewModel;
using System.IO;
using System.Windows.Media.Effects;
using Param = ViewModel.Param;
using LocalData = Common.LocalConfig;

public class DalroRexTheme : ADesign
{
    public DalroRexTheme()
    {
        // Each of the two theme colours falls back to "Black" when its setting is null or empty.
        // Any other string is passed through unchecked: a PRIMARY_COLOR of "#FF0000" stays
        // "#FF0000", and an empty one becomes "Black".
        var colorParam = Param.Instance;
        var primaryColor = string.IsNullOrEmpty(colorParam.PRIMARY_COLOR)
            ? "Black"
            : colorParam.PRIMARY_COLOR;
        var secondaryColor = string.IsNullOrEmpty(colorParam.SECONDARY_COLOR)
            ? "Black"
            : colorParam.SECONDARY_COLOR;

        // These strings are font family names, not file paths. The pack URI base plus
        // "./font/#Poppins" resolves to the family Poppins inside the application's font folder.
        // The title and legend fonts share the second family.
        var fontPath = "Poppins";
        var soupcanPath = "Venomica";
        
        FontFamilyNormal = new FontFamily(new System.Uri("pack://application:,,,/"), "./font/#" + fontPath);
        FontFamilyTitle = new FontFamily(new System.Uri("pack://application:,,,/"), "./font/#" + soupcanPath);
        FontFamilyLegend = new FontFamily(new System.Uri("pack://application:,,,/"), "./font/#" + soupcanPath);

        SupportDarkMode = false;

        // Every value here is a string. Named colours, hex codes and the two configured colours
        // are mixed freely, so changing PRIMARY_COLOR or SECONDARY_COLOR recolours every entry
        // built from them. Some entries set Type to "Color" and the rest leave it unset.
        ResourceColors = new()
        {
            // Home Page
            new Parameter { Key = "cartBackgroundColor", Value = "Transparent"},
            
            // Category Page
            new Parameter(){ Key = "modeTextColor", Value = primaryColor },
            new Parameter(){ Key = "modeTitleColor", Value = primaryColor },
            new Parameter(){ Key = "categoryTextColor", Value = secondaryColor },
            new Parameter(){ Key = "categoryTitleColor", Value = secondaryColor },
            new Parameter(){ Key = "categoryPaginationColor", Value = secondaryColor },
            new Parameter(){ Key = "categoryBreadcrumbBackgroundColor", Value = "Transparent" },
            
            // Product Page
            new Parameter(){ Key = "productPriceColor", Value = "Black" },
            new Parameter(){ Key = "productTextColor", Value = "Black" },
            new Parameter(){ Key = "productTitleColor", Value = "#FCC103" },
            new Parameter(){ Key = "productBorderBackgroundColor", Value = "White" },
            new Parameter(){ Key = "productBackgroundColor", Value = "Transparent" },
            
            // Payment Page
            new Parameter { Key = "paymentTextColor", Value = secondaryColor },
            new Parameter { Key = "paymentTitleColor", Value = secondaryColor },
            new Parameter { Key = "popup1TextColor", Value = "White" },
            new Parameter { Key = "popup2TextColor", Value = "White" },
            new Parameter { Key = "cartConfirmTextColor", Value = secondaryColor },
            new Parameter { Key = "cartCancelTextColor", Value = "White" },
            new Parameter { Key = "allergenTextColor", Value = secondaryColor },
            new Parameter { Key = "allergenButtonColor", Value = "#ebedea" },
            
            // button
            new Parameter { Key = "homeButtonColor", Value = "Transparent" },
            new Parameter { Key = "categoryButtonColor", Value = "Transparent" },
            new Parameter { Key = "confirmButtonColor", Value = primaryColor },
            new Parameter { Key = "cancelButtonColor", Value = secondaryColor },
            new Parameter { Key = "cartConfirmButtonColor", Value = primaryColor },
            new Parameter { Key = "cartCancelButtonColor", Value = secondaryColor, Type = "Color" },
            new Parameter { Key = "headerBackgroundColor", Value = "Transparent" },
            
            // General
            new Parameter { Key = "defaultColor", Value = primaryColor },
            new Parameter { Key = "defaultBackgroundColor", Value = "Transparent", Type = "Color" },
            new Parameter { Key = "cartTotalBackgroundColor", Value = "#eaeaea", Type = "Color" },
            new Parameter { Key = "cartProductBackgroundColor", Value = "White", Type = "Color" },
            new Parameter { Key = "popupBackgroundColor", Value = primaryColor, Type = "Color" },
            new Parameter { Key = "paymentBackgroundColor", Value = "Transparent", Type = "Color" },
            new Parameter { Key = "loyaltyBackgroundColor", Value = primaryColor, Type = "Color" },
            new Parameter { Key = "stepProcessBackgroundColor", Value = secondaryColor, Type = "Color" },
            new Parameter { Key = "cartHeaderBackgroundColor", Value = secondaryColor, Type = "Color" },
            new Parameter { Key = "noThanksButtonColor", Value = secondaryColor, Type = "Color" },
            new Parameter { Key = "cartTitleColor", Value = "White", Type = "Color" },
            new Parameter { Key = "leftMenuTextColor", Value = secondaryColor, Type = "Color" },
            new Parameter { Key = "defaultButtonColor", Value = "White", Type = "Color" },
            new Parameter { Key = "defaultButtonBackground", Value = secondaryColor, Type = "Color" },
            new Parameter { Key = "leftMenuBackgroundColor", Value = "Transparent", Type = "Color" },
            new Parameter { Key = "regularTextColor", Value = secondaryColor, Type = "Color" },
            new Parameter { Key = "headerActionBackgroundColor", Value = "Transparent", Type = "Color" },
            new Parameter { Key = "defaultBorderColor", Value = "Transparent", Type = "Color" },
            new Parameter { Key = "cartTextColor", Value = secondaryColor, Type = "Color" },
            new Parameter { Key = "cartProductCustomColor", Value = secondaryColor, Type = "Color" },
            new Parameter { Key = "cartPriceTextColor", Value = secondaryColor, Type = "Color" },
            
            new Parameter { Key = "filterBackgroundColor", Value = "Transparent", Type = "Color" },
            new Parameter { Key = "headerOpacityColor", Value = "Transparent", Type = "Color" },
            new Parameter { Key = "headerCompoOpacityColor", Value = "Transparent", Type = "Color" },
            new Parameter { Key = "productQuantityBackground", Value = primaryColor, Type = "Color" },
            new Parameter { Key = "productQuantityForeground", Value = "White", Type = "Color" },
            new Parameter { Key = "compositionStepTextColor", Value = secondaryColor, Type = "Color" },
            new Parameter { Key = "compositionStepPointColor", Value = primaryColor, Type = "Color" },
            new Parameter { Key = "compositionPriceForeground", Value = "White", Type = "Color" },
            new Parameter { Key = "compositionPriceBackground", Value = primaryColor, Type = "Color" },
            new Parameter { Key = "compositionQuantityPriceBackground", Value = "#FCC103", Type = "Color" },
            new Parameter { Key = "compositionQuantityPriceForeground", Value = "Black", Type = "Color" },
            
            new Parameter { Key = "compositionProductBackground", Value = "#FCC103", Type = "Color"  },
            new Parameter { Key = "compositionProductBackgroundDisable", Value = "#FFB7B7", Type = "Color"  },
            new Parameter { Key = "compositionProductBackgroundEnable", Value = "#FCC103", Type = "Color"  },
            new Parameter { Key = "compositionProductDefaultBackground", Value = "Black", Type = "Color"  },
            
            new Parameter { Key = "compositionProductForeground", Value = "Black", Type = "Color" },
            new Parameter { Key = "compositionIncludedProductForeground", Value = "Black", Type = "Color"  },
            new Parameter { Key = "compositionBaseProductForeground", Value = "Black", Type = "Color"  },
            new Parameter { Key = "compositionDisabledProductForeground", Value = "#FCC103", Type = "Color"  },
            new Parameter { Key = "compositionSelectedProductForeground", Value = "Black", Type = "Color"  },
            
            new Parameter { Key = "cartBorderColor", Value = "White", Type = "Color" },
            new Parameter { Key = "headerNoOpacityColor", Value = "Transparent", Type = "Color" },
            new Parameter { Key = "compositionPriceQuantityTextColor", Value = secondaryColor, Type = "Color" },
            new Parameter { Key = "compositionProductActionColor", Value = primaryColor, Type = "Color" },
        };

        // Each value is a string whose kind is given by Type. "0,0,0,0" gives left, top, right and
        // bottom, while a single "0" corner radius applies to all four corners.
        ResourceElements = new()
        {
            new Parameter { Key = "cartButtonCornerRadius", Value = "0", Type = "CornerRadius", },
            new Parameter { Key = "regularButtonCornerRadius", Value = "0", Type = "CornerRadius", },
            new Parameter() { Key = "topCartBorderThickness", Value = "0,0,0,0", Type = "BorderThickness" },
            new Parameter { Key = "compositionActionBarTop", Value = "0", Type = "Visibility" },
        };
        
    }
    
    /// <summary>
    /// Only WindowMain is changed; any other window type passes through untouched.
    /// </summary>
    public override void ApplyCustom(Window window)
    {
        if (window is WindowMain mainWindow)
        {
            // The folder path is built by plain string concatenation, so a root of "X" yields
            // "X\img\". Every background file name below is appended to it.
            var imageSharedFolderPath = LocalData.Instance.SharedFolderRoot + "\\img\\";
            
            // The resource is stored as the string "1", not a bool, so anything reading this key
            // receives a string.
            mainWindow.Resources["displayHideCategoryName"] = "1";
            
            // Consumption Modal
            mainWindow.BtnLogoModalConsumption.Visibility = Visibility.Hidden;
            // Hidden, unlike Collapsed, keeps the element's layout space, so the surrounding
            // layout does not shift when these titles disappear.
            mainWindow.ConsumptionTitle1.Visibility = Visibility.Hidden;
            mainWindow.ConsumptionTitle2.Visibility = Visibility.Hidden;
            mainWindow.TbConsumptionMode1.Visibility = Visibility.Hidden;
            mainWindow.TbConsumptionMode2.Visibility = Visibility.Hidden;
            mainWindow.TbConsumptionMode3.Visibility = Visibility.Hidden;
            // The new Thickness keeps the left, top, right, bottom order, giving 74 horizontally
            // and 15 vertically.
            mainWindow.BorderHomeButton.Padding = new (74, 15, 74, 15);

            // The "as" cast yields null when the key is missing or does not hold a Style; in that
            // case an empty Border style is created.
            var styleBorderProductInfo = mainWindow.Resources["styleBorderProductInfo"] as Style;
            if (styleBorderProductInfo is null)
            {
                styleBorderProductInfo = new Style(typeof(Border));
            }
            // When the style already exists, these setters are appended after its current ones
            // rather than replacing the whole style.
            styleBorderProductInfo.Setters.Add(new Setter(Border.CornerRadiusProperty, new CornerRadius(40)));
            styleBorderProductInfo.Setters.Add(new Setter(Border.BackgroundProperty, Brushes.White));
            // A ShadowDepth of 0 puts the shadow directly under the border with no offset, so it
            // shows as an even glow around the rounded card.
            styleBorderProductInfo.Setters.Add(new Setter(UIElement.EffectProperty, new DropShadowEffect()
            {
                Color = Colors.Black,
                BlurRadius = 25,
                ShadowDepth = 0,
                Opacity = 0.3
            }));

            // Writing the key back replaces the entry in the window's resources. For a newly
            // created style, this is the only place it is stored.
            mainWindow.Resources["styleBorderProductInfo"] = styleBorderProductInfo;
            
            // Ticket Modal
            if (File.Exists(imageSharedFolderPath + "bg-trestle.png"))
            {
                // The image is loaded only if the file exists; otherwise the background set
                // elsewhere stays. The concatenated absolute path is turned straight into a file
                // Uri.
                var myImage = new BitmapImage(new Uri(imageSharedFolderPath + "bg-trestle.png"));
                mainWindow.ModalBasicTrestle.Background = new ImageBrush(myImage);
            }
            
            // A hidden element still takes up room, so setting its margin to zero shrinks the
            // space the invisible logo reserves.
            mainWindow.imgLogoBig5.Visibility = Visibility.Hidden;
            mainWindow.imgLogoBig5.Margin = new(0);
            // Margin order is left, top, right, bottom: 30 from the left and 80 from the top.
            mainWindow.TrestleBack.Margin = new(30, 80, 0, 0);
            
            // Payment Modal
            if (File.Exists(imageSharedFolderPath + "bg-payment.png"))
            {
                // This follows the same rule as the trestle background: only an existing
                // bg-payment.png replaces the payment modal's background.
                var myImage = new BitmapImage(new Uri(imageSharedFolderPath + "bg-payment.png"));
                mainWindow.ModalPayment.Background = new ImageBrush(myImage);
            }

            mainWindow.imgLogoBig1.Visibility = Visibility.Hidden;
            mainWindow.PaymentTitle.Visibility = Visibility.Hidden;
            // Collapsed removes both payment mode titles from layout entirely, unlike the Hidden
            // logo and title above.
            mainWindow.CreditCardPaymentModeTitle.Visibility = Visibility.Collapsed;
            mainWindow.MoneyPaymentModeTitle.Visibility = Visibility.Collapsed;
            // Both images and both buttons are set to 400, and the buttons are square at 400 by
            // 400.
            mainWindow.imgPaymentCC1.Height = 400;
            mainWindow.imgPaymentM.Height = 400;
            mainWindow.btnPaymentCash.Height = 400;
            mainWindow.btnPaymentCash.Width = 400;
            mainWindow.btnPaymentTerminal.Height = 400;
            mainWindow.btnPaymentTerminal.Width = 400;
            
            // Payment pending
            if (File.Exists(imageSharedFolderPath + "bg-payment-pending.png"))
            {
                // The pending-payment background also changes only when its file exists.
                var myImage = new BitmapImage(new Uri(imageSharedFolderPath + "bg-payment-pending.png"));
                mainWindow.ModalPaymentPending.Background = new ImageBrush(myImage);
            }
            
            mainWindow.imgLogoBig2.Visibility = Visibility.Hidden;
            // With the logo hidden, the top margin of 120 sets where the in-progress image sits.
            mainWindow.imgPaymentInProgress.Margin = new(0, 120, 0, 0);
            
            // Payment success
            if (File.Exists(imageSharedFolderPath + "bg-payment-success.png"))
            {
                // The success background also changes only when bg-payment-success.png exists.
                var myImage = new BitmapImage(new Uri(imageSharedFolderPath + "bg-payment-success.png"));
                mainWindow.ModalPaymentSuccess.Background = new ImageBrush(myImage);
            }
            mainWindow.imgLogoBig3.Visibility = Visibility.Hidden;
            // ThankYou is collapsed, so it takes no space, and the ticket number's own top margin
            // of 520 sets its position instead.
            mainWindow.ThankYou.Visibility = Visibility.Collapsed;
            mainWindow.TicketNumberBorder.Margin = new(0, 520, 0, 0);
            // A MaxWidth of 1080 caps how wide the ticket border can grow.
            mainWindow.TicketNumberBorder.MaxWidth = 1080;
            mainWindow.TicketNumberBorder.Background = Brushes.Transparent;
            mainWindow.TicketNumber.Foreground = Brushes.Black;
            // Black, bold and 220 in size, shown on a transparent border, so any success
            // background shows behind the number.
            mainWindow.TicketNumber.FontSize = 220;
            mainWindow.TicketNumber.FontWeight = FontWeights.Bold;
        }
    }

    public override void ApplyCustom(UserControl userControl)
    {
        // This expects categoryList.ItemsSource to be a List<Category>, since the loop runs
        // directly over the result of the "as" cast. Each item's CategoryStyle.Hidden flag is set
        // to true.
        if (userControl is CategoryPage categoryPage)
        {
            foreach (var category in categoryPage.categoryList.ItemsSource as List<Category>)
            {
                category.CategoryStyle.Hidden = true;
            }
        }
        
        
        // Any other user control falls through both checks unchanged.
        if (userControl is ProductPage productPage)
        {
            // The product list is inset 20 on each side and pushed down 214 from the top, with no
            // bottom margin.
            productPage.ScrollViewerProducts.Margin = new(20, 214, 20, 0);
        }
    }
}
