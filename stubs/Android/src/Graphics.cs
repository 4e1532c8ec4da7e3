// Stand-in for Android.Graphics and Android.Graphics.Drawables: colours kept as values, drawing does nothing.
using System;
using System.Globalization;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;
        public Color(int argb) { this.argb = argb; }
        public Color(byte r, byte g, byte b) : this(255, r, g, b) { }
        public Color(int r, int g, int b) : this(255, r, g, b) { }
        public Color(int r, int g, int b, int a) { argb = (a & 255) << 24 | (r & 255) << 16 | (g & 255) << 8 | (b & 255); }
        static Color Make(int a, int r, int g, int b) { return new Color(r, g, b, a); }

        public byte A { get { return (byte)(argb >> 24); } }
        public byte R { get { return (byte)(argb >> 16); } }
        public byte G { get { return (byte)(argb >> 8); } }
        public byte B { get { return (byte)argb; } }
        public int ToArgb() { return argb; }

        public static implicit operator int(Color c) { return c.argb; }
        public static Color Argb(int a, int r, int g, int b) { return Make(a, r, g, b); }
        public static Color Rgb(int r, int g, int b) { return Make(255, r, g, b); }
        public static Color ParseColor(string colorString)
        {
            string s = colorString.TrimStart('#');
            uint v = uint.Parse(s, NumberStyles.HexNumber);
            if (s.Length == 6) v |= 0xFF000000;
            return new Color(unchecked((int)v));
        }

        public static Color Black { get { return new Color(unchecked((int)0xFF000000)); } }
        public static Color White { get { return new Color(unchecked((int)0xFFFFFFFF)); } }
        public static Color Red { get { return new Color(unchecked((int)0xFFFF0000)); } }
        public static Color Green { get { return new Color(unchecked((int)0xFF00FF00)); } }
        public static Color Blue { get { return new Color(unchecked((int)0xFF0000FF)); } }
        public static Color Gray { get { return new Color(unchecked((int)0xFF888888)); } }
        public static Color DarkGray { get { return new Color(unchecked((int)0xFF444444)); } }
        public static Color LightGray { get { return new Color(unchecked((int)0xFFCCCCCC)); } }
        public static Color Yellow { get { return new Color(unchecked((int)0xFFFFFF00)); } }
        public static Color Transparent { get { return new Color(0); } }

        public override string ToString() { return "#" + argb.ToString("X8"); }
    }

    public class Rect : Java.Lang.Object
    {
        public Rect() { }
        public Rect(int left, int top, int right, int bottom) { Set(left, top, right, bottom); }
        public int Left, Top, Right, Bottom;
        public void Set(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public void SetEmpty() { Set(0, 0, 0, 0); }
        public int Width() { return Right - Left; }
        public int Height() { return Bottom - Top; }
    }

    public class Paint : Java.Lang.Object
    {
        public Paint() { }
        public Color Color { get; set; }
        public float StrokeWidth { get; set; }
        public bool AntiAlias { get; set; }
    }

    public class Canvas : Java.Lang.Object
    {
        public void DrawRect(Rect r, Paint paint) { }
        public void DrawRect(float left, float top, float right, float bottom, Paint paint) { }
        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint) { }
        public void DrawColor(Color color) { }
        public int Width { get { return 0; } }
        public int Height { get { return 0; } }
    }

    public class PorterDuff : Java.Lang.Object
    {
        public enum Mode { Clear, Src, Dst, SrcOver, DstOver, SrcIn, DstIn, SrcOut, DstOut, SrcAtop, DstAtop, Xor, Darken, Lighten, Multiply, Screen, Add, Overlay }
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3
    }

    public class Typeface : Java.Lang.Object
    {
        public static readonly Typeface Default = new Typeface();
        public static readonly Typeface DefaultBold = new Typeface();
        public static Typeface Create(Typeface family, TypefaceStyle style) { return Default; }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public Rect Bounds { get; set; }
        public int IntrinsicWidth { get { return 0; } }
        public int IntrinsicHeight { get { return 0; } }
        public int Alpha { get; set; }
        public void SetBounds(int left, int top, int right, int bottom) { Bounds = new Rect(left, top, right, bottom); }
        public void SetColorFilter(Color color, PorterDuff.Mode mode) { }
        public void ClearColorFilter() { }
        public void SetTint(int tintColor) { }
        public Drawable Mutate() { return this; }
        public virtual void Draw(Canvas canvas) { }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable() { }
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    /// <summary>A drawable resource, known by its name.</summary>
    internal class ResourceDrawable : Drawable
    {
        public ResourceDrawable(string name) { Name = name; }
        public string Name { get; private set; }
        public override string ToString() { return "@drawable/" + Name; }
    }
}
