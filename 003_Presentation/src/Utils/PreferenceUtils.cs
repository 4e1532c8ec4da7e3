/*
 * Stores the app's settings in one private shared-preferences file under a fixed name. Every
 * getter and setter looks that file up by the name, a getter returns its default when the key was
 * never saved, and each setter commits its one value before it returns.
 */
using Android.Content;

namespace Presentation.Utils
{
    /// <summary>
    /// The app's settings, kept in its private shared preferences. A value is read with the type it
    /// was saved with.
    /// </summary>
    public static class PreferenceUtils
    {
        /// <summary>
        /// Renaming this opens a new, empty file, so settings saved under the old name are no
        /// longer found.
        /// </summary>
        const string PreferencesName = "InventoryPreferences";

        static ISharedPreferences GetPreferences(Context context)
        {
            return context.GetSharedPreferences(PreferencesName, FileCreationMode.Private);
        }

        public static string GetString(Context context, string key, string defaultValue)
        {
            return GetPreferences(context).GetString(key, defaultValue);
        }

        public static int GetInt(Context context, string key, int defaultValue)
        {
            // Android throws a ClassCastException when the key holds a value of another type, such
            // as one saved by SetLong.
            return GetPreferences(context).GetInt(key, defaultValue);
        }

        public static bool GetBool(Context context, string key, bool defaultValue)
        {
            return GetPreferences(context).GetBoolean(key, defaultValue);
        }

        public static long GetLong(Context context, string key, long defaultValue)
        {
            return GetPreferences(context).GetLong(key, defaultValue);
        }

        public static void SetString(Context context, string key, string value)
        {
            GetPreferences(context).Edit().PutString(key, value).Commit();
        }

        public static void SetInt(Context context, string key, int value)
        {
            GetPreferences(context).Edit().PutInt(key, value).Commit();
        }

        public static void SetBool(Context context, string key, bool value)
        {
            GetPreferences(context).Edit().PutBoolean(key, value).Commit();
        }

        public static void SetLong(Context context, string key, long value)
        {
            GetPreferences(context).Edit().PutLong(key, value).Commit();
        }
    }
}
