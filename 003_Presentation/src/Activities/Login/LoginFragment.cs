/*
 * Runs the inventory login screen. On every resume it configures the web service from preferences
 * and sends a first-time user to settings. Otherwise it may run an initial replication and licence
 * check, loads the terminal into AppData, and can log in automatically from its arguments.
 * Replication runs on a worker task while CheckDBStatus polls the latest DataSync row every half
 * second to update the progress dialog until it is dismissed. The licence check drives canLogin
 * and the login button together, and DoLogin needs a loaded terminal with a store. A successful
 * login opens the menu for a result, and an OK result relaunches the POS package with the returned
 * extras.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V7.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MelriVik.Omni.Domain.DataModel.Base;
using MelriVik.Omni.Domain.DataModel.Base.Setup.SpecialCase;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Database;
using MelriVik.Omni.Inventory.Infrastructure.Replication;
using MelriVik.Omni.Infrastructure.Data.Omniservice.Terminals;
using MelriVik.Omni.Infrastructure.Data.Omniservice.Utils;
using MelriVik.Omni.Licence;
using Presentation.Activities.Base;
using Presentation.Activities.ErrorLog;
using Presentation.Activities.Menu;
using Presentation.Activities.Settings;
using Presentation.Dialogs;
using Presentation.Models;
using Presentation.Utils;
using Presentation.Utils.Utils;
using AlertDialog = Android.Support.V7.App.AlertDialog;
using OmniUtils = MelriVik.Omni.Infrastructure.Data.Omniservice.Utils.Utils;
using ReplicationType = MelriVik.Omni.Inventory.Infrastructure.Replication.Main.ReplicationType;

namespace Presentation.Activities.Login
{
    /// <summary>
    /// Registers itself as both the login button's click listener and the password field's
    /// editor-action listener, so both routes end in DoLogin.
    /// </summary>
    public class LoginFragment : InventoryFragment, View.IOnClickListener, TextView.IOnEditorActionListener
    {
        /// <summary>
        /// Matched in OnActivityResult to recognise the return from the menu opened by DoLogin.
        /// </summary>
        const int MenuActivityRequestCode = 1001;

        TerminalRepository terminalRepository;

        UserModel userModel;
        TerminalModel terminalModel;

        DataSyncModel dataSyncModel;

        EditText userName;
        EditText password;

        TextView licence;
        TextView lastUpdated;

        Button loginButton;

        /// <summary>
        /// Mirrors the login button's enabled state and is checked by DoLogin, so the keyboard Done
        /// action is blocked too when the licence fails. It starts true, so login is possible
        /// before any licence check has run.
        /// </summary>
        bool canLogin = true;
        /// <summary>
        /// Set only after a successful replication and carried across recreation under the
        /// "HasInitialized" key.
        /// </summary>
        bool hasInitialized;

        public static LoginFragment NewInstance()
        {
            return new LoginFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Keeps this fragment instance across configuration changes, so its fields survive
            // rotation.
            RetainInstance = true;

            // The database is created before the models below can query it.
            DB.CreateDatabase();
            SetHasOptionsMenu(true);

            terminalRepository = new TerminalRepository();

            userModel = new UserModel(Activity);
            terminalModel = new TerminalModel(Activity);
            dataSyncModel = new DataSyncModel(Activity);

            View rootView = inflater.Inflate(Resource.Layout.LoginFragment, null);

            userName = rootView.FindViewById<EditText>(Resource.Id.username);

            password = rootView.FindViewById<EditText>(Resource.Id.password);

            licence = rootView.FindViewById<TextView>(Resource.Id.licence);
            lastUpdated = rootView.FindViewById<TextView>(Resource.Id.lastupdated);

            // Index 0 is the start (left) compound drawable, which is null when the layout sets
            // none, hence the null checks.
            Drawable userIcon = userName.GetCompoundDrawables()[0]; 
            Drawable passWordIcon = password.GetCompoundDrawables()[0]; 
            if (userIcon != null)
            {
                // Wrapping makes the drawable tintable on older API levels; the tint is set on the
                // wrapper and the Unwrap result is discarded.
                Drawable updatedUserIcon = DrawableCompat.Wrap(userIcon);
                DrawableCompat.SetTint(updatedUserIcon, new Color(ContextCompat.GetColor(Activity, Resource.Color.InventoryRed)));
                DrawableCompat.Unwrap(updatedUserIcon);
            }
            if (passWordIcon != null)
            {
                Drawable updatedPassWordIcon = DrawableCompat.Wrap(passWordIcon);
                DrawableCompat.SetTint(updatedPassWordIcon, new Color(ContextCompat.GetColor(Activity, Resource.Color.InventoryRed)));
                DrawableCompat.Unwrap(updatedPassWordIcon);
            }
            password.SetOnEditorActionListener(this);

            loginButton = rootView.FindViewById<Button>(Resource.Id.login_button);
            loginButton.SetOnClickListener(this);

            // Restores the flag saved by OnSaveInstanceState when the view is rebuilt.
            if (savedInstanceState != null && savedInstanceState.ContainsKey("HasInitialized"))
            {
                hasInitialized = savedInstanceState.GetBoolean("HasInitialized");
            }

            return rootView;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutBoolean("HasInitialized", hasInitialized);
        }

        public override async void OnResume()
        {
            base.OnResume();

            // Both flags are raised on every resume, so numbers are refreshed after the user comes
            // back to this screen.
            AppData.DocumentNumberNeedsUpdate = true;
            AppData.WorksheetNumberNeedsUpdate = true;

            // A timeout of 0 is used when none is stored, and the value is passed to the web
            // service unchanged.
            string url = PreferenceUtils.GetString(Activity, "Url", "http://service.example/LSOmniService/appjson.svc");
            int timeout = PreferenceUtils.GetInt(Activity, "Timeout", 0);
            OmniUtils.InitWebService(Utils.Utils.DeviceUtils.GetDeviceId(Activity.ContentResolver), OmniUtils.AppType.IV_Inventory, url, timeout, "en");

            // On the very first resume only the settings screen is opened. Replication, terminal
            // loading and auto-login start on the resume that follows.
            if (!PreferenceUtils.GetBool(Activity, "SettingsAreShown", false))
            {
                PreferenceUtils.SetBool(Activity, "SettingsAreShown", true);
                var intent = new Intent();
                intent.SetClass(Activity, typeof(SettingsActivity));
                StartActivity(intent);
            }
            else
            {
                // InitialReplication sets InitialReplicationDone, so this runs once while AppData
                // keeps that flag. It also needs more than 60 minutes since the stored ticks; with
                // the default 0, new DateTime(0) is year 1, so a fresh install always qualifies.
                if (!AppData.InitialReplicationDone)
                {
                    long lastTicks = PreferenceUtils.GetLong(Activity, "LastReplication", 0);
                    TimeSpan sinceLastReplication = DateTime.Now - new DateTime(lastTicks);
                    if (sinceLastReplication.TotalMinutes > 60)
                    {
                        //show only if last replication was long time ago
                        DataSync lastStoreDataSync = await dataSyncModel.DataSyncGetById(DataSyncCode.Stores);
                        // The prompt appears when there is no Stores sync row or its Id equals the
                        // Finished code; any other row replicates master data without asking.
                        if (lastStoreDataSync == null || lastStoreDataSync.Id == DataSyncCode.Finished.ToString())
                        {
                            //show only on first replication
                            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
                            builder.SetMessage("Replicate master data?");
                            // Both answers run InitialReplication and differ only in the
                            // replication type. Show does not wait for a choice, so the terminal
                            // load and auto-login below proceed before the user answers.
                            builder.SetPositiveButton(Resource.String.Yes, async delegate
                            {
                                await InitialReplication(ReplicationType.MasterData);
                            });
                            builder.SetNegativeButton(Resource.String.No, async delegate
                            {
                                await InitialReplication(ReplicationType.WithoutMasterData);
                            });
                            builder.Show();
                        }
                        else
                        {
                            await InitialReplication(ReplicationType.MasterData);
                        }
                    }
                }

                // The terminal is loaded only when AppData does not already hold one.
                if (AppData.Terminal == null)
                {
                    await LoadTerminal();
                }


                // DoLogin is not awaited. The "DoLogin" key is removed so a later resume does not
                // log in again with the same credentials.
                if (Arguments != null && Arguments.ContainsKey("DoLogin"))
                {
                    userName.Text = Arguments.GetString("StaffId", string.Empty);
                    password.Text = Arguments.GetString("Password", string.Empty);

                    DoLogin();

                    Arguments.Remove("DoLogin");
                }

            }
        }

        /// <summary>
        /// Runs replication and then the licence check, each in its own try, so a replication
        /// failure still lets the licence be checked. Both completion markers are written even
        /// after failures, so the automatic prompt waits another 60 minutes.
        /// </summary>
        async Task InitialReplication(ReplicationType replicationType)
        {
            try
            {
                await ReplicateAsync(replicationType);
            }
            catch (Exception e)
            {
                BaseModel.LogException(e);
                AlertDialog.Builder builder = new AlertDialog.Builder(Context);
                builder.SetMessage(Resource.String.replication_exception_mbox);
                builder.SetPositiveButton(Resource.String.Ok,
                    (sender, args) => { });
                builder.Show();
            }

            try
            {
                await CheckLicence();
            }
            catch (Exception e)
            {
                BaseModel.LogException(e);
                AlertDialog.Builder builder = new AlertDialog.Builder(Context);
                builder.SetMessage(Resource.String.licence_check_exception_mbox);
                builder.SetPositiveButton(Resource.String.Ok,
                    (sender, args) => { });
                builder.Show();
            }

            AppData.InitialReplicationDone = true;
            PreferenceUtils.SetLong(Activity, "LastReplication", DateTime.Now.Ticks);
        }

        /// <summary>
        /// Shows the CreateDate of the last sync in the short date-time "g" format of the current
        /// culture, or the unknown text when there is no row or no date.
        /// </summary>
        async Task UpdateTimeStamp()
        {
            DataSync lastDataSync = await dataSyncModel.DataSyncGetLast();
            if (lastDataSync != null && lastDataSync.CreateDate != null)
            {
                lastUpdated.Text = string.Format(GetString(Resource.String.last_updated_label), lastDataSync.CreateDate.Value.ToString("g"));
            }
            else
            {
                lastUpdated.Text = string.Format(GetString(Resource.String.last_updated_label), GetString(Resource.String.unknown));
            }

        }

        /// <summary>
        /// Posted to the UI thread so it can be called from CheckLicence's worker task; button and
        /// flag always change together.
        /// </summary>
        void DisableLogin()
        {
            Activity.RunOnUiThread(() =>
            {
                loginButton.Enabled = false;
                canLogin = false;
            });

        }

        void EnableLogin()
        {
            Activity.RunOnUiThread(() =>
            {
                loginButton.Enabled = true;
                canLogin = true;
            });
        }

        /// <summary>
        /// Registers the terminal, asks the licence server for the status of this device and
        /// terminal, and updates the label and login state. Activated enables login and hides the
        /// label, while OverSubscription and Deactivated disable it with their own messages. Any
        /// other status falls back to the trial licence.
        /// </summary>
        async Task CheckLicence()
        {
            InventoryProgressDialog dialog = new InventoryProgressDialog(Activity);
            dialog.SetMessage(GetString(Resource.String.check_license_message));
            dialog.Show();

            // Network work runs off the UI thread; LoadTerminal is awaited here and updates
            // AppData.Terminal from the worker.
            await Task.Run(async () =>
            {
                string terminalId = PreferenceUtils.GetString(Activity, "TerminalId", "");
                await LoadTerminal();

                try
                {
                    // A registration failure is swallowed so the licence status is still queried.
                    terminalRepository.Registration(terminalId,
                                                        DeviceUtils.GetUniqueId(Activity.ContentResolver, terminalId),
                                                        TerminalRepository.AppType.InventoryV2);
                }
                catch (Exception) { }

                ServerLicence.LicenceStatus licenceStatus = ServerLicence.IsValidLicense(
                                                                DeviceUtils.GetUniqueId(Activity.ContentResolver, terminalId));

                // EnableLogin and DisableLogin post again to the UI thread, so the button changes
                // after this block has run.
                Activity.RunOnUiThread(() =>
                {
                    if (licenceStatus == ServerLicence.LicenceStatus.Activated)
                    {
                        EnableLogin();
                        licence.Visibility = ViewStates.Gone;
                    }
                    else if (licenceStatus == ServerLicence.LicenceStatus.OverSubscription)
                    {
                        licence.Text = GetString(Resource.String.no_valid_licence_over);
                        DisableLogin();
                        licence.Visibility = ViewStates.Visible;
                    }
                    else if (licenceStatus == ServerLicence.LicenceStatus.Deactivated)
                    {
                        licence.Text = GetString(Resource.String.no_valid_licence_de);
                        DisableLogin();
                        licence.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        // On the trial path the label stays visible, showing either the days left
                        // or the no-licence text.
                        if (TrialLicence.IsValidTrialLicense())
                        {
                            DisplayValidTrialLicence();
                            EnableLogin();
                        }
                        else
                        {
                            licence.Text = GetString(Resource.String.no_valid_licence);
                            DisableLogin();
                        }
                        licence.Visibility = ViewStates.Visible;
                    }
                });

            });

            dialog.Dismiss();

        }

        /// <summary>
        /// Writes the remaining trial days into the days_left_trial format string, e.g. 12 days
        /// gives that text with 12 filled in.
        /// </summary>
        public void DisplayValidTrialLicence()
        {

            int daysLeft = TrialLicence.TrialPeriodDaysLeft();

            string message = string.Format(GetString(Resource.String.days_left_trial), daysLeft);

            licence.Text = message;

        }


        /// <summary>
        /// Non-awaitable wrapper so menu handlers can start a replication without waiting for it.
        /// </summary>
        public async void StartReplication(ReplicationType replicationType, bool clearDB = false)
        {
            await ReplicateAsync(replicationType, clearDB);
        }

        /// <summary>
        /// Hides the keyboard and optionally clears the database first. For a CustomerVendor type
        /// only that data is cleared. It then shows a progress dialog, keeps the screen on, starts
        /// status polling and runs the replication on a worker. Errors are caught into locals and
        /// reported only after the dialog is dismissed and the timestamp refreshed.
        /// </summary>
        public async Task ReplicateAsync(ReplicationType replicationType, bool clearDB = false)
        {
            View v = Activity.CurrentFocus;
            if (v != null)
                ((InputMethodManager)Activity.GetSystemService(Context.InputMethodService)).HideSoftInputFromWindow(v.WindowToken, 0);

            if (clearDB)
            {
                await ClearDB(replicationType == ReplicationType.CustomerVendor);
            }

            string storeId = PreferenceUtils.GetString(Activity, "StoreId", "");
            string terminalId = PreferenceUtils.GetString(Activity, "TerminalId", "");
            int batchSize = PreferenceUtils.GetInt(Activity, "BatchSize", 0);

            InventoryProgressDialog dialog = new InventoryProgressDialog(Activity);
            dialog.SetMessage(GetString(Resource.String.replication_in_progress));
            dialog.Show();

            // Keeps the screen awake for the whole replication; the flag is cleared once the work
            // ends, whatever the outcome.
            Activity.Window.AddFlags(WindowManagerFlags.KeepScreenOn);

            // Not awaited: the poller keeps rescheduling itself until the dialog below is
            // dismissed.
            CheckDBStatus(dialog);

            bool replicationError = false;
            Exception replicationException = null;
            await Task.Run(async () =>
            {
                try
                {
                    var replication = new Main("", "", 10);
                    replication.ReplicateAll(storeId, terminalId, Utils.Utils.DeviceUtils.GetDeviceId(Activity.ContentResolver), batchSize, replicationType);
                    await LoadTerminal();
                    // The FullReplication flag is cleared and hasInitialized set only when
                    // ReplicateAll and the terminal load both succeed.
                    PreferenceUtils.SetBool(Activity, "FullReplication", false);
                    hasInitialized = true;
                }
                catch (Exception e)
                {
                    replicationError = true;
                    replicationException = e;
                }
            });
            // The timestamp is refreshed whether or not the replication failed.
            await UpdateTimeStamp();

            Activity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);

            dialog.Dismiss();

            if (replicationError)
            {
                // The inner exception is unwrapped before it is logged and used to choose the
                // message.
                replicationException = BaseModel.GetInnerException(replicationException);
                BaseModel.LogException(replicationException);

                // InventoryException gets its mapped message, LSOmniException with BadRequest gets
                // the no-stores text, and every other failure gets the generic replication
                // message.
                if (replicationException is InventoryException)
                {
                    int resourceId = BaseModel.GetErrorMessageResource(replicationException as InventoryException);
                    AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
                    builder.SetMessage(resourceId);
                    builder.SetPositiveButton(Resource.String.Ok,
                        (sender, args) => { });
                    builder.Show();
                }
                else
                {
                    AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
                    if (replicationException is LSOmniException)
                    {
                        if ((replicationException as LSOmniException).StatusCode == StatusCode.BadRequest)
                        {
                            builder.SetMessage(Resource.String.no_stores_user_id);
                        }
                        else
                        {
                            builder.SetMessage(Resource.String.replication_exception);
                        }
                    }
                    else
                    {
                        builder.SetMessage(Resource.String.replication_exception);
                    }

                    builder.SetPositiveButton(Resource.String.Ok, (sender, args) => { });
                    builder.Show();
                }
            }
        }

        /// <summary>
        /// Missing preferences become empty ids. Whatever the model returns is stored, and DoLogin
        /// rejects a null or unknown terminal or store.
        /// </summary>
        async Task LoadTerminal()
        {
            string terminalId = PreferenceUtils.GetString(Activity, "TerminalId", "");
            string storeId = PreferenceUtils.GetString(Activity, "StoreId", "");
            AppData.Terminal = await terminalModel.GetTerminal(terminalId, storeId);
        }

        /// <summary>
        /// Each pass reads the latest sync row and, while it is not Finished, shows "Id
        /// Count/TotalCount", e.g. a row with Count 200 and TotalCount 1000 shows "… 200/1000". It
        /// then sleeps 500 ms on the pool thread and starts a new pass while the dialog is open.
        /// </summary>
        private void CheckDBStatus(InventoryProgressDialog dialog)
        {
            Task.Run(async () =>
            {
                DataSync dataSync = await dataSyncModel.DataSyncGetLast();
                Activity.RunOnUiThread(() =>
                {
                    if (dataSync != null)
                    {
                        // The dismissed check is repeated here because the dialog can close
                        // between the read and this UI post.
                        if (dataSync.Id != DataSyncCode.Finished.ToString() && !dialog.IsDismissed)
                        {
                            LogUtils.Log(string.Format("{0} {1}/{2}", dataSync.Id, dataSync.Count, dataSync.TotalCount));
                            dialog.SetMessage(string.Format("{0} {1}/{2}", dataSync.Id, dataSync.Count, dataSync.TotalCount));
                        }
                    }
                });
                Thread.Sleep(500);
                if (!dialog.IsDismissed)
                {
                    CheckDBStatus(dialog);
                }
            });
        }

        public void OnClick(View v)
        {
            int id = v.Id;

            if (id == Resource.Id.login_button)
            {
                DoLogin();
            }

        }

        public bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e)
        {

            int id = v.Id;

            if (id == Resource.Id.password)
            {
                if (actionId == ImeAction.Done)
                {
                    DoLogin();
                }
            }

            // Returning false leaves the action unconsumed, so the default IME handling still
            // runs.
            return false;
        }

        /// <summary>
        /// Checks the store first, so that message appears even when the licence has blocked login,
        /// and then checks canLogin. A false result from Login leaves the typed values in place.
        /// </summary>
        private async void DoLogin()
        {
            if (AppData.Terminal == null ||
                AppData.Terminal is UnknownTerminal ||
                AppData.Terminal.Store == null ||
                AppData.Terminal.Store is UnknownStore)
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
                builder.SetMessage(Resource.String.no_valid_store);
                builder.SetPositiveButton(Resource.String.Ok,
                    (sender, args) => { });
                builder.Show();
                return;
            }

            if (!canLogin)
            {
                return;
            }

            if (await userModel.Login(userName.Text, password.Text))
            {

                // The form is reset before the menu opens, so returning here shows empty fields
                // with focus on the user name.
                userName.RequestFocus();

                userName.Text = string.Empty;
                password.Text = string.Empty;

                var intent = new Intent();
                intent.SetClass(Activity, typeof(MenuActivity));
                // Started for a result so OnActivityResult can relaunch the POS app when the menu
                // finishes with OK.
                StartActivityForResult(intent, MenuActivityRequestCode);

            }
        }

        /// <summary>
        /// Shows a non-cancelable dialog while the worker deletes only customer/vendor data or
        /// drops and recreates the whole database. Either way LastReplication is reset to 0, so the
        /// next check sees the last replication as long ago.
        /// </summary>
        private async Task ClearDB(bool customerVendorOnly = false)
        {
            ProgressDialog clearDatabaseProgressDialog = new ProgressDialog(Activity);
            clearDatabaseProgressDialog.SetCancelable(false);
            clearDatabaseProgressDialog.SetTitle(Resources.GetString(Resource.String.replication_clear_db));
            clearDatabaseProgressDialog.SetMessage(Resources.GetString(Resource.String.replication_clear_db_message));
            clearDatabaseProgressDialog.Show();

            await Task.Run(() =>
            {
                if (customerVendorOnly)
                {
                    DB.DeleteCustomerVendor();
                    return;
                }
                DB.DeleteDatabase();
                DB.CreateDatabase();
            });

            PreferenceUtils.SetLong(Activity, "LastReplication", 0);

            clearDatabaseProgressDialog.Dismiss();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // The POS entry is added only when the POS package is installed; the login menu is
            // always inflated.
            if (AppUtils.IsPackageInstalled("melrivik.omni.pos.android", Activity))
            {
                inflater.Inflate(Resource.Menu.menu_login_pos, menu);
            }

            inflater.Inflate(Resource.Menu.menu_login, menu);
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int itemId = item.ItemId;
            switch (itemId)
            {
                case Resource.Id.menu_login_replicate:
                    StartReplication(ReplicationType.MasterData);
                    return true;

                case Resource.Id.menu_login_settings:
                    var intent = new Intent();
                    intent.SetClass(Activity, typeof(SettingsActivity));
                    StartActivity(intent);
                    return true;
                case Resource.Id.menu_login_errorlog:
                    var intentErrorLog = new Intent();
                    intentErrorLog.SetClass(Activity, typeof(ErrorLogActivity));
                    StartActivity(intentErrorLog);
                    // This case breaks instead of returning, so the result comes from the base
                    // handler.
                    break;
                case Resource.Id.menu_pos:

                    PackageManager pm = Activity.PackageManager;
                    try
                    {
                        // A missing launch intent or any exception leaves the user here, and the
                        // item still counts as handled.
                        Intent intentPos = pm.GetLaunchIntentForPackage("melrivik.omni.pos.android");
                        if (intentPos == null)
                            return true;

                        // ClearTop and SingleTop bring an existing POS task forward instead of
                        // stacking a new one, and this activity is then closed.
                        intentPos.AddFlags(ActivityFlags.ClearTop);
                        intentPos.AddFlags(ActivityFlags.SingleTop);
                        StartActivity(intentPos);
                        Activity.Finish();
                        return true;
                    }
                    catch (Exception)
                    {
                        return true;
                    }
            }

            return base.OnOptionsItemSelected(item);
        }

        public override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Only an OK result from the menu relaunches the POS app with the menu's extras. A
            // null data or a failed launch throws into the empty catch, so nothing is launched.
            if (resultCode == Result.Ok && requestCode == MenuActivityRequestCode)
            {
                //start possualres again
                PackageManager pm = Activity.PackageManager;
                try
                {
                    Intent intentPos = pm.GetLaunchIntentForPackage("melrivik.omni.pos.android");
                    if (intentPos == null)
                        return;
                    intentPos.AddFlags(ActivityFlags.ClearTop);
                    intentPos.AddFlags(ActivityFlags.SingleTop);
                    intentPos.PutExtras(data.Extras);
                    StartActivity(intentPos);
                    Activity.Finish();
                }
                catch (Exception) { }
            }
        }
    }
}
