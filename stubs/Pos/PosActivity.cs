// Stand-in for the point-of-sale app: its launcher activity only shows the extras it was started with.
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;

namespace Pos
{
    [Activity(Label = "POS", MainLauncher = true)]
    public class PosActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ShowExtras(Intent);
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            ShowExtras(intent);
        }

        void ShowExtras(Intent intent)
        {
            var extras = new TextView(this);
            extras.Text = intent.Extras == null ? "Started without extras" : "Started with " + intent.Extras;
            SetContentView(extras);
        }
    }
}
