// Stand-in for Mono.Android's Android.Graphics and Android.Graphics.Drawables: colours, paints,
// typefaces and colour drawables as plain values.
using System;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int argb)
        {
            A = (byte)(argb >> 24);
            R = (byte)(argb >> 16);
            G = (byte)(argb >> 8);
            B = (byte)argb;
        }

        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Transparent => new Color(0);

        public static Color Rgb(int red, int green, int blue) => Argb(255, red, green, blue);

        public static Color Argb(int alpha, int red, int green, int blue) => new Color((alpha << 24) | ((red & 255) << 16) | ((green & 255) << 8) | (blue & 255));

        public override string ToString() => $"#{A:X2}{R:X2}{G:X2}{B:X2}";
    }

    public class Paint : Java.Lang.Object
    {
        public bool UnderlineText { get; set; }
    }

    public class Typeface : Java.Lang.Object
    {
        /// <summary>
        /// Built straight from a name here. Android gives no public constructor and makes typefaces
        /// through Typeface.Create or from assets.
        /// </summary>
        public Typeface(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }
}
