using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Graphics.Drawable;

namespace Presentation.Utils.Utils
{
    public static class ImageUtils
    {
        /// <summary>
        /// Tints an image in place, the way the login screen tints its field icons.
        /// </summary>
        public static void TintImage(Drawable drawable, Color color)
        {
            Drawable wrapped = DrawableCompat.Wrap(drawable);
            DrawableCompat.SetTint(wrapped, color);
            DrawableCompat.Unwrap(wrapped);
        }
    }
}
