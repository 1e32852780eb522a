/*
 * Lists the fonts the screens can use, each mapped through EnumMember to a name string.
 */
using System.Runtime.Serialization;

namespace ElneTro.UI.ViewModel
{
    public enum Fonts
    {
        /// <summary>
        /// Numbering starts at 1, so default(Fonts), value 0, names no font; later members count
        /// up, e.g. Montserrat = 2 and PODIUMSharp = 12.
        /// </summary>
        [EnumMember(Value = "Gunny Rewritten")] GunnyRewritten = 1,
        [EnumMember(Value = "Montserrat")] Montserrat,
        [EnumMember(Value = "WigendaTypewrite")] WigendaTypewrite,
        [EnumMember(Value = "Krsouty")] Krsouty,
        [EnumMember(Value = "Venomica")] Venomica,
        [EnumMember(Value = "Poppins")] Poppins,
        [EnumMember(Value = "D-DIN Condensed")] DDINCondensed,
        [EnumMember(Value = "SF Pro Display Bold")] SFProDisplayBold,
        [EnumMember(Value = "CostaRica")] CostaRica,
        [EnumMember(Value = "Roboto Condensed Regular")] RobotoCondensedRegular,
        [EnumMember(Value = "Jenki")] Jenki,
        /// <summary>
        /// The EnumMember value keeps spaces and periods that the identifier cannot hold.
        /// </summary>
        [EnumMember(Value = "PODIUM Sharp 4.13")] PODIUMSharp,
    }
}
