/*
 * Shows the inventory main menu as a tree of rows and turns each leaf tap into a screen launch, a
 * dialog or a replication restart through the login screen. OnCreateView reuses the tree cached in
 * AppData.MenuTree, or fetches it once through MenuModel for the terminal's staff. LoadTreeNode
 * shows a branch's children, and the adapter feeds taps back through TreeNodeClicked into
 * LoadTreeNode. A leaf's action item goes to LoadScreen, which tests its type in a fixed order and
 * either starts a screen itself or passes a location code, value type and input type to a private
 * helper that fills the intent extras. selectedNode records the branch on screen, and GoBack,
 * GoHome and IsTreeRoot all start from it.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;
using System;
using Presentation.Activities.Base;
using Presentation.Activities.CustomerDocument;
using Presentation.Activities.ItemDocument;
using Presentation.Activities.LocationDocument;
using Presentation.Activities.SelectActiveDocument;
using Presentation.Activities.SelectDocument;
using Presentation.Activities.Utility;
using Presentation.Activities.VendorDocument;
using Presentation.Adapters;
using Presentation.Dialogs;
using Presentation.Models;
using Presentation.Utils;
using Activ = Presentation.Activities;
using Presentation.Activities.Login;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace Presentation.Activities.Menu
{
    public class MenuFragment : InventoryFragment
    {
        private const int SelectDocumentRequestCode = 0;
        /// <summary>
        /// Created anew in each OnCreateView with the current host activity. It is only used to
        /// fetch the menu tree when the AppData cache has none.
        /// </summary>
        private MenuModel menuModel;
        /// <summary>
        /// The branch whose children the list shows. It changes only when a node without an action
        /// item is loaded, so tapping a leaf leaves it on the leaf's parent. It stays null until
        /// the first branch is shown, which for a fresh load means until the async fetch has
        /// completed and found an attached activity.
        /// </summary>
        private TreeNode selectedNode;
        /// <summary>
        /// Holds the rows of the current branch and reports taps back through TreeNodeClicked.
        /// SetItems replaces all of its rows on every branch change.
        /// </summary>
        private MenuAdapter adapter;
        RecyclerView menuRecyclerView;

        /// <summary>
        /// Takes no arguments and puts nothing in the fragment's arguments bundle. The fragment
        /// gets all of its state from AppData and the menu tree.
        /// </summary>
        public static MenuFragment NewInstance()
        {
            return new MenuFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Without this call the host never asks this fragment for options menu items, so
            // OnCreateOptionsMenu and the logout handling below would not run.
            SetHasOptionsMenu(true);

            // The model is bound to the activity attached at this moment, so it is rebuilt with
            // each new view instead of being kept across recreations.
            menuModel = new MenuModel(Activity);
            var view = Utils.Utils.ViewUtils.Inflate(inflater, Resource.Layout.fragment_inv_menu, null, true);

            menuRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.menuRecyclerView);
            menuRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            // The list's own size does not depend on how many rows a branch has. This lets the
            // RecyclerView skip re-measuring itself when SetItems swaps the content of a branch.
            menuRecyclerView.HasFixedSize = true;
            menuRecyclerView.AddItemDecoration(new DefaultItemDecoration(Activity));
            // The adapter gets the click callback when it is built. Every row tap, whether on a
            // branch or on a leaf, comes back into TreeNodeClicked.
            adapter = new MenuAdapter(Activity, TreeNodeClicked);
            menuRecyclerView.SetAdapter(adapter);

            // The tree is fetched only while the AppData cache is empty. A cached tree is always
            // shown from its root, so a recreated fragment starts at the top of the menu, not at
            // the branch its previous instance had open.
            if (AppData.MenuTree == null)
            {
                LoadMenuTree();
            }
            else
            {
                LoadTreeNode(AppData.MenuTree.Root);
            }
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();

            // Re-binds every row whenever the fragment returns to the foreground, for example when
            // a screen started from a leaf is closed. The rows then show whatever their binding
            // reads at that moment.
            adapter.NotifyDataSetChanged();
        }

        private async void LoadMenuTree()
        {
            // OnCreateView does not wait for this method. The view is returned with an empty list
            // and filled when the await resumes. A null tree leaves the list empty, the cache
            // unset and selectedNode null, so the next OnCreateView tries the fetch again.
            var tree = await menuModel.GetMenuTree(AppData.Terminal.Staff);
            if (tree != null)
            {
                // The tree is cached before it is shown, so later fragment instances reuse it
                // instead of fetching it again. A fragment detached during the load (rotation,
                // or the screen left) has no activity to show it in; its next instance shows it.
                AppData.MenuTree = tree;

                if (Activity != null)
                {
                    LoadTreeNode(tree.Root);
                }
            }
        }

        /// <summary>
        /// Branch and leaf taps take the same path. LoadTreeNode decides which kind of node was
        /// tapped.
        /// </summary>
        private void TreeNodeClicked(TreeNode treeNode)
        {
            LoadTreeNode(treeNode);
        }

        private void LoadTreeNode(TreeNode node)
        {
            // A node without an action item is a branch and is shown in place. A node with one is
            // a leaf and only opens its screen. Example: tapping leaf L under branch B opens L's
            // screen, while selectedNode, the title and the rows stay on B, so coming back shows
            // the same list.
            if (node.ActionItem == null)
            {
                selectedNode = node;
                // The activity title follows the branch caption, so at the top level the root
                // node's caption becomes the title.
                Activity.Title = node.Caption;

                // Only the branch's direct children become rows. Deeper levels are loaded one at a
                // time as child branches are tapped.
                adapter.SetItems(node.Children);

                // The root has no parent, so it gets the settings icon as its home indicator.
                // Every deeper branch gets the close-drawer icon. Both cases leave the up button
                // enabled.
                if (node.Parent == null)
                {
                    SetActivityUpButton(Resource.Drawable.settings);
                }
                else
                {
                    SetActivityUpButton(Resource.Drawable.ic_action_navigation_closedrawer);
                }
            }
            else
            {
                // The node caption is passed on because most target screens receive it as their
                // "Caption" extra.
                LoadScreen(node.ActionItem, node.Caption);
            }
        }

        /// <summary>
        /// Reads selectedNode, so the answer only reflects the screen after a branch has been
        /// shown. It returns true while the top branch is listed.
        /// </summary>
        public bool IsTreeRoot()
        {
            return (selectedNode.Parent == null);
        }

        private void SetActivityUpButton(int resourcesId)
        {
            // Only an InventoryActivity host has its action bar changed. Any other host keeps its
            // own home button and indicator.
            if (Activity is InventoryActivity)
            {
                (Activity as InventoryActivity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                (Activity as InventoryActivity).SupportActionBar.SetHomeAsUpIndicator(resourcesId);
            }
        }

        private void LoadScreen(ActionItem actionItem, string caption)
        {
            // The type tests run in this order and the first match returns. The is checks also
            // match types derived from the named one, while the GetType comparisons further down
            // match only that exact type. An action item that matches no branch does nothing. The
            // type name is fully qualified because a MaskList namespace also exists under
            // Presentation.Activities.
            if (actionItem is MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems.MaskList)
            {
                // The mask list screen gets the mask list's own Caption rather than the tree node
                // caption passed in. It gets a MaskGroup extra only when a group is set, so that
                // screen has to cope with the extra being absent. MaskType is sent as its int
                // value.
                var maskList = (MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems.MaskList)actionItem;

                Intent localIntent = new Intent();
                localIntent.SetClass(Activity, typeof(Activ.MaskList.MaskListActivity));
                if (maskList.MaskGroup != null)
                    localIntent.PutExtra("MaskGroup", maskList.MaskGroup.Id);
                localIntent.PutExtra("MaskType", (int)maskList.MaskType);
                localIntent.PutExtra("Caption", maskList.Caption);
                StartActivity(localIntent);
                return;
            }
            if (actionItem is ItemLookup)
            {
                // Item lookups carry a location code in addition to the entity id and card view
                // that the customer and vendor lookups also send.
                var itemLookup = (ItemLookup)actionItem;

                Intent localIntent = new Intent();
                localIntent.SetClass(Activity, typeof(Activ.Lookup.ItemLookupActivity));
                localIntent.PutExtra("EntityId", itemLookup.EntityId);
                localIntent.PutExtra("CardView", itemLookup.CardView);
                localIntent.PutExtra("LocationCode", itemLookup.LocationCode);
                localIntent.PutExtra("Caption", caption);
                StartActivity(localIntent);
                return;
            }
            if (actionItem is CustomerLookup)
            {
                // Sends the same extras as the vendor lookup below; only the target screen
                // differs.
                var customerLookup = (CustomerLookup)actionItem;

                Intent localIntent = new Intent();
                localIntent.SetClass(Activity, typeof(Activ.Lookup.CustomerLookupActivity));
                localIntent.PutExtra("EntityId", customerLookup.EntityId);
                localIntent.PutExtra("CardView", customerLookup.CardView);
                localIntent.PutExtra("Caption", caption);
                StartActivity(localIntent);
                return;
            }
            if (actionItem is VendorLookup)
            {
                var vendorLookup = (VendorLookup)actionItem;

                Intent localIntent = new Intent();
                localIntent.SetClass(Activity, typeof(Activ.Lookup.VendorLookupActivity));
                localIntent.PutExtra("EntityId", vendorLookup.EntityId);
                localIntent.PutExtra("CardView", vendorLookup.CardView);
                localIntent.PutExtra("Caption", caption);
                StartActivity(localIntent);
                return;
            }
            if (actionItem is MasterDataUpdate)
            {
                // The update type is read only when Yes is pressed. Answering No starts nothing,
                // and the menu stays as it was.
                var masterDataUpdate = (MasterDataUpdate)actionItem;

                AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
                builder.SetMessage(Resource.String.alertreplicate_profile_message);
                builder.SetPositiveButton(Resource.String.yes, (sender, args) =>
                {
                    Intent intent;
                    // Updates (OnlyNew, as the menu builds them) send "UpdateReplication", and every
                    // other update type falls through to a full replication. A new DataUpdateType
                    // value would therefore be treated as a full update.
                    if (masterDataUpdate.UpdateType == DataUpdateType.OnlyNew)
                    {
                        intent = new Intent();
                        intent.PutExtra("UpdateReplication", true);
                        intent.SetClass(Activity, typeof(Activ.Login.LoginActivity));
                        // With ClearTop and SingleTop together, if LoginActivity is already in the
                        // back stack, the screens above it, this menu included, are closed. That
                        // existing instance then receives the intent in OnNewIntent instead of a
                        // new instance being created.
                        intent.AddFlags(ActivityFlags.ClearTop);
                        intent.AddFlags(ActivityFlags.SingleTop);//Android recommends not to use with NewTask flag, so it is not used!
                        StartActivity(intent);
                    }
                    else
                    {
                        intent = new Intent();
                        intent.PutExtra("FullReplication", true);
                        intent.SetClass(Activity, typeof(Activ.Login.LoginActivity));
                        intent.AddFlags(ActivityFlags.ClearTop);
                        intent.AddFlags(ActivityFlags.SingleTop);//Android recommends not to use with NewTask flag, so it is not used!
                        StartActivity(intent);
                    }

                });
                // The empty handler leaves No with no action of its own. AlertDialog dismisses
                // itself after a button's handler runs.
                builder.SetNegativeButton(Resource.String.no, (sender, args) => { });
                builder.Show();
                return;
            }
            // From here the tests compare the exact runtime type. A type derived from
            // CustomerVendorDataUpdate, ChangeStore, WhoAmI, UnsentDocuments or UnsentWorksheets
            // would therefore not enter these branches.
            if (actionItem.GetType() == typeof(CustomerVendorDataUpdate))
            {
                var customerVendorDataUpdate = (CustomerVendorDataUpdate)actionItem;

                // Uses the same confirmation message as the master data update. Only the extras
                // sent on Yes tell the two apart.
                AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
                builder.SetMessage(Resource.String.alertreplicate_profile_message);
                builder.SetPositiveButton(Resource.String.yes, (sender, args) =>
                {
                    Intent intent;
                    // This follows the same update-or-full rule as the master data update, but uses
                    // its own extra names, so the login screen can tell customer and vendor
                    // updates apart.
                    if (customerVendorDataUpdate.UpdateType == DataUpdateType.OnlyNew)
                    {
                        intent = new Intent();
                        intent.PutExtra("CustomerVendorUpdateReplication", true);
                        intent.SetClass(Activity, typeof(Activ.Login.LoginActivity));
                        intent.AddFlags(ActivityFlags.ClearTop);
                        intent.AddFlags(ActivityFlags.SingleTop);//Android recommends not to use with NewTask flag, so it is not used!
                        StartActivity(intent);
                    }
                    else
                    {
                        intent = new Intent();
                        intent.PutExtra("CustomerVendorFullReplication", true);
                        intent.SetClass(Activity, typeof(Activ.Login.LoginActivity));
                        intent.AddFlags(ActivityFlags.ClearTop);
                        intent.AddFlags(ActivityFlags.SingleTop);//Android recommends not to use with NewTask flag, so it is not used!
                        StartActivity(intent);
                    }

                });
                builder.SetNegativeButton(Resource.String.no, (sender, args) => { });
                builder.Show();
                return;
            }
            // The store selection, identity, unsent documents, unsent worksheets and data
            // retrieval screens each receive only the caption.
            if (actionItem.GetType() == typeof(ChangeStore))
            {
                Intent localIntent = new Intent();
                localIntent.SetClass(Activity, typeof(StoreSelectionActivity));
                localIntent.PutExtra("Caption", caption);
                StartActivity(localIntent);
                return;
            }
            if (actionItem.GetType() == typeof(WhoAmI))
            {
                Intent localIntent = new Intent();
                localIntent.SetClass(Activity, typeof(WhoAmIActivity));
                localIntent.PutExtra("Caption", caption);
                StartActivity(localIntent);
                return;
            }
            if (actionItem.GetType() == typeof(UnsentDocuments))
            {
                Intent localIntent = new Intent();
                localIntent.SetClass(Activity, typeof(Activ.UnsentWorksheets.UnsentDocumentsActivity));
                localIntent.PutExtra("Caption", caption);
                StartActivity(localIntent);
                return;
            }
            // Fully qualified because, inside Presentation.Activities.Menu, the bare name
            // UnsentWorksheets would resolve to the namespace
            // Presentation.Activities.UnsentWorksheets that holds the target activity.
            if (actionItem.GetType() == typeof(MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems.UnsentWorksheets))
            {
                Intent localIntent = new Intent();
                localIntent.SetClass(Activity, typeof(Activ.UnsentWorksheets.UnsentWorksheetsActivity));
                localIntent.PutExtra("Caption", caption);
                StartActivity(localIntent);
                return;
            }
            if (actionItem is DataRetrieval)
            {
                Intent localIntent = new Intent();
                localIntent.SetClass(Activity, typeof(DataRetrievalActivity));
                localIntent.PutExtra("Caption", caption);
                StartActivity(localIntent);
                return;
            }
            // Only shows an informational message with an OK button. No maintenance work starts
            // from this branch.
            if (actionItem is MaintainDb)
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
                builder.SetMessage(Resource.String.maintainence_msg);
                builder.SetPositiveButton(Resource.String.ok, (sender, args) => { });
                builder.Show();
                return;
            }
            // The dialog calls back with the entered document id, which opens DocumentActivity
            // with IsSearch set. The id also becomes the screen caption, and the menu caption is
            // only used as the dialog's title text. This branch uses Item input and the next uses
            // Blind input; nothing else differs.
            if (actionItem is DocumentSearch)
            {
                var documentSearchDialog = new DocumentSearchDialog((documentId) =>
                {
                    Intent localIntent = new Intent();
                    localIntent.SetClass(Activity, typeof(Activ.Document.DocumentActivity));
                    localIntent.PutExtra("DocumentId", documentId);
                    localIntent.PutExtra("InputType", (int)DocumentInputType.Item);
                    localIntent.PutExtra("IsSearch", true);
                    localIntent.PutExtra("Caption", documentId);
                    StartActivity(localIntent);
                });
                documentSearchDialog.Show(Activity, caption);
                return;
            }
            if (actionItem is DocumentSearchBlind)
            {
                var documentSearchDialog = new DocumentSearchDialog((documentId) =>
                {
                    Intent localIntent = new Intent();
                    localIntent.SetClass(Activity, typeof(Activ.Document.DocumentActivity));
                    localIntent.PutExtra("DocumentId", documentId);
                    localIntent.PutExtra("InputType", (int)DocumentInputType.Blind);
                    localIntent.PutExtra("IsSearch", true);
                    localIntent.PutExtra("Caption", documentId);
                    StartActivity(localIntent);
                });
                documentSearchDialog.Show(Activity, caption);
                return;
            }
            // The nine create-style pick items share PickCreateAll, PickCreateActive and
            // PickCreateLocal and pass only their value type. Purchase return picking is carried
            // as PurchaseOrder. Example: a PickTransferOrderCreateLocal item with caption C calls
            // PickCreateLocal(code, TransferOrder, C), which opens LocationDocumentActivity.
            if (actionItem is PickPurchaseReturnOrderCreateAll)
            {
                var pickPurchaseReturnOrderCreateAll = (PickPurchaseReturnOrderCreateAll)actionItem;
                PickCreateAll(pickPurchaseReturnOrderCreateAll.LocationCode, DocumentValueType.PurchaseOrder, caption);
                return;
            }
            if (actionItem is PickPurchaseReturnOrderCreateActive)
            {
                var pickPurchaseReturnOrderCreateActive = (PickPurchaseReturnOrderCreateActive)actionItem;
                PickCreateActive(pickPurchaseReturnOrderCreateActive.LocationCode, DocumentValueType.PurchaseOrder, caption);
                return;
            }
            if (actionItem is PickPurchaseReturnOrderCreateLocal)
            {
                var pickPurchaseReturnOrderCreateLocal = (PickPurchaseReturnOrderCreateLocal)actionItem;
                PickCreateLocal(pickPurchaseReturnOrderCreateLocal.LocationCode, DocumentValueType.PurchaseOrder, caption);
                return;
            }
            if (actionItem is PickSalesOrderCreateAll)
            {
                var pickSalesOrderCreateAll = (PickSalesOrderCreateAll)actionItem;
                PickCreateAll(pickSalesOrderCreateAll.LocationCode, DocumentValueType.SalesOrder, caption);
                return;
            }
            if (actionItem is PickSalesOrderCreateActive)
            {
                var pickSalesOrderCreateActive = (PickSalesOrderCreateActive)actionItem;
                PickCreateActive(pickSalesOrderCreateActive.LocationCode, DocumentValueType.SalesOrder, caption);
                return;
            }
            if (actionItem is PickSalesOrderCreateLocal)
            {
                var pickSalesOrderCreateLocal = (PickSalesOrderCreateLocal)actionItem;
                PickCreateLocal(pickSalesOrderCreateLocal.LocationCode, DocumentValueType.SalesOrder, caption);
                return;
            }
            if (actionItem is PickTransferOrderCreateAll)
            {
                var pickTransferOrderCreateAll = (PickTransferOrderCreateAll)actionItem;
                PickCreateAll(pickTransferOrderCreateAll.LocationCode, DocumentValueType.TransferOrder, caption);
                return;
            }
            if (actionItem is PickTransferOrderCreateActive)
            {
                var pickTransferOrderCreateActive = (PickTransferOrderCreateActive)actionItem;
                PickCreateActive(pickTransferOrderCreateActive.LocationCode, DocumentValueType.TransferOrder, caption);
                return;
            }
            if (actionItem is PickTransferOrderCreateLocal)
            {
                var pickTransferOrderCreateLocal = (PickTransferOrderCreateLocal)actionItem;
                PickCreateLocal(pickTransferOrderCreateLocal.LocationCode, DocumentValueType.TransferOrder, caption);
                return;
            }
            // From here on each kind comes as a Blind item and a List item that differ only in
            // input type: Blind maps to DocumentInputType.Blind and List to
            // DocumentInputType.Item. The All, Active, Item or Local part of the name chooses the
            // helper, and through it the target screen.
            if (actionItem is PickPurchaseReturnOrderAllBlind)
            {
                var pickPurchaseReturnOrderAllBlind = (PickPurchaseReturnOrderAllBlind)actionItem;
                PickPurchaseReturnOrderAll(pickPurchaseReturnOrderAllBlind.LocationCode, DocumentInputType.Blind, caption);
                return;
            }
            if (actionItem is PickPurchaseReturnOrderAllList)
            {
                var pickPurchaseReturnOrderAllList = (PickPurchaseReturnOrderAllList)actionItem;
                PickPurchaseReturnOrderAll(pickPurchaseReturnOrderAllList.LocationCode, DocumentInputType.Item, caption);
                return;
            }
            if (actionItem is PickPurchaseReturnOrderActiveBlind)
            {
                var pickPurchaseReturnOrderActiveBlind = (PickPurchaseReturnOrderActiveBlind)actionItem;
                PickPurchaseReturnOrderActive(pickPurchaseReturnOrderActiveBlind.LocationCode, DocumentInputType.Blind, caption);
                return;
            }
            if (actionItem is PickPurchaseReturnOrderActiveList)
            {
                var pickPurchaseReturnOrderActiveList = (PickPurchaseReturnOrderActiveList)actionItem;
                PickPurchaseReturnOrderActive(pickPurchaseReturnOrderActiveList.LocationCode, DocumentInputType.Item, caption);
                return;
            }
            if (actionItem is PickPurchaseReturnOrderItemBlind)
            {
                var pickPurchaseReturnOrderItemBlind = (PickPurchaseReturnOrderItemBlind)actionItem;
                PickPurchaseReturnOrderItem(pickPurchaseReturnOrderItemBlind.LocationCode, DocumentInputType.Blind, caption);
                return;
            }
            if (actionItem is PickPurchaseReturnOrderItemList)
            {
                var pickPurchaseReturnOrderItemList = (PickPurchaseReturnOrderItemList)actionItem;
                PickPurchaseReturnOrderItem(pickPurchaseReturnOrderItemList.LocationCode, DocumentInputType.Item, caption);
                return;
            }
            if (actionItem is PickPurchaseReturnOrderLocalBlind)
            {
                var pickPurchaseReturnOrderLocalBlind = (PickPurchaseReturnOrderLocalBlind)actionItem;
                PickPurchaseReturnOrderLocal(pickPurchaseReturnOrderLocalBlind.LocationCode, DocumentInputType.Blind, caption);
                return;
            }
            if (actionItem is PickPurchaseReturnOrderLocalList)
            {
                var pickPurchaseReturnOrderLocalList = (PickPurchaseReturnOrderLocalList)actionItem;
                PickPurchaseReturnOrderLocal(pickPurchaseReturnOrderLocalList.LocationCode, DocumentInputType.Item, caption);
                return;
            }
            // Sales order picking follows the same All, Active, Item and Local split, with
            // SalesOrder fixed inside each helper.
            if (actionItem is PickSalesOrderAllBlind)
            {
                var pickSalesOrderAllBlind = (PickSalesOrderAllBlind)actionItem;
                PickSalesOrderAll(pickSalesOrderAllBlind.LocationCode, DocumentInputType.Blind, caption);
                return;
            }
            if (actionItem is PickSalesOrderAllList)
            {
                var pickSalesOrderAllList = (PickSalesOrderAllList)actionItem;
                PickSalesOrderAll(pickSalesOrderAllList.LocationCode, DocumentInputType.Item, caption);
                return;
            }
            if (actionItem is PickSalesOrderActiveBlind)
            {
                var pickSalesOrderActiveBlind = (PickSalesOrderActiveBlind)actionItem;
                PickSalesOrderActive(pickSalesOrderActiveBlind.LocationCode, DocumentInputType.Blind, caption);
                return;
            }
            if (actionItem is PickSalesOrderActiveList)
            {
                var pickSalesOrderActiveList = (PickSalesOrderActiveList)actionItem;
                PickSalesOrderActive(pickSalesOrderActiveList.LocationCode, DocumentInputType.Item, caption);
                return;
            }
            if (actionItem is PickSalesOrderItemBlind)
            {
                var pickSalesOrderItemBlind = (PickSalesOrderItemBlind)actionItem;
                PickSalesOrderItem(pickSalesOrderItemBlind.LocationCode, DocumentInputType.Blind, caption);
                return;
            }
            if (actionItem is PickSalesOrderItemList)
            {
                var pickSalesOrderItemList = (PickSalesOrderItemList)actionItem;
                PickSalesOrderItem(pickSalesOrderItemList.LocationCode, DocumentInputType.Item, caption);
                return;
            }
            if (actionItem is PickSalesOrderLocalBlind)
            {
                var pickSalesOrderLocalBlind = (PickSalesOrderLocalBlind)actionItem;
                PickSalesOrderLocal(pickSalesOrderLocalBlind.LocationCode, DocumentInputType.Blind, caption);
                return;
            }
            if (actionItem is PickSalesOrderLocalList)
            {
                var pickSalesOrderLocalList = (PickSalesOrderLocalList)actionItem;
                PickSalesOrderLocal(pickSalesOrderLocalList.LocationCode, DocumentInputType.Item, caption);
                return;
            }
            // Transfer order picking follows the same split, with TransferOrder fixed inside each
            // helper.
            if (actionItem is PickTransferOrderAllBlind)
            {
                var pickTransferOrderAllBlind = (PickTransferOrderAllBlind)actionItem;
                PickTransferOrderAll(pickTransferOrderAllBlind.LocationCode, DocumentInputType.Blind, caption);
                return;
            }
            if (actionItem is PickTransferOrderAllList)
            {
                var pickTransferOrderAllList = (PickTransferOrderAllList)actionItem;
                PickTransferOrderAll(pickTransferOrderAllList.LocationCode, DocumentInputType.Item, caption);
                return;
            }
            if (actionItem is PickTransferOrderActiveBlind)
            {
                var pickTransferOrderActiveBlind = (PickTransferOrderActiveBlind)actionItem;
                PickTransferOrderActive(pickTransferOrderActiveBlind.LocationCode, DocumentInputType.Blind, caption);
                return;
            }
            if (actionItem is PickTransferOrderActiveList)
            {
                var pickTransferOrderActiveList = (PickTransferOrderActiveList)actionItem;
                PickTransferOrderActive(pickTransferOrderActiveList.LocationCode, DocumentInputType.Item, caption);
                return;
            }
            if (actionItem is PickTransferOrderItemBlind)
            {
                var pickTransferOrderItemBlind = (PickTransferOrderItemBlind)actionItem;
                PickTransferOrderItem(pickTransferOrderItemBlind.LocationCode, DocumentInputType.Blind, caption);
                return;
            }
            if (actionItem is PickTransferOrderItemList)
            {
                var pickTransferOrderItemList = (PickTransferOrderItemList)actionItem;
                PickTransferOrderItem(pickTransferOrderItemList.LocationCode, DocumentInputType.Item, caption);
                return;
            }
            if (actionItem is PickTransferOrderLocalBlind)
            {
                var pickTransferOrderLocalBlind = (PickTransferOrderLocalBlind)actionItem;
                PickTransferOrderLocal(pickTransferOrderLocalBlind.LocationCode, DocumentInputType.Blind, caption);
                return;
            }
            if (actionItem is PickTransferOrderLocalList)
            {
                var pickTransferOrderLocalList = (PickTransferOrderLocalList)actionItem;
                PickTransferOrderLocal(pickTransferOrderLocalList.LocationCode, DocumentInputType.Item, caption);
                return;
            }
            // Create-style receive items exist only for purchase orders. Sales return and transfer
            // receiving have only the Blind and List variants further down.
            if (actionItem is MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems.ReceivePurchaseOrderCreateAll)
            {
                var receivePurchaseOrderCreateAll = (ReceivePurchaseOrderCreateAll)actionItem;
                ReceivePurchaseOrderCreateAll(receivePurchaseOrderCreateAll.LocationCode, caption);
                return;
            }
            if (actionItem is MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems.ReceivePurchaseOrderCreateActive)
            {
                var receivePurchaseOrderCreateActive = (ReceivePurchaseOrderCreateActive)actionItem;
                ReceivePurchaseOrderCreateActive(receivePurchaseOrderCreateActive.LocationCode, caption);
                return;
            }
            if (actionItem is MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems.ReceivePurchaseOrderCreateLocal)
            {
                var receivePurchaseOrderCreateLocal = (ReceivePurchaseOrderCreateLocal)actionItem;
                ReceivePurchaseOrderCreateLocal(receivePurchaseOrderCreateLocal.LocationCode, caption);
                return;
            }
            // Purchase order receive list items. The Blind and List pair decides the input type
            // exactly as in the pick section, and every helper they reach sends IsReceivePO true.
            if (actionItem is ReceivePurchaseOrderAllBlind)
            {
                var receivePurchaseOrderAllBlind = (ReceivePurchaseOrderAllBlind)actionItem;
                ReceivePurchaseOrderAll(receivePurchaseOrderAllBlind.LocationCode, DocumentInputType.Blind, caption);
                return;
            }
            if (actionItem is ReceivePurchaseOrderAllList)
            {
                var receivePurchaseOrderAllList = (ReceivePurchaseOrderAllList)actionItem;
                ReceivePurchaseOrderAll(receivePurchaseOrderAllList.LocationCode, DocumentInputType.Item, caption);
                return;
            }
            if (actionItem is ReceivePurchaseOrderActiveBlind)
            {
                var receivePurchaseOrderActiveBlind = (ReceivePurchaseOrderActiveBlind)actionItem;
                ReceivePurchaseOrderActive(receivePurchaseOrderActiveBlind.LocationCode, DocumentInputType.Blind, caption);
                return;
            }
            if (actionItem is ReceivePurchaseOrderActiveList)
            {
                var receivePurchaseOrderActiveList = (ReceivePurchaseOrderActiveList)actionItem;
                ReceivePurchaseOrderActive(receivePurchaseOrderActiveList.LocationCode, DocumentInputType.Item, caption);
                return;
            }
            if (actionItem is ReceivePurchaseOrderItemBlind)
            {
                var receivePurchaseOrderItemBlind = (ReceivePurchaseOrderItemBlind)actionItem;
                ReceivePurchaseOrderItem(receivePurchaseOrderItemBlind.LocationCode, DocumentInputType.Blind, caption);
                return;
            }
            if (actionItem is ReceivePurchaseOrderItemList)
            {
                var receivePurchaseOrderItemList = (ReceivePurchaseOrderItemList)actionItem;
                ReceivePurchaseOrderItem(receivePurchaseOrderItemList.LocationCode, DocumentInputType.Item, caption);
                return;
            }
            if (actionItem is ReceivePurchaseOrderLocalBlind)
            {
                var receivePurchaseOrderLocalBlind = (ReceivePurchaseOrderLocalBlind)actionItem;
                ReceivePurchaseOrderLocal(receivePurchaseOrderLocalBlind.LocationCode, DocumentInputType.Blind, caption);
                return;
            }
            if (actionItem is ReceivePurchaseOrderLocalList)
            {
                var receivePurchaseOrderLocalList = (ReceivePurchaseOrderLocalList)actionItem;
                ReceivePurchaseOrderLocal(receivePurchaseOrderLocalList.LocationCode, DocumentInputType.Item, caption);
                return;
            }
            // Sales return receiving is carried as value type SalesOrder with process type
            // Receive.
            if (actionItem is ReceiveSalesReturnOrderAllBlind)
            {
                var receiveSalesReturnOrderAllBlind = (ReceiveSalesReturnOrderAllBlind)actionItem;
                ReceiveSalesReturnOrderAll(receiveSalesReturnOrderAllBlind.LocationCode, DocumentInputType.Blind, caption);
                return;
            }
            if (actionItem is ReceiveSalesReturnOrderAllList)
            {
                var receiveSalesReturnOrderAllList = (ReceiveSalesReturnOrderAllList)actionItem;
                ReceiveSalesReturnOrderAll(receiveSalesReturnOrderAllList.LocationCode, DocumentInputType.Item, caption);
                return;
            }
            if (actionItem is ReceiveSalesReturnOrderActiveBlind)
            {
                var receiveSalesReturnOrderActiveBlind = (ReceiveSalesReturnOrderActiveBlind)actionItem;
                ReceiveSalesReturnOrderActive(receiveSalesReturnOrderActiveBlind.LocationCode, DocumentInputType.Blind, caption);
                return;
            }
            if (actionItem is ReceiveSalesReturnOrderActiveList)
            {
                var receiveSalesReturnOrderActiveList = (ReceiveSalesReturnOrderActiveList)actionItem;
                ReceiveSalesReturnOrderActive(receiveSalesReturnOrderActiveList.LocationCode, DocumentInputType.Item, caption);
                return;
            }
            if (actionItem is ReceiveSalesReturnOrderItemBlind)
            {
                var receiveSalesReturnOrderItemBlind = (ReceiveSalesReturnOrderItemBlind)actionItem;
                ReceiveSalesReturnOrderItem(receiveSalesReturnOrderItemBlind.LocationCode, DocumentInputType.Blind, caption);
                return;
            }
            if (actionItem is ReceiveSalesReturnOrderItemList)
            {
                var receiveSalesReturnOrderItemList = (ReceiveSalesReturnOrderItemList)actionItem;
                ReceiveSalesReturnOrderItem(receiveSalesReturnOrderItemList.LocationCode, DocumentInputType.Item, caption);
                return;
            }
            if (actionItem is ReceiveSalesReturnOrderLocalBlind)
            {
                var receiveSalesReturnOrderLocalBlind = (ReceiveSalesReturnOrderLocalBlind)actionItem;
                ReceiveSalesReturnOrderLocal(receiveSalesReturnOrderLocalBlind.LocationCode, DocumentInputType.Blind, caption);
                return;
            }
            if (actionItem is ReceiveSalesReturnOrderLocalList)
            {
                var receiveSalesReturnOrderLocalList = (ReceiveSalesReturnOrderLocalList)actionItem;
                ReceiveSalesReturnOrderLocal(receiveSalesReturnOrderLocalList.LocationCode, DocumentInputType.Item, caption);
                return;
            }
            // Transfer receiving uses the same helper split as sales return receiving, with
            // TransferOrder as the value type.
            if (actionItem is ReceiveTransferOrderAllBlind)
            {
                var receiveTransferOrderAllBlind = (ReceiveTransferOrderAllBlind)actionItem;
                ReceiveTransferOrderAll(receiveTransferOrderAllBlind.LocationCode, DocumentInputType.Blind, caption);
                return;
            }
            if (actionItem is ReceiveTransferOrderAllList)
            {
                var receiveTransferOrderAllList = (ReceiveTransferOrderAllList)actionItem;
                ReceiveTransferOrderAll(receiveTransferOrderAllList.LocationCode, DocumentInputType.Item, caption);
                return;
            }
            if (actionItem is ReceiveTransferOrderActiveBlind)
            {
                var receiveTransferOrderActiveBlind = (ReceiveTransferOrderActiveBlind)actionItem;
                ReceiveTransferOrderActive(receiveTransferOrderActiveBlind.LocationCode, DocumentInputType.Blind, caption);
                return;
            }
            if (actionItem is ReceiveTransferOrderActiveList)
            {
                var receiveTransferOrderActiveList = (ReceiveTransferOrderActiveList)actionItem;
                ReceiveTransferOrderActive(receiveTransferOrderActiveList.LocationCode, DocumentInputType.Item, caption);
                return;
            }
            if (actionItem is ReceiveTransferOrderItemBlind)
            {
                var receiveTransferOrderItemBlind = (ReceiveTransferOrderItemBlind)actionItem;
                ReceiveTransferOrderItem(receiveTransferOrderItemBlind.LocationCode, DocumentInputType.Blind, caption);
                return;
            }
            if (actionItem is ReceiveTransferOrderItemList)
            {
                var receiveTransferOrderItemList = (ReceiveTransferOrderItemList)actionItem;
                ReceiveTransferOrderItem(receiveTransferOrderItemList.LocationCode, DocumentInputType.Item, caption);
                return;
            }
            if (actionItem is ReceiveTransferOrderLocalBlind)
            {
                var receiveTransferOrderLocalBlind = (ReceiveTransferOrderLocalBlind)actionItem;
                ReceiveTransferOrderLocal(receiveTransferOrderLocalBlind.LocationCode, DocumentInputType.Blind, caption);
                return;
            }
            if (actionItem is ReceiveTransferOrderLocalList)
            {
                var receiveTransferOrderLocalList = (ReceiveTransferOrderLocalList)actionItem;
                ReceiveTransferOrderLocal(receiveTransferOrderLocalList.LocationCode, DocumentInputType.Item, caption);
                return;
            }
        }

        /// <summary>
        /// The create-style helpers always send DocumentType.New and InputType Create, since the
        /// create items have no Blind or List variant. Value is sent as an empty string, as it is
        /// in every All, Active and Item helper.
        /// </summary>
        private void PickCreateAll(string locationCode, DocumentValueType valueType, string caption)
        {
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(SelectDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)valueType);
            localIntent.PutExtra("Value", string.Empty);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Pick);
            localIntent.PutExtra("DocumentType", (int)DocumentType.New);
            localIntent.PutExtra("InputType", (int)DocumentInputType.Create);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        /// <summary>
        /// Puts the same extras as PickCreateAll; only the target changes to
        /// SelectActiveDocumentActivity.
        /// </summary>
        private void PickCreateActive(string locationCode, DocumentValueType valueType, string caption)
        {
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(SelectActiveDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)valueType);
            localIntent.PutExtra("Value", string.Empty);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Pick);
            localIntent.PutExtra("DocumentType", (int)DocumentType.New);
            localIntent.PutExtra("InputType", (int)DocumentInputType.Create);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        /// <summary>
        /// Opens the screen of the value type's document family: vendor screen for purchase,
        /// customer screen for sales, location screen for transfer.
        /// </summary>
        private void PickCreateLocal(string locationCode, DocumentValueType valueType, string caption)
        {
            // Example: SalesOrder opens CustomerDocumentActivity, TransferOrder opens
            // LocationDocumentActivity, and PurchaseOrder, like any other value, opens
            // VendorDocumentActivity. Unlike the All and Active helpers, no Value extra is put.
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, valueType == DocumentValueType.SalesOrder ? typeof(CustomerDocumentActivity)
                : valueType == DocumentValueType.TransferOrder ? typeof(LocationDocumentActivity) : typeof(VendorDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)valueType);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Pick);
            localIntent.PutExtra("DocumentType", (int)DocumentType.New);
            localIntent.PutExtra("InputType", (int)DocumentInputType.Create);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        /// <summary>
        /// The listing helpers send DocumentType.All and pass the caller's Blind or Item input type
        /// through. DocumentProcessType is Pick throughout this group of helpers.
        /// </summary>
        private void PickPurchaseReturnOrderActive(string locationCode, DocumentInputType inputType, string caption)
        {
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(SelectActiveDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.PurchaseOrder);
            localIntent.PutExtra("Value", string.Empty);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Pick);
            localIntent.PutExtra("DocumentType", (int)DocumentType.All);
            localIntent.PutExtra("InputType", (int)inputType);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        /// <summary>
        /// The Item helpers open ItemDocumentActivity and put no DocumentType extra, unlike the
        /// All, Active and Local helpers.
        /// </summary>
        private void PickPurchaseReturnOrderItem(string locationCode, DocumentInputType inputType, string caption)
        {
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(ItemDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.PurchaseOrder);
            localIntent.PutExtra("Value", string.Empty);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Pick);
            localIntent.PutExtra("InputType", (int)inputType);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        /// <summary>
        /// Identical to PickPurchaseReturnOrderActive except that the value type is SalesOrder.
        /// </summary>
        private void PickSalesOrderActive(string locationCode, DocumentInputType inputType, string caption)
        {
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(SelectActiveDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.SalesOrder);
            localIntent.PutExtra("Value", string.Empty);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Pick);
            localIntent.PutExtra("DocumentType", (int)DocumentType.All);
            localIntent.PutExtra("InputType", (int)inputType);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        /// <summary>
        /// Identical to PickPurchaseReturnOrderItem except that the value type is SalesOrder, again
        /// with no DocumentType extra.
        /// </summary>
        private void PickSalesOrderItem(string locationCode, DocumentInputType inputType, string caption)
        {
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(ItemDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.SalesOrder);
            localIntent.PutExtra("Value", string.Empty);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Pick);
            localIntent.PutExtra("InputType", (int)inputType);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        /// <summary>
        /// Identical to the other Active pick helpers with TransferOrder as the value type.
        /// </summary>
        private void PickTransferOrderActive(string locationCode, DocumentInputType inputType, string caption)
        {
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(SelectActiveDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.TransferOrder);
            localIntent.PutExtra("Value", string.Empty);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Pick);
            localIntent.PutExtra("DocumentType", (int)DocumentType.All);
            localIntent.PutExtra("InputType", (int)inputType);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        /// <summary>
        /// Identical to the other Item pick helpers with TransferOrder as the value type.
        /// </summary>
        private void PickTransferOrderItem(string locationCode, DocumentInputType inputType, string caption)
        {
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(ItemDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.TransferOrder);
            localIntent.PutExtra("Value", string.Empty);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Pick);
            localIntent.PutExtra("InputType", (int)inputType);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        /// <summary>
        /// Opens the full selection list rather than the active one. Otherwise it puts the same
        /// extras as PickPurchaseReturnOrderActive.
        /// </summary>
        private void PickPurchaseReturnOrderAll(string locationCode, DocumentInputType inputType, string caption)
        {
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(SelectDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.PurchaseOrder);
            localIntent.PutExtra("Value", string.Empty);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Pick);
            localIntent.PutExtra("DocumentType", (int)DocumentType.All);
            localIntent.PutExtra("InputType", (int)inputType);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        /// <summary>
        /// Always opens the vendor screen, whatever input type is passed. Like the other Local
        /// helpers it sends no Value extra but does send DocumentType.All.
        /// </summary>
        private void PickPurchaseReturnOrderLocal(string locationCode, DocumentInputType inputType, string caption)
        {
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(VendorDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.PurchaseOrder);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Pick);
            localIntent.PutExtra("DocumentType", (int)DocumentType.All);
            localIntent.PutExtra("InputType", (int)inputType);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        /// <summary>
        /// Sales order counterpart of PickPurchaseReturnOrderAll.
        /// </summary>
        private void PickSalesOrderAll(string locationCode, DocumentInputType inputType, string caption)
        {
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(SelectDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.SalesOrder);
            localIntent.PutExtra("Value", string.Empty);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Pick);
            localIntent.PutExtra("DocumentType", (int)DocumentType.All);
            localIntent.PutExtra("InputType", (int)inputType);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        /// <summary>
        /// Always opens the customer screen, with the same extra set as the other Local pick
        /// helpers.
        /// </summary>
        private void PickSalesOrderLocal(string locationCode, DocumentInputType inputType, string caption)
        {
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(CustomerDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.SalesOrder);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Pick);
            localIntent.PutExtra("DocumentType", (int)DocumentType.All);
            localIntent.PutExtra("InputType", (int)inputType);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        /// <summary>
        /// Transfer order counterpart of the other All pick helpers.
        /// </summary>
        private void PickTransferOrderAll(string locationCode, DocumentInputType inputType, string caption)
        {
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(SelectDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.TransferOrder);
            localIntent.PutExtra("Value", string.Empty);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Pick);
            localIntent.PutExtra("DocumentType", (int)DocumentType.All);
            localIntent.PutExtra("InputType", (int)inputType);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        /// <summary>
        /// Always opens the location screen. This matches what PickCreateLocal chooses for
        /// TransferOrder, but with DocumentType.All and the caller's input type.
        /// </summary>
        private void PickTransferOrderLocal(string locationCode, DocumentInputType inputType, string caption)
        {
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(LocationDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.TransferOrder);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Pick);
            localIntent.PutExtra("DocumentType", (int)DocumentType.All);
            localIntent.PutExtra("InputType", (int)inputType);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        /// <summary>
        /// "IsReceivePO" is true for every purchase order receive. The sales and transfer All and
        /// Active helpers set it false, and the Item and Local helpers for sales and transfer omit
        /// it. The receiving screens read this flag, so it must be kept consistent when these
        /// helpers are edited.
        /// </summary>
        private void ReceivePurchaseOrderCreateAll(string locationCode, string caption)
        {
            // Puts the same extras as PickCreateAll for purchase orders, with process type Receive
            // and the IsReceivePO flag added.
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(SelectDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.PurchaseOrder);
            localIntent.PutExtra("Value", string.Empty);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Receive);
            localIntent.PutExtra("DocumentType", (int)DocumentType.New);
            localIntent.PutExtra("InputType", (int)DocumentInputType.Create);
            localIntent.PutExtra("IsReceivePO", true);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        private void ReceivePurchaseOrderCreateActive(string locationCode, string caption)
        {
            // Receive counterpart of PickCreateActive for purchase orders only.
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(SelectActiveDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.PurchaseOrder);
            localIntent.PutExtra("Value", string.Empty);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Receive);
            localIntent.PutExtra("DocumentType", (int)DocumentType.New);
            localIntent.PutExtra("InputType", (int)DocumentInputType.Create);
            localIntent.PutExtra("IsReceivePO", true);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        private void ReceivePurchaseOrderCreateLocal(string locationCode, string caption)
        {
            // Always opens the vendor screen, because receive creation exists only for purchase
            // orders. No Value extra is put.
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(VendorDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.PurchaseOrder);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Receive);
            localIntent.PutExtra("DocumentType", (int)DocumentType.New);
            localIntent.PutExtra("InputType", (int)DocumentInputType.Create);
            localIntent.PutExtra("IsReceivePO", true);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        private void ReceivePurchaseOrderActive(string locationCode, DocumentInputType inputType, string caption)
        {
            // Sends DocumentType.All and the caller's input type, so the Blind and List menu items
            // land on the same active list screen with different input types.
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(SelectActiveDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.PurchaseOrder);
            localIntent.PutExtra("Value", string.Empty);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Receive);
            localIntent.PutExtra("DocumentType", (int)DocumentType.All);
            localIntent.PutExtra("InputType", (int)inputType);
            localIntent.PutExtra("IsReceivePO", true);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        private void ReceivePurchaseOrderItem(string locationCode, DocumentInputType inputType, string caption)
        {
            // Like every Item helper, this one sends no DocumentType extra.
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(ItemDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.PurchaseOrder);
            localIntent.PutExtra("Value", string.Empty);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Receive);
            localIntent.PutExtra("InputType", (int)inputType);
            localIntent.PutExtra("IsReceivePO", true);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        /// <summary>
        /// This sets "IsReceivePO" to false, as ReceiveSalesReturnOrderAll does, because the
        /// value type is SalesOrder.
        /// </summary>
        private void ReceiveSalesReturnOrderActive(string locationCode, DocumentInputType inputType, string caption)
        {
            // Same extra set as ReceivePurchaseOrderActive, with SalesOrder as the value type.
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(SelectActiveDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.SalesOrder);
            localIntent.PutExtra("Value", string.Empty);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Receive);
            localIntent.PutExtra("DocumentType", (int)DocumentType.All);
            localIntent.PutExtra("InputType", (int)inputType);
            localIntent.PutExtra("IsReceivePO", false);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        private void ReceiveSalesReturnOrderItem(string locationCode, DocumentInputType inputType, string caption)
        {
            // Same extras as ReceivePurchaseOrderItem with SalesOrder as the value type, and
            // without the IsReceivePO flag.
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(ItemDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.SalesOrder);
            localIntent.PutExtra("Value", string.Empty);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Receive);
            localIntent.PutExtra("InputType", (int)inputType);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        private void ReceiveTransferOrderActive(string locationCode, DocumentInputType inputType, string caption)
        {
            // Transfer counterpart of the other Active receive helpers, with the flag set false.
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(SelectActiveDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.TransferOrder);
            localIntent.PutExtra("Value", string.Empty);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Receive);
            localIntent.PutExtra("DocumentType", (int)DocumentType.All);
            localIntent.PutExtra("InputType", (int)inputType);
            localIntent.PutExtra("IsReceivePO", false);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        private void ReceiveTransferOrderItem(string locationCode, DocumentInputType inputType, string caption)
        {
            // Transfer counterpart of ReceiveSalesReturnOrderItem. It sends no DocumentType extra
            // and no IsReceivePO flag.
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(ItemDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.TransferOrder);
            localIntent.PutExtra("Value", string.Empty);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Receive);
            localIntent.PutExtra("InputType", (int)inputType);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        private void ReceivePurchaseOrderAll(string locationCode, DocumentInputType inputType, string caption)
        {
            // Full selection list for purchase order receiving, with DocumentType.All and the
            // caller's input type.
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(SelectDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.PurchaseOrder);
            localIntent.PutExtra("Value", string.Empty);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Receive);
            localIntent.PutExtra("DocumentType", (int)DocumentType.All);
            localIntent.PutExtra("InputType", (int)inputType);
            localIntent.PutExtra("IsReceivePO", true);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        private void ReceivePurchaseOrderLocal(string locationCode, DocumentInputType inputType, string caption)
        {
            // Vendor screen for purchase order receiving. No Value extra is put, and DocumentType
            // is All rather than the New that the create variant sends.
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(VendorDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.PurchaseOrder);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Receive);
            localIntent.PutExtra("DocumentType", (int)DocumentType.All);
            localIntent.PutExtra("InputType", (int)inputType);
            localIntent.PutExtra("IsReceivePO", true);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        /// <summary>
        /// This sends "IsReceivePO" false, as the Active variant for the same value type does.
        /// </summary>
        private void ReceiveSalesReturnOrderAll(string locationCode, DocumentInputType inputType, string caption)
        {
            // Full selection list for sales return receiving with SalesOrder as the value type.
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(SelectDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.SalesOrder);
            localIntent.PutExtra("Value", string.Empty);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Receive);
            localIntent.PutExtra("DocumentType", (int)DocumentType.All);
            localIntent.PutExtra("InputType", (int)inputType);
            localIntent.PutExtra("IsReceivePO", false);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        private void ReceiveSalesReturnOrderLocal(string locationCode, DocumentInputType inputType, string caption)
        {
            // Customer screen for sales return receiving. It puts no Value extra and no
            // IsReceivePO flag.
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(CustomerDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.SalesOrder);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Receive);
            localIntent.PutExtra("DocumentType", (int)DocumentType.All);
            localIntent.PutExtra("InputType", (int)inputType);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        private void ReceiveTransferOrderAll(string locationCode, DocumentInputType inputType, string caption)
        {
            // Full selection list for transfer receiving with TransferOrder as the value type.
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(SelectDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.TransferOrder);
            localIntent.PutExtra("Value", string.Empty);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Receive);
            localIntent.PutExtra("DocumentType", (int)DocumentType.All);
            localIntent.PutExtra("InputType", (int)inputType);
            localIntent.PutExtra("IsReceivePO", false);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        private void ReceiveTransferOrderLocal(string locationCode, DocumentInputType inputType, string caption)
        {
            // Location screen for transfer receiving. It puts no Value extra and no IsReceivePO
            // flag.
            Intent localIntent = new Intent();
            localIntent.SetClass(Activity, typeof(LocationDocumentActivity));
            localIntent.PutExtra("LocationCode", locationCode);
            localIntent.PutExtra("ValueType", (int)DocumentValueType.TransferOrder);
            localIntent.PutExtra("DocumentProcessType", (int)DocumentProcessType.Receive);
            localIntent.PutExtra("DocumentType", (int)DocumentType.All);
            localIntent.PutExtra("InputType", (int)inputType);
            localIntent.PutExtra("Caption", caption);
            StartActivity(localIntent);
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            // The menu, and with it the logout item, is inflated only when a package with this
            // name is installed on the device. Otherwise this fragment adds no items to the
            // options menu.
            if (Utils.Utils.AppUtils.IsPackageInstalled("melrivik.omni.pos.android", Activity))
            {
                inflater.Inflate(Resource.Menu.menu_menu, menu);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Clears the app data, then returns result Ok with DoLogin, StaffId and Password
                // extras and finishes the host activity. An activity that started the host for a
                // result receives these extras.
                case Resource.Id.menu_logout:
                    AppData.Clear();
                    Intent intent = new Intent();
                    var staff = AppData.Terminal.Staff;
                    intent.PutExtra("DoLogin", true);
                    intent.PutExtra("StaffId", staff.Id);
                    intent.PutExtra("Password", staff.Password);
                    Activity.SetResult(Result.Ok, intent);
                    Activity.Finish();
                    return true;
                default:
                    // Any item id other than logout is left to the base implementation.
                    return base.OnOptionsItemSelected(item);
            }
        }

        public bool GoBack()
        {
            // Moves up exactly one level and returns true. At the root it changes nothing and
            // returns false, leaving the back action to the caller.
            if (selectedNode.Parent != null)
            {
                LoadTreeNode(selectedNode.Parent);
                return true;
            }
            return false;
        }

        public void GoHome()
        {
            // Walks parent links from the current branch up to the node that has no parent.
            // Example: from a branch two levels deep, the loop runs twice and then the root's
            // rows, title and settings icon are shown.
            var rootNode = selectedNode;
            while (rootNode.Parent != null)
            {
                rootNode = rootNode.Parent;
            }
            LoadTreeNode(rootNode);
        }
    }
}
