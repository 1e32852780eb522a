/*
 * Turns an enum value into its EnumMember Value, or else its name.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace ElneTro.UI.Extensions
{
    public static class EnumExtensions
    {
        public static string StringValue<T>(this T value)
            where T : Enum
        {
            var valueString = value.ToString();
            // Combined flags or undefined values yield text like "A, B" or "7" matching no field,
            // so that text is returned.
            var fi = typeof(T).GetField(valueString);           // enum field

            return
                fi?.GetCustomAttribute<EnumMemberAttribute>()?.Value?.ToString() // EnumMember override
                ?? valueString;                                 // fallback if no EnumMember
        }
    }
}
