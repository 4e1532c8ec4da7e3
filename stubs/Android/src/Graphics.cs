// Stand-in for Android.Graphics and Android.Graphics.Drawables: colours kept as values, drawing does nothing.
namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;
        public Color(int argb) { this.argb = argb; }

        public static implicit operator int(Color c) { return c.argb; }

        public override string ToString() { return "#" + argb.ToString("X8"); }
    }

    public class Rect : Java.Lang.Object
    {
    }

    public class Canvas : Java.Lang.Object
    {
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
    }

    /// <summary>A drawable resource, known by its name, or a colour.</summary>
    internal class ResourceDrawable : Drawable
    {
        public ResourceDrawable(string name) { Name = name; }
        public string Name { get; private set; }
        public override string ToString() { return Name; }
    }
}
