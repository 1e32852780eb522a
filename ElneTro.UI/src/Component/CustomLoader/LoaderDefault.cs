/*
 * Supplies the loader used when no external library is needed: loading completes at once, and the
 * design is a fixed colour palette picked by the dark-mode setting. Design returns one of two
 * hard-coded lists of 49 Color parameters that have the same keys in the same order, so switching
 * mode changes the values but never the set of keys. Shop and website filling comes unchanged from
 * ACustomLoader.
 */
using ElneTro.Common;
using System;
using System.Collections.Generic;

namespace ElneTro.UI.Component.CustomLoader
{
    /// <summary>
    /// Implements ICustomLoader without overriding any base behaviour. Unlike LoaderGALVONEX, it
    /// reads no local configuration and touches neither the network nor the disk. It is what
    /// CustomLoaderFactory returns for a null or unrecognised reference.
    /// </summary>
    public class LoaderDefault : ACustomLoader, ICustomLoader
    {
        public LoaderDefault()
        {
            // TemplateName is set once here and nothing else in this class changes it;
            // LoaderGALVONEX sets its own name the same way in its constructor.
            TemplateName = "borne_default";
        }
        public void LoadLibrary()
        {
            // No library is fetched, so State goes straight to Downloaded and never passes through
            // Pending or Canceled; repeated calls leave it at Downloaded.
            this.State = CustomLoaderState.Downloaded;
        }

