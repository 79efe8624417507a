/*
 * Static helpers that check text formats with regular expressions and convert loosely typed values
 * into trimmed strings, numbers, currency amounts and minute:second text. Most converters turn
 * null, or text that will not parse, into a default value instead of throwing. The Safe variants
 * give an empty string or zero, and the Nullable variants give null. SafeTrim(object) and
 * CsvSafeTrim build on ToString, so they share its null handling. No state is shared between
 * calls.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace SolraFen.Utilities
{
    public static class Input
    {
        static public bool IsValidEmail(string value)
        {
            // The address is either a quoted local part or unquoted characters without two dots in
            // a row, starting and ending with a letter or digit. The domain is either a bracketed
            // four-number address or dotted labels, matched case-insensitively.
            return Regex.IsMatch(value, @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase);
        }

        static public bool IsValidPhoneNumber(string value)
        {
            // Ten digits grouped 3-3-4, with optional parentheses around the first group and one
            // optional hyphen, dot or space between groups; for example "(555) 123-4567" and
            // "5551234567" both match, but a leading country code does not.
            return Regex.IsMatch(value, @"^\(?([0-9]{3})\)?[-. ]?([0-9]{3})[-. ]?([0-9]{4})$");
        }

        static public bool IsValidZIPCode(string value)
        {
            // Five digits, optionally followed by a hyphen or whitespace and four more, such as
            // "12345-6789" or "12345 6789".
            return Regex.IsMatch(value, @"^\d{5}(?:[-\s]\d{4})?$");
        }

        static public bool IsValidURL(string value)
        {
            return Regex.IsMatch(value, @"^(((ht|f)tp(s?)\:\/\/)|(www\.))[0-9a-zA-Z]([-.\w]*[0-9a-zA-Z])*(:[0-9]*)*(\/?)([a-zA-Z0-9\-\.\?\,\'\/\\\+&amp;%\$#_=]*)?$");
        }

        static public string ToString(object value)
        {
            if (value == null)
            {
                return String.Empty;
            }
            return value.ToString();
        }

        static public string SafeTrim(string value)
        {
            if (value == null)
            {
                return String.Empty;
            }
            return value.Trim();
        }

        static public string SafeTrim(object value)
        {
            if (value == null)
            {
                return String.Empty;
            }
            return ToString(value).Trim();
        }

        static public string NullableTrim(string value)
        {
            if (value == null)
            {
                return null;
            }
            return value.Trim();
        }

        static public string CsvSafeTrim(object value)
        {
            // When the field contains a quote, comma, CR or LF, it is wrapped in quotes and each
            // inner quote is doubled, so `say "hi", ok` becomes `"say ""hi"", ok"`.
            string trimmedValue = SafeTrim(value);

            if (trimmedValue.IndexOfAny(new char[] { '"', ',', '\r', '\n' }) != -1)
            {
                trimmedValue = String.Format("\"{0}\"", trimmedValue.Replace("\"", "\"\""));
            }

            return trimmedValue;
        }

        static public string TruncateLeft(string value, int subtractChars)
        {
            // Drops the first subtractChars characters; a count at or beyond the length gives an
            // empty string, and a zero or negative count keeps every character.
            return String.Join(String.Empty, value.Skip(subtractChars));
        }

        static public string TruncateRight(string value, int maxChars)
        {
            // Longer text is cut to maxChars and then "..." is appended, so "abcdefgh" with 5
            // gives "abcde..." (eight characters).
            return value != null ? (value.Length <= maxChars ? value : value.Substring(0, maxChars) + "...") : null;
        }

        static public int GetSafeInteger(object value)
        {
            if (value == null)
            {
                return 0;
            }

            // Parsed with the current culture and integer style only, so "12.5" or "1,000" fall
            // back to 0.
            if (int.TryParse(value.ToString(), out int integerValue))
            {
                return integerValue;
            }

            return 0;
        }

        static public int? GetNullableInteger(object value)
        {
            if (value == null)
            {
                return null;
            }

            if (int.TryParse(value.ToString(), out int integerValue))
            {
                return integerValue;
            }

            return null;
        }

        static public decimal GetSafeDecimal(object value)
        {
            if (value == null)
            {
                return Decimal.Zero;
            }

            if (decimal.TryParse(value.ToString(), out decimal decimalValue))
            {
                return decimalValue;
            }

            return Decimal.Zero;
        }

        static public decimal? GetNullableDecimal(object value)
        {
            if (value == null)
            {
                return null;
            }

            if (decimal.TryParse(value.ToString(), out decimal decimalValue))
            {
                return decimalValue;
            }

            return null;
        }

        static public decimal GetSafeCurrency(object value, System.Globalization.CultureInfo cultureInfo)
        {
            decimal decimalValue = Decimal.Zero;

            if (value == null)
            {
                return Decimal.Zero;
            }

            // A "CR" suffix marks a credit: "$12.50CR" loses "$" and "CR", parses as 12.50 and
            // returns -12.50; unparsable text gives zero.
            string valueString = value.ToString().Replace("$", "");

            // Make sure don't try to evaluate a minus currency quotient as a string even after it's been converted to decimal.
            if (valueString.Contains("CR"))
            {
                if (decimal.TryParse(valueString.Replace("CR", ""), System.Globalization.NumberStyles.Currency, cultureInfo, out decimalValue))
                {
                    return decimalValue * Decimal.MinusOne;
                }

                return Decimal.Zero;
            }

            if (decimal.TryParse(valueString, System.Globalization.NumberStyles.Currency, cultureInfo, out decimalValue))
            {
                return decimalValue;
            }

            return Decimal.Zero;
        }

        static public decimal GetSafeUSCurrency(object value)
        {
            decimal decimalValue = Decimal.Zero;

            if (value == null)
            {
                return Decimal.Zero;
            }

            string valueString = value.ToString().Replace("$", "");

            // Checking the unmodified text gives the same result as checking valueString, because
            // only "$" was removed.
            if (value.ToString().Contains("CR"))
            {
                if (decimal.TryParse(valueString.Replace("CR", ""), System.Globalization.NumberStyles.Currency, new System.Globalization.CultureInfo("en-US"), out decimalValue))
                {
                    return decimalValue * Decimal.MinusOne;
                }

                return Decimal.Zero;
            }

            if (decimal.TryParse(valueString, System.Globalization.NumberStyles.Currency, new System.Globalization.CultureInfo("en-US"), out decimalValue))
            {
                return decimalValue;
            }

            return Decimal.Zero;
        }

        static public string FormatUSCurrency(decimal value, bool includeSign = false)
        {
            var culture = new System.Globalization.CultureInfo("en-us");
            // Pattern 1 renders negatives as "-$n" instead of "($n)".
            culture.NumberFormat.CurrencyNegativePattern = 1; // necessary to make a negative currency accounting type wrapped in parens turn into a minus (-) sign

            if (includeSign)
            {
                // Zero counts as non-negative, so it becomes "+$0.00"; 5 gives "+$5.00" and -5
                // gives "-$5.00".
                if (value >= Decimal.Zero)
                {
                    return "+" + String.Format(culture, "{0:C}", value); // precede with a (+) / plus sign
                }
                else
                {
                    return String.Format(culture, "{0:C}", value); // will result in a minus (-) sign
                }
            }
            else
            {
                return value.ToString("C2", culture);
            }
        }

        static public decimal? GetNullableCurrency(object value, System.Globalization.CultureInfo cultureInfo)
        {
            decimal decimalValue = 0.0m;

            if (value == null)
            {
                return null;
            }

            // Nothing is stripped here, so a "CR" suffix makes parsing fail and returns null; the
            // culture's own currency symbol is accepted by NumberStyles.Currency.
            if (decimal.TryParse(value.ToString(), System.Globalization.NumberStyles.Currency, cultureInfo, out decimalValue))
            {
                return decimalValue;
            }

            return null;
        }

        static public bool IsDivisible(int a, int b)
        {
            // A b of zero throws DivideByZeroException.
            return a % b == 0;
        }

        static public String FormatPhoneNumber(string phonenumber)
        {
            // Only a run of eleven digits is reformatted, for example "15551234567" becomes
            // "1-555-123-4567"; text without such a run is returned unchanged.
            return System.Text.RegularExpressions.Regex.Replace(phonenumber, @"(\d{1})(\d{3})(\d{3})(\d{4})", "$1-$2-$3-$4");
        }

        static public String ConvertMillisecondsToMinutesAndSeconds(int ms)
        {
            TimeSpan ts = TimeSpan.FromMilliseconds(ms);
            // Above ten minutes TotalMinutes is used, so hours fold into minutes: 4,000,000 ms
            // gives "66:40". Shorter times print unpadded minutes, so 125,000 ms gives "2:05".
            if(ms > 600000)
              return String.Format("{0:D2}:{1:D2}", (int)ts.TotalMinutes, ts.Seconds);
            else
              return String.Format("{0:D1}:{1:D2}", ts.Minutes, ts.Seconds);
            
        }
    }
}
