/*
 * Shows the detail lines of one customer, item or vendor lookup in a list, picked by the
 * LookupType argument each time the fragment resumes. Each Load method awaits the lookup model. It
 * then either fills the adapter with the returned lines or finishes the activity when nothing
 * comes back. For items, it also offers the item context menu on the host when the menu tree has
 * item nodes. While resumed, the fragment is registered as a broadcast observer on the host and
 * closes the activity on a finish broadcast.
 */
using Android.Content;
using Android.OS;
using MelriVik.Omni.Domain.DataModel.Inventory.ContextMenu;
using MelriVik.Omni.Domain.DataModel.Inventory.Lookups;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus;
using Presentation.Activities.Base;
using Presentation.Adapters;
using Android.Views;
using Presentation.Models;
using Presentation.Utils;
using Presentation.Utils.Utils;
using Android.Widget;
using Android.Support.V7.Widget;

namespace Presentation.Activities.LookupDetailScreen
{
    public class LookupDetailFragment : InventoryFragment, IBroadcastObserver
	{
		private LookupDetailAdapter adapter;

		private LookupModel lookupModel;
		private ItemModel itemModel;

		private RecyclerView itemLookupRecyclerView;

		/// <summary>
		/// These numeric values are read from the int LookupType argument, so they must match what
		/// callers store.
		/// </summary>
		public enum LookupType
		{
			Item = 0,
			Vendor = 1,
			Customer = 2
		}

		public static LookupDetailFragment NewInstance()
		{
			return new LookupDetailFragment();
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			lookupModel = new LookupModel(Activity);
			itemModel = new ItemModel(Activity);

			var rootView = ViewUtils.Inflate(inflater, Resource.Layout.LookupDetail, null);

			itemLookupRecyclerView = rootView.FindViewById<RecyclerView>(Resource.Id.itemLookupRecyclerView);
			itemLookupRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
			itemLookupRecyclerView.HasFixedSize = true;
			itemLookupRecyclerView.AddItemDecoration(new DefaultItemDecoration(Activity));

			adapter = new LookupDetailAdapter();
			itemLookupRecyclerView.SetAdapter(adapter);

			return rootView;
		}

		public override void OnResume()
		{
			base.OnResume();

			// Registered on resume and removed on pause, so broadcasts reach the fragment only
			// while it is resumed.
			if (Activity is InventoryActivity)
                (Activity as InventoryActivity).AddObserver(this);

            // Loading runs on every resume, so returning to this screen fetches the lookup again.
            if (Arguments.ContainsKey("LookupType"))
			{
				LookupType lookupType = (LookupType)Arguments.GetInt("LookupType");

		        // The caption becomes the title only when debug settings are off; otherwise the
		        // current title is left as it is.
		        if (!AppData.UseDebugSettings(Activity))
                {
                    Activity.Title = Arguments.GetString("Caption", string.Empty);   
                }
                
                if (lookupType == LookupType.Customer)
				{
					string customerId = Arguments.GetString("EntityId");					
					string cardView = Arguments.GetString("CardView");
					LoadCustomer(customerId, cardView);
				}
				else if (lookupType == LookupType.Item)
				{
					// Item arguments default to empty strings when they are absent.
					string itemId = Arguments.GetString("EntityId", string.Empty);
					string barcode = Arguments.GetString("Barcode", string.Empty);
                    string variantId = Arguments.GetString("VariantId", string.Empty);
                    string locationCode = Arguments.GetString("LocationCode", string.Empty);
                    string cardView = Arguments.GetString("CardView", string.Empty);

                    LoadItem(itemId, barcode, variantId, locationCode, cardView);
				}
				else if (lookupType == LookupType.Vendor)
				{
					string vendorId = Arguments.GetString("EntityId");					
					string cardView = Arguments.GetString("CardView");
					LoadVendor(vendorId, cardView);
				}
			}
		}

		public override void OnPause()
		{
            if (Activity is InventoryActivity)
                (Activity as InventoryActivity).RemoveObserver(this);

            base.OnPause();
		}

		public async void LoadCustomer(string customerId, string cardView)
		{
			CustomerLookup customer = await lookupModel.CustomerLookupGet(customerId, cardView);
			if (customer == null)
				Activity.Finish();
			else
				adapter.SetItems(customer.Lines);
		}

		
		public async void LoadItem(string itemId, string barcode, string variantId, string locationCode, string cardView)
		{
            // The raw barcode is parsed first, and the parsed value is what ItemLookupGet
            // receives.
            barcode = await itemModel.ParseBarcode(barcode);

			ItemLookup item = await lookupModel.ItemLookupGet(itemId, barcode, variantId, cardView, locationCode);
			if (item == null)
				Activity.Finish();
			else
			{
                adapter.SetItems(item.Lines);
				// Only hosts that support context menus get the item menu, and only when the menu
				// tree has item nodes. The menu is bound to this item's id and variant code.
				if (Activity is InventoryContextMenuActivity)
				{
					var nodes = ContextMenu.GetAvailableNodes(ContextMenu.ContextMenuType.Item, AppData.MenuTree);
					if (nodes != null && nodes.Count > 0)
						(Activity as InventoryContextMenuActivity).SetTypeItem(nodes, item.Id, item.VariantCode);
				}
			}
		}

		public async void LoadVendor(string vendorId, string cardView)
		{
			VendorLookup vendor = await lookupModel.VendorLookupGet(vendorId, cardView);
			if (vendor == null)
				Activity.Finish();
			else
				adapter.SetItems(vendor.Lines);
		}

        public void BroadcastReceived(Intent intent)
		{
			// Only the finish action is acted on; other broadcasts are ignored.
			if (intent.Action == BroadcastUtils.FinishActivityAction)
			{
				Activity.Finish();
			}
		}
    }
}
