/*
 * Defines the app's palette as named int arrays of red, green and blue components, each from 0 to
 * 255, grouped into grays, primary and secondary blues, bright accents and an older theme set. The
 * fields are static and not readonly, and each one is a shared array, so writing an element
 * changes that color for every reader.
 */
namespace SolraFen.Shared
{
    public static class ColorLibrary
    {
        // Gray variations
        public static int[] LightGray1 = { 245, 245, 245 };
        public static int[] LightGray2 = { 225, 226, 226 };
        public static int[] LightGray3 = { 201, 201, 201 };
        public static int[] DarkGray1 = { 106, 106, 106 };
        public static int[] DarkGray2 = { 82, 82, 82 };
        public static int[] DarkGray3 = { 65, 66, 66 };

        // Primary - Dark Blues
        public static int[] HomeFiBlue = { 0, 122, 225 };
        public static int[] MidnightBlue = { 0, 17, 51 };
        public static int[] ElectricBlue = { 0, 72, 217 };

        // Primary - Lights Blues
        public static int[] SolraFenBlue = { 0, 167, 225 };
        public static int[] MistBlue = { 242, 252, 255 };
        public static int[] DiamondBlue = { 178, 236, 255 };
        public static int[] SkyBlue = { 102, 217, 255 };

        // Secondary - Dark Blues
        public static int[] NavyBlue = { 0, 47, 140 };
        public static int[] RoyalBlue = { 0, 34, 102 };
        public static int[] SteelBlue = { 61, 73, 102 };

        // Secondary - Bright
        public static int[] Red = { 255, 77, 77 };
        public static int[] Orange = { 255, 166, 77 };
        public static int[] Mint = { 89, 255, 172 };
        public static int[] Green = { 114, 242, 85 };

        #region Old Theme
        public static int[] brTeal = { 79, 194, 188 };

        public static int[] brLightBlue = { 0, 181, 233 };
        /// <summary>
        /// brLightBlueAlt is one green step away from SolraFenBlue (168 against 167), but the two
        /// are separate arrays and do not track each other.
        /// </summary>
        public static int[] brLightBlueAlt = { 0, 168, 225 };
        public static int[] brLighterBlue = { 230, 250, 255 };
        public static int[] brBlue = { 4, 166, 225 };
        public static int[] brDarkBlue = { 35, 71, 91 };

        public static int[] brOrange = { 226, 121, 85 };

        public static int[] brGray = { 234, 234, 234 };
        public static int[] brLightGray = { 177, 177, 177 };
        public static int[] brDarkGray = { 104, 112, 123 };

        /// <summary>
        /// brGradientBlue has the same values as brLightBlue but is its own array, so editing one
        /// leaves the other as it was.
        /// </summary>
        public static int[] brGradientBlue = { 0, 181, 233 };
        public static int[] brGradientTeal = { 160, 224, 192 };
        #endregion
    }
}
