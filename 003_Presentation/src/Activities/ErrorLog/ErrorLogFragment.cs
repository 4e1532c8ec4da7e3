/*
 * Lists stored log entries and exports them. When the view is created, a LogModel loads the latest
 * rows asynchronously into the adapter, and tapping a row opens a dialog with its date, message
 * and stack trace. The options menu offers two exports. One writes the loaded entries as a text
 * file to the external storage root and offers it through a send chooser. The other copies the
 * SQLite database file to the same place and offers it the same way. Each export writes its file
 * before the send intent is built, since the intent points at that file by path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using MelriVik.Omni.Domain.DataModel.Inventory.Logger;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite;
using Presentation.Adapters;
using Presentation.Extensions;
using Presentation.Models;
using Presentation.Utils.Utils;
using Presentation.Activities.Base;
using Android.Content;
using Android.Net;
using Environment = System.Environment;
using JavaIO = Java.IO;
using JavaNIO = Java.Nio;

namespace Presentation.Activities.ErrorLog
{
    public class ErrorLogFragment : InventoryFragment
    {
        /// <summary>
        /// Null until LoadLogs finishes; the text export checks this before reading it.
        /// </summary>
        private List<Log> logs;
        private ErrorLogAdapter adapter;
        private LogModel logModel;
        private RecyclerView itemLookupRecyclerView;

        public static ErrorLogFragment NewInstance()
        {
            return new ErrorLogFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            SetHasOptionsMenu(true);

            logModel = new LogModel(Activity);

            View view = ViewUtils.Inflate(inflater, Resource.Layout.ErrorLogLayout, null);
            itemLookupRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.itemListRecyclerView);

            itemLookupRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            itemLookupRecyclerView.HasFixedSize = true;
            itemLookupRecyclerView.AddItemDecoration(new DefaultItemDecoration(Activity));

            adapter = new ErrorLogAdapter(ItemClicked);
            itemLookupRecyclerView.SetAdapter(adapter);
            LoadLogs();

            return view;
        }

        /// <summary>
        /// This is async void, so OnCreateView returns before the rows arrive, and the list stays
        /// empty until SetItems runs.
        /// </summary>
        private async void LoadLogs()
        {
            logs = await logModel.GetLastRows();
            adapter.SetItems(logs);
        }

        private void ItemClicked(Log log)
        {
            AlertDialog.Builder dialog = new AlertDialog.Builder(Activity);
            // "F" is the full date and long time pattern of the current culture.
            dialog.SetTitle(log.CreateDate.ToString("F"));
            dialog.SetMessage(log.Message+Environment.NewLine+ Environment.NewLine + log.StackTrace);
            dialog.SetPositiveButton(Resource.String.btCaptionOk, (sender, args) => { });
            dialog.Show();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            inflater.Inflate(Resource.Menu.ErrorLogMenu, menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menuExport:
                    // The logs are exported once they have loaded.
                    if (logs != null)
                    {
                        SaveTextLogs();
                        SendEmail();
                    }
                    return true;

                case Resource.Id.menuExportDatabase:
                    // CopyDatabase runs synchronously, so the copy, when one is made, is complete
                    // before SendDatabase attaches it.
                    CopyDatabase();
                    SendDatabase();
                    return true;

                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        private void SaveTextLogs()
        {
            // The file goes in the root of external storage, and any earlier export is deleted
            // first, so the append-mode writer below starts with an empty file.
            string downloadPath = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.Path, "android_logs.txt");
            if (File.Exists(downloadPath))
            {
                File.Delete(downloadPath);
            }

            using (StreamWriter outputFile = new StreamWriter(downloadPath,true))
            {
                StringBuilder sb = new StringBuilder();
                foreach (Log log in logs)
                {
                    // Each entry is the formatted date and the message, then a blank line. Next
                    // comes the stack trace with two blank lines when present, then a dash
                    // separator line and two blank lines.
                    sb.Append(log.CreateDate.ToString("F") + Environment.NewLine + log.Message + Environment.NewLine + Environment.NewLine);
                    if (!string.IsNullOrEmpty(log.StackTrace))
                    {
                        sb.Append(log.StackTrace + Environment.NewLine + Environment.NewLine + Environment.NewLine);
                    }
                    sb.Append("------------------------------------------------------" + Environment.NewLine + Environment.NewLine + Environment.NewLine);
                }

                outputFile.Write(sb.ToString());
            }
        }

        private void SendDatabase()
        {
            string filepath = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.Path, "MelriVikInventory.db3");

            var email = new Intent(Android.Content.Intent.ActionSend);
            JavaIO.File file = new JavaIO.File(filepath);
            email.PutExtra(Android.Content.Intent.ExtraSubject, "Logger");

            // The attachment is a file URI to the database copy made by CopyDatabase.
            email.PutExtra(Android.Content.Intent.ExtraStream, Android.Net.Uri.FromFile(file));

            // The message/rfc822 MIME type narrows the chooser to apps that handle email messages.
            email.SetType("message/rfc822");
            Activity.StartActivity(Intent.CreateChooser(email, "Send mail..."));
        }

        private void SendEmail()
        {
            string filepath = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.Path, "android_logs.txt");

            var email = new Intent(Android.Content.Intent.ActionSend);
            JavaIO.File file = new JavaIO.File(filepath);
            Android.Net.Uri uri = Android.Net.Uri.FromFile(file);
            // The file is made readable by everyone, not just the owner, so the app that receives
            // the share can open it.
            file.SetReadable(true, false);
            email.PutExtra(Android.Content.Intent.ExtraSubject, "Logger");
            email.PutExtra(Android.Content.Intent.ExtraStream, uri);

            email.SetType("message/rfc822");
            Activity.StartActivity(Intent.CreateChooser(email, "Send mail..."));
        }

        private void CopyDatabase()
        {
            // The copy is made in the external storage root only when that directory is writable;
            // otherwise nothing happens.
            JavaIO.File exportDir = Android.OS.Environment.ExternalStorageDirectory;

            if (exportDir.CanWrite())
            {
                string currentDBPath = SqlMobileHelper.DatabaseFilePath;
                string backupDBPath = "MelriVikInventory.db3";


                JavaIO.File currentDB = new JavaIO.File(currentDBPath);
                JavaIO.File backupDB = new JavaIO.File(exportDir, backupDBPath);

                if (backupDB.Exists())
                    backupDB.Delete();

                if (currentDB.Exists())
                {
                    JavaNIO.Channels.FileChannel src = new JavaIO.FileInputStream(currentDB).Channel;
                    JavaNIO.Channels.FileChannel dst = new JavaIO.FileOutputStream(backupDB).Channel;

                    try
                    {
                        // Asks for src.Size() bytes starting at position 0 of the destination,
                        // which is the whole source file; the finally block closes both channels
                        // even if the transfer throws.
                        dst.TransferFrom(src, 0, src.Size());
                    }
                    finally
                    {
                        src.Close();
                        dst.Close();
                    }
                }
            }
        }

        //Checks if external storage is available for read and write
        public bool IsExternalStorageWritable()
        {
            // Returns true only when the state is exactly MediaMounted; a read-only mount or
            // absent storage gives false.
            string state = Android.OS.Environment.ExternalStorageState;

            if (Android.OS.Environment.MediaMounted.Equals(state))
            {
                return true;
            }
            return false;
        }
    }
}
