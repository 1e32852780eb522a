/*
 * Static helpers turn raw dynamic column values into nullable .NET values: digit-string timestamps
 * become DateTime, and text becomes int or decimal, with "" or "null" giving null.
 */
using System;
using System.Globalization;
using System.Data.SqlClient;
using ElneTro.Data.Database.HFSQL;

namespace ElneTro.Data.Database.HFSQL.Mapper
{
    public class AMapper
    {
        public static DateTime? MapDateTime(dynamic value)
        {
            DateTime result = new DateTime();
            // Null or the all-zero string gives null instead of a date.
            if (value == null || value == "00000000000000000")
                return null;
            dynamic dateText = value.ToString();
            //2022050710041052

            if (!string.IsNullOrEmpty(dateText) && dateText.Length >= 14)
            {
                // The first 14 characters are read as yyyyMMddHHmmss and any further digits are
                // ignored, so 2022050710041052 gives 2022-05-07 10:04:10.
                var year = Convert.ToInt16(dateText.Substring(0, 4));
                var month = Convert.ToInt16(dateText.Substring(4, 2));
                var day = Convert.ToInt16(dateText.Substring(6, 2));
                var hour= Convert.ToInt16(dateText.Substring(8, 2));
                var minute = Convert.ToInt16(dateText.Substring(10, 2));
                var second = Convert.ToInt16(dateText.Substring(12, 2));

                // Out-of-range parts, such as month 13, make this constructor throw.
                result = new DateTime(year, month, day, hour, minute, second);
            }
            // Text shorter than 14 characters returns default(DateTime), 0001-01-01 00:00:00, not
            // null.
            return result;
        }
        public static int? MapInt(dynamic value)
        {
            // Any other text goes to Convert.ToInt32, which throws if the text is not a number.
            return value == "" || value == "null" ? null : Convert.ToInt32(value);
        }

        /// <summary>
        /// Like MapInt for decimals, read in the invariant culture in which they are written, so
        /// "0.055" is 0.055 whatever the machine's culture.
        /// </summary>
        public static decimal? MapDecimal(dynamic value)
        {
            return value == "" || value == "null" ? null : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }
    }
}