        /// <summary>
        /// Builds a new list on every call, so a caller may change or extend the returned
        /// parameters without affecting later calls. Every entry has Type "Color" and a value that
        /// is either a colour name (White, Black, Transparent) or a six-digit hex string. Unlike
        /// LoaderGALVONEX, it never reads Param.Instance.DESIGN, so a design stored there has no
        /// effect with this loader.
        /// </summary>
        public List<Common.Parameter> Design()
        {
            // Dark mode needs DARK_MODE to equal exactly "1"; null, empty, "0", "true" or " 1" all
            // select the light list. Because both branches list the same 49 keys in the same
            // order, a key added to only one branch would exist in that mode alone. Twenty entries
            // are identical in both lists, among them the composition price and product colours,
            // the breadcrumb pair, the cart header background, cartBorderColor and the three
            // Transparent entries. An edit to one of these has to be made twice to keep the modes
            // consistent.
            return Param.Instance.DARK_MODE != null && Param.Instance.DARK_MODE == "1" ? new List<Common.Parameter> {
            new Common.Parameter{
                // Dark palette: most text and title keys are White, and defaultBackgroundColor and
                // the home, allergen and cancel buttons are Black. One hex value is shared by six
                // keys (defaultColor, confirmButtonColor, cartConfirmButtonColor,
                // noThanksButtonColor, cartPriceTextColor, productQuantityForeground), so changing
                // that accent means editing all six. A second hex value covers eight keys:
                // defaultBorderColor, cartCancelButtonColor, and the cart total, cart product,
                // product, popup, payment and header backgrounds. stepProcessBackgroundColor is
                // White here, the reverse of the light list.
                Key = "modeTextColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "modeTitleColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "categoryTextColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "categoryTitleColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "categoryPaginationColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "productTextColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "productTitleColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "paymentTextColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "paymentTitleColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "popup1TextColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "popup2TextColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "cartConfirmTextColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "cartCancelTextColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "allergenTextColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "homeTextColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "cartTitleColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "cartPriceTextColor",
                Value = "#33b1d6",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "categoryBreadcrumbTextColor",
                Value = "Black",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "categoryBreadcrumbBackgroundColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "cartHeaderBackgroundColor",
                Value = "Black",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "regularTextColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "defaultBorderColor",
                Value = "#1a1a1a",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "defaultColor",
                Value = "#33b1d6",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "homeButtonColor",
                Value = "Black",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "allergenButtonColor",
                Value = "Black",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "categoryButtonColor",
                Value = "Transparent",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "confirmButtonColor",
                Value = "#33b1d6",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "cancelButtonColor",
                Value = "Black",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "cartConfirmButtonColor",
                Value = "#33b1d6",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "cartCancelButtonColor",
                Value = "#1a1a1a",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "noThanksButtonColor",
                Value = "#33b1d6",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "defaultBackgroundColor",
                Value = "Black",
                Type = "Color"
            },new Common.Parameter {
                Key = "cartTotalBackgroundColor",
                Value = "#1a1a1a",
                Type = "Color"
            },
              new Common.Parameter {
                Key = "cartProductBackgroundColor",
                Value = "#1a1a1a",
                Type = "Color"
            },new Common.Parameter {
                Key = "productBackgroundColor",
                Value = "#1a1a1a",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "popupBackgroundColor",
                Value = "#1a1a1a",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "paymentBackgroundColor",
                Value = "#1a1a1a",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "headerBackgroundColor",
                Value = "#1a1a1a",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "stepProcessBackgroundColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "productQuantityBackground",
                Value = "Transparent",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "productQuantityForeground",
                Value = "#33b1d6",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "compositionStepTextColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "compositionStepPointColor",
                Value = "#F6A121",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "compositionPriceForeground",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "compositionPriceBackground",
                Value = "#F6A121",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "compositionProductForeground",
                Value = "Black",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "compositionProductBackground",
                Value = "#F6A121",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "cartBorderColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "headerNoOpacityColor",
                Value = "Transparent",
                Type = "Color"
            }
            } : new List<Common.Parameter> {
            new Common.Parameter{
                // Light palette: titles, payment text, regularTextColor, allergen and home text
                // are Black, while the home and allergen buttons and the product, cart product,
                // popup, payment and header backgrounds are White. Here the accent is split: one
                // hex value serves cartPriceTextColor, confirmButtonColor and
                // cartConfirmButtonColor, another serves defaultColor and
                // productQuantityForeground, and a third serves productTextColor and
                // defaultBorderColor. noThanksButtonColor is Black rather than the accent.
                // defaultBackgroundColor and cartTotalBackgroundColor get their own hex values,
                // and compositionStepTextColor and stepProcessBackgroundColor are Black.
                Key = "modeTextColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "modeTitleColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "categoryTextColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "categoryTitleColor",
                Value = "Black",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "categoryPaginationColor",
                Value = "Black",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "productTextColor",
                Value = "#aeaead",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "productTitleColor",
                Value = "Black",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "paymentTextColor",
                Value = "Black",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "paymentTitleColor",
                Value = "Black",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "popup1TextColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "popup2TextColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "cartConfirmTextColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "cartCancelTextColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "allergenTextColor",
                Value = "Black",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "homeTextColor",
                Value = "Black",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "cartTitleColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "cartPriceTextColor",
                Value = "#02294e",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "categoryBreadcrumbTextColor",
                Value = "Black",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "categoryBreadcrumbBackgroundColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "cartHeaderBackgroundColor",
                Value = "Black",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "regularTextColor",
                Value = "Black",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "defaultBorderColor",
                Value = "#aeaead",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "defaultColor",
                Value = "#0c406b",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "homeButtonColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "allergenButtonColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "categoryButtonColor",
                Value = "Transparent",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "confirmButtonColor",
                Value = "#02294e",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "cancelButtonColor",
                Value = "Black",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "cartConfirmButtonColor",
                Value = "#02294e",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "cartCancelButtonColor",
                Value = "Black",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "noThanksButtonColor",
                Value = "Black",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "defaultBackgroundColor",
                Value = "#fafafa",
                Type = "Color"
            },new Common.Parameter {
                Key = "cartTotalBackgroundColor",
                Value = "#eaeaea",
                Type = "Color"
            },
              new Common.Parameter {
                Key = "cartProductBackgroundColor",
                Value = "White",
                Type = "Color"
            },new Common.Parameter {
                Key = "productBackgroundColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "popupBackgroundColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "paymentBackgroundColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "headerBackgroundColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter {
                Key = "stepProcessBackgroundColor",
                Value = "Black",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "productQuantityBackground",
                Value = "Transparent",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "productQuantityForeground",
                Value = "#0c406b",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "compositionStepTextColor",
                Value = "Black",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "compositionStepPointColor",
                Value = "#F6A121",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "compositionPriceForeground",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "compositionPriceBackground",
                Value = "#F6A121",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "compositionProductForeground",
                Value = "Black",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "compositionProductBackground",
                Value = "#F6A121",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "cartBorderColor",
                Value = "White",
                Type = "Color"
            },
            new Common.Parameter{
                Key = "headerNoOpacityColor",
                Value = "Transparent",
                Type = "Color"
            }
            };
        }

    }
}
