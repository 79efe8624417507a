using System;
using SolraFen.Utilities;

namespace SolraFen
{
    /// <summary>
    /// Extension methods the screens call on strings, numbers and view models. In the root
    /// namespace so every SolraFen file sees them.
    /// </summary>
    public static class Extensions
    {
        public enum SizeUnits
        {
            Byte, KB, MB, GB, TB
        }

        // A byte count in the given unit (1024 based) as text, e.g. 1610612736 in GB with 1 decimal gives "1.5".
        public static string ToSize(this long value, SizeUnits unit, int decimals)
        {
            var size = value / Math.Pow(1024, (int)unit);

            return Math.Round(size, decimals).ToString("F" + decimals, System.Globalization.CultureInfo.InvariantCulture);
        }

        // A copy through JSON, so nothing is shared with the original.
        public static T DeepCopy<T>(this T value)
        {
            if (value == null)
            {
                return default(T);
            }

            return Json.DeserializeObject<T>(Json.SerializeObject(value));
        }

        public static decimal GetSafeUSCurrency(this string value)
        {
            return Input.GetSafeUSCurrency(value);
        }

        public static decimal GetSafeDecimal(this string value)
        {
            return Input.GetSafeDecimal(value);
        }

        public static bool IsValidEmail(this string value)
        {
            return !string.IsNullOrWhiteSpace(value) && Input.IsValidEmail(value);
        }
    }
}
