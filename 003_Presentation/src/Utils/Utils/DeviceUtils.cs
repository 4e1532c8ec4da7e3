using Android.Content;
using Android.Provider;

namespace Presentation.Utils.Utils
{
    /// <summary>
    /// Identifies the device to the back-office service and the licence service.
    /// </summary>
    public static class DeviceUtils
    {
        /// <summary>
        /// The device's Android id.
        /// </summary>
        public static string GetDeviceId(ContentResolver contentResolver)
        {
            return Settings.Secure.GetString(contentResolver, Settings.Secure.AndroidId);
        }

        /// <summary>
        /// The id a licence is held under: this device as the given terminal.
        /// </summary>
        public static string GetUniqueId(ContentResolver contentResolver, string terminalId)
        {
            return GetDeviceId(contentResolver) + "-" + terminalId;
        }
    }
}
