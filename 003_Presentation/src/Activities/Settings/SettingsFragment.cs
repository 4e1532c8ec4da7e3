using Android.OS;
using Android.Views;
using Android.Widget;
using Presentation.Activities.Base;
using Presentation.Contracts;
using Presentation.Extensions;
using Presentation.Utils;
using Presentation.Utils.Utils;

namespace Presentation.Activities.Settings
{
    /// <summary>
    /// Edits the connection settings the login screen reads: the service URL and timeout, the store
    /// and terminal ids and the replication batch size. Save stores them and closes the screen;
    /// back leaves them as they were.
    /// </summary>
    public class SettingsFragment : InventoryFragment, View.IOnClickListener
    {
        EditText url;
        EditText timeout;
        EditText storeId;
        EditText terminalId;
        EditText batchSize;

        public static SettingsFragment NewInstance()
        {
            return new SettingsFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = ViewUtils.Inflate(inflater, Resource.Layout.SettingsLayout, null);

            url = view.FindViewById<EditText>(Resource.Id.settingsUrl);
            timeout = view.FindViewById<EditText>(Resource.Id.settingsTimeout);
            storeId = view.FindViewById<EditText>(Resource.Id.settingsStoreId);
            terminalId = view.FindViewById<EditText>(Resource.Id.settingsTerminalId);
            batchSize = view.FindViewById<EditText>(Resource.Id.settingsBatchSize);

            url.Text = PreferenceUtils.GetString(Activity, PreferenceKeys.Url, "");
            timeout.Text = PreferenceUtils.GetInt(Activity, PreferenceKeys.Timeout, 0).ToString();
            storeId.Text = PreferenceUtils.GetString(Activity, PreferenceKeys.StoreId, "");
            terminalId.Text = PreferenceUtils.GetString(Activity, PreferenceKeys.TerminalId, "");
            batchSize.Text = PreferenceUtils.GetInt(Activity, PreferenceKeys.BatchSize, 0).ToString();

            view.FindViewById<Button>(Resource.Id.settingsSave).SetOnClickListener(this);

            return view;
        }

        public void OnClick(View v)
        {
            if (v.Id == Resource.Id.settingsSave)
            {
                SaveString(PreferenceKeys.Url, url.Text);
                SaveInt(PreferenceKeys.Timeout, timeout.Text);
                SaveString(PreferenceKeys.StoreId, storeId.Text);
                SaveString(PreferenceKeys.TerminalId, terminalId.Text);
                SaveInt(PreferenceKeys.BatchSize, batchSize.Text);
                Activity.Finish();
            }
        }

        /// <summary>
        /// An empty field is not saved, so the login screen keeps its own default (the URL's).
        /// </summary>
        void SaveString(string key, string text)
        {
            if (!string.IsNullOrWhiteSpace(text))
            {
                PreferenceUtils.SetString(Activity, key, text.Trim());
            }
        }

        /// <summary>
        /// A field that does not hold a whole number is not saved.
        /// </summary>
        void SaveInt(string key, string text)
        {
            int? number = text.ToInt();
            if (number.HasValue)
            {
                PreferenceUtils.SetInt(Activity, key, number.Value);
            }
        }
    }
}
