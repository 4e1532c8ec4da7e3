using Android.Content;

namespace Presentation.Utils.Utils
{
    public static class AppUtils
    {
        /// <summary>
        /// True when an app with that package name is installed and can be launched.
        /// </summary>
        public static bool IsPackageInstalled(string packageName, Context context)
        {
            return context.PackageManager.GetLaunchIntentForPackage(packageName) != null;
        }
    }
}
