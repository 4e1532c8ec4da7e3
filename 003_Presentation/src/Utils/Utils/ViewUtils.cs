using Android.Views;

namespace Presentation.Utils.Utils
{
    public static class ViewUtils
    {
        /// <summary>
        /// Inflates a layout; attachToRoot adds the new view to root (when a root is given).
        /// </summary>
        public static View Inflate(LayoutInflater inflater, int layoutResId, ViewGroup root, bool attachToRoot = false)
        {
            return inflater.Inflate(layoutResId, root, attachToRoot);
        }
    }
}
