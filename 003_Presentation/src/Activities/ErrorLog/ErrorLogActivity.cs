/*
 * Hosts the error log screen and places a new ErrorLogFragment in the content area on first
 * creation only; after a recreation, the fragment restored by the FragmentManager is kept.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Presentation.Utils;
using Presentation.Activities.Menu;
using Presentation.Models;
using Presentation.Extensions;
using System;
using Presentation.Adapters;
using Android.Support.V7.Widget;
using Android.Support.V4.Widget;
using Android.Support.V4.Content;
using Presentation.Utils.Utils;
using Presentation.Activities.Base;

namespace Presentation.Activities.ErrorLog
{
    [Activity(Label = "Error Log",
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize
              )]
    public class ErrorLogActivity : InventoryActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // A non-null bundle means the activity is being recreated, and replacing the fragment
            // then would throw away the restored one.
            if (bundle == null)
            {
                FragmentTransaction transaction = FragmentManager.BeginTransaction();
                transaction.Replace(ContentId, ErrorLogFragment.NewInstance());
                transaction.Commit();
            }
        }
    }
}
