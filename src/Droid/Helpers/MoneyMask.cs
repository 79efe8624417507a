/*
 * Rewrites an amount field after every change. AfterTextChanged runs the whole text through Mask
 * and replaces the field's entire content only when the result differs.
 */
using Android.Text;
using Java.Lang;

namespace SolraFen.Droid.Helpers
{
    /// <summary>
    /// Keeps an amount field a dollar amount while it is typed: digits and one decimal point with
    /// at most two decimals; anything else is dropped.
    /// </summary>
    public class MoneyMask : Object, ITextWatcher
    {
        /// <summary>
        /// Set only while this watcher replaces the text itself.
        /// </summary>
        bool Formatting;

        public void AfterTextChanged(IEditable s)
        {
            if (Formatting)
            {
                return;
            }

            var text = s.ToString();
            var masked = Mask(text);

            if (masked != text)
            {
                Formatting = true;
                // Replace fires AfterTextChanged again while Formatting is true, so that nested
                // call returns at once and the mask is not reapplied in a loop.
                s.Replace(0, s.Length(), new String(masked));
                Formatting = false;
            }
        }

        public void BeforeTextChanged(ICharSequence s, int start, int count, int after)
        {
        }

        public void OnTextChanged(ICharSequence s, int start, int before, int count)
        {
        }

        static string Mask(string text)
        {
            var result = new System.Text.StringBuilder();
            // A value of -1 means no point has been seen yet; after the point it counts the digits
            // kept. Trace "1a2.345.6": 1, 2, the point, 3 and 4 are kept and the rest dropped,
            // giving "12.34". The text ".5" becomes "0.5".
            var decimals = -1;

            foreach (var c in text)
            {
                if (char.IsDigit(c) && decimals < 2)
                {
                    result.Append(c);
                    if (decimals >= 0)
                    {
                        decimals++;
                    }
                }
                else if (c == '.' && decimals < 0)
                {
                    result.Append(result.Length == 0 ? "0." : ".");
                    decimals = 0;
                }
            }

            return result.ToString();
        }
    }
}
