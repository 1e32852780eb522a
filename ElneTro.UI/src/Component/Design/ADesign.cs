/*
 * Holds one theme's visual settings: resource lists for the light and dark palettes and elements,
 * a presenter name, three font families and a dark-mode flag. DesignFactory returns these as
 * ADesign, and the lists start empty so code can add to them without null checks.
 */
using ElneTro.Common;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace ElneTro.UI.Component.Design {
    public class ADesign {

        public List<Parameter> ResourceColors {
            get;
            set;
        } = new List<Parameter>();

        public List<Parameter> ResourceDarkColors {
            get;
            set;
        } = new List<Parameter>();

        public List<Parameter> ResourceElements {
            get;
            set;
        } = new List<Parameter>();

        public List<Parameter> ResourceDarkElements {
            get;
            set;
        } = new List<Parameter>();

        /// <summary>
        /// Defaults to "Grid" unless a theme or caller assigns another value.
        /// </summary>
        public string ProductPresenter {
            get;
            set;
        } = "Grid";

        /// <summary>
        /// No initializer, so this and the other font families stay null until something sets them.
        /// </summary>
        public FontFamily FontFamilyTitle {
            get;
            set;
        }

        public FontFamily FontFamilyNormal {
            get;
            set;
        }

        public FontFamily FontFamilyLegend {
            get;
            set;
        }

        public bool SupportDarkMode {
            get;
            set;
        }
    }
}
