/*
 * Turns a theme code string into a design object. Codes "1" to "5" each pick a theme class. Codes
 * "3" and "4" also need both colors in Param.Instance, and fall back to DefaultTheme when either
 * is missing. A null code or any other code also gets DefaultTheme.
 */
using ElneTro.UI.Component.Design.Theme;
using ElneTro.Common;

namespace ElneTro.UI.Component.Design {
    public static class DesignFactory {

        public static ADesign Create(string theme = null) {

            switch (theme) {
                case "1":
                    return new DefaultTheme();
                case "2":
                    return new BlueTheme();
                case "3":
                    // Both colors must be non-empty. If either is null or empty, break leaves the
                    // switch and reaches the DefaultTheme return at the end. For example, "3" with
                    // an empty SECONDARY_COLOR yields DefaultTheme.
                    if(!string.IsNullOrEmpty(Param.Instance.PRIMARY_COLOR) 
                        && !string.IsNullOrEmpty(Param.Instance.SECONDARY_COLOR)) {
                        return new BicolorTheme();
                    }
                    break;
                case "4":
                    if (!string.IsNullOrEmpty(Param.Instance.PRIMARY_COLOR)
                        && !string.IsNullOrEmpty(Param.Instance.SECONDARY_COLOR)) {
                        return new Bicolor2Theme();
                    }
                    break;
                case "5":
                    return new TransparentTheme();

                // Reached by null, which is the parameter default, and by any unlisted code such
                // as "6".
                default:
                    return new DefaultTheme();
            }
            return new DefaultTheme();
        }
    }
}
