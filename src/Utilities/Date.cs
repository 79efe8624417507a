using System;
using System.Collections.Generic;
using System.Globalization;

namespace SolraFen.Utilities
{
    /// <summary>
    /// Date parsing and lists the screens share; dates from the API are read as en-US.
    /// </summary>
    public static class Date
    {
        static readonly CultureInfo culture = new CultureInfo("en-US");

        static readonly string[] formats = { "MM/dd/yyyy", "M/d/yyyy", "MM/dd/yy", "M/d/yy", "M/dd/yy", "yyyy-MM-dd", "yyyyMMdd", "MM/yy", "MMyy" };

        // Today when the value doesn't parse.
        public static DateTime GetDateTime(string value)
        {
            return GetDateTimeNullable(value) ?? DateTime.Now.Date;
        }

        public static DateTime? GetDateTimeNullable(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            if (DateTime.TryParseExact(value.Trim(), formats, culture, DateTimeStyles.None, out DateTime date) || DateTime.TryParse(value.Trim(), culture, DateTimeStyles.None, out date))
            {
                return date;
            }

            return null;
        }

        // This year and the following ones: Key is the two-digit year ("27"), Value the full year ("2027").
        public static List<KeyValuePair<string, string>> GetTwoDigitYears(int count)
        {
            var years = new List<KeyValuePair<string, string>>();

            for (var i = 0; i < count; i++)
            {
                var year = DateTime.Now.Year + i;
                years.Add(new KeyValuePair<string, string>((year % 100).ToString("00"), year.ToString()));
            }

            return years;
        }

        // Seconds since 1970-01-01 UTC, in local time.
        public static DateTime FromUnixTime(long seconds)
        {
            return DateTimeOffset.FromUnixTimeSeconds(seconds).LocalDateTime;
        }
    }
}
