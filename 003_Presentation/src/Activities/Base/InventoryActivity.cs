using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Presentation.Utils.Utils;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace Presentation.Activities.Base
{
    /// <summary>
    /// Base of the app's activities: a toolbar as the action bar above one content container, in
    /// which the subclass places its fragment. Observers added with AddObserver receive the finish
    /// broadcast (BroadcastUtils.FinishActivityAction) while they are registered.
    /// </summary>
    public class InventoryActivity : AppCompatActivity
    {
        readonly List<IBroadcastObserver> observers = new List<IBroadcastObserver>();
        ObserverReceiver receiver;

        /// <summary>
        /// The id of the container that holds the screen's fragment.
        /// </summary>
        protected int ContentId
        {
            get { return Resource.Id.content_frame; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.InventoryLayout);
            SetSupportActionBar(FindViewById<Toolbar>(Resource.Id.toolbar));
        }

        /// <summary>
        /// The receiver is registered with the first observer and unregistered with the last one.
        /// </summary>
        public void AddObserver(IBroadcastObserver observer)
        {
            if (observers.Contains(observer))
            {
                return;
            }
            observers.Add(observer);
            if (receiver == null)
            {
                receiver = new ObserverReceiver(this);
                RegisterReceiver(receiver, new IntentFilter(BroadcastUtils.FinishActivityAction));
            }
        }

        public void RemoveObserver(IBroadcastObserver observer)
        {
            observers.Remove(observer);
            if (observers.Count == 0 && receiver != null)
            {
                UnregisterReceiver(receiver);
                receiver = null;
            }
        }

        void NotifyObservers(Intent intent)
        {
            // A copy, because an observer that finishes the activity removes itself on the way.
            foreach (IBroadcastObserver observer in new List<IBroadcastObserver>(observers))
            {
                observer.BroadcastReceived(intent);
            }
        }

        class ObserverReceiver : BroadcastReceiver
        {
            readonly InventoryActivity activity;

            public ObserverReceiver(InventoryActivity activity)
            {
                this.activity = activity;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                activity.NotifyObservers(intent);
            }
        }
    }
}
