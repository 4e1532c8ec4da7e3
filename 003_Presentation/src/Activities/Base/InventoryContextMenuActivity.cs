/*
 * Lets an activity offer menu-tree actions for the item it shows, and open the documents each
 * action concerns. SetTypeItem stores the nodes, item id and variant code, then rebuilds the
 * options menu. OnCreateOptionsMenu adds the actions entry only while nodes are set. Choosing that
 * entry shows a single-choice dialog of node captions. OpenItemAction maps the chosen node to
 * document value, process and input types and passes them to SelectDocumentActivity.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;
using Presentation.Activities.SelectDocument;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace Presentation.Activities.Base
{
    /// <summary>
    /// An activity with a context menu for what it shows. SetTypeItem offers the given menu-tree
    /// actions for an item: the options menu opens a list of them, and a picked action opens its
    /// documents that hold the item (and its variant).
    /// </summary>
    public class InventoryContextMenuActivity : InventoryActivity
    {
        private List<TreeNode> nodes;
        private string itemId;
        private string variantCode;

        /// <summary>
        /// Passing null nodes removes the actions entry when the menu is rebuilt.
        /// </summary>
        public void SetTypeItem(List<TreeNode> nodes, string itemId, string variantCode)
        {
            this.nodes = nodes;
            this.itemId = itemId;
            this.variantCode = variantCode;
            SupportInvalidateOptionsMenu();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            if (nodes != null)
            {
                MenuInflater.Inflate(Resource.Menu.item_context_menu, menu);
            }
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.menu_item_actions && nodes != null)
            {
                // Captions keep the order of nodes, so the dialog's e.Which indexes straight back
                // into the list. The -1 below preselects nothing.
                string[] captions = nodes.ConvertAll(node => node.Caption).ToArray();
                new AlertDialog.Builder(this)
                    .SetTitle(Resource.String.item_actions)
                    .SetSingleChoiceItems(captions, -1, (sender, e) =>
                    {
                        ((AlertDialog)sender).Dismiss();
                        OpenItemAction(nodes[e.Which]);
                    })
                    .Show();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// The documents of the action's kind that hold the item, as the item documents screen
        /// selects them: the same extras, with this item.
        /// </summary>
        private void OpenItemAction(TreeNode node)
        {
            ActionItem action = node.ActionItem;
            // Purchase order and receive are the defaults, and an action that matches none of the
            // checks below keeps them. For example, ReceivePurchaseOrderItemList gives
            // PurchaseOrder, Receive and Item input.
            DocumentValueType valueType = DocumentValueType.PurchaseOrder;
            DocumentProcessType processType = DocumentProcessType.Receive;
            if (action is PickPurchaseReturnOrderItemBlind || action is PickPurchaseReturnOrderItemList || action is PickSalesOrderItemBlind
                || action is PickSalesOrderItemList || action is PickTransferOrderItemBlind || action is PickTransferOrderItemList)
                processType = DocumentProcessType.Pick;
            // Purchase return picks keep the PurchaseOrder value type; only the Pick process sets
            // them apart from purchase receives. Example: PickSalesOrderItemBlind gives Pick,
            // SalesOrder and Blind input.
            if (action is PickSalesOrderItemBlind || action is PickSalesOrderItemList || action is ReceiveSalesReturnOrderItemBlind || action is ReceiveSalesReturnOrderItemList)
                valueType = DocumentValueType.SalesOrder;
            else if (action is PickTransferOrderItemBlind || action is PickTransferOrderItemList || action is ReceiveTransferOrderItemBlind || action is ReceiveTransferOrderItemList)
                valueType = DocumentValueType.TransferOrder;
            bool blind = action is PickPurchaseReturnOrderItemBlind || action is PickSalesOrderItemBlind || action is PickTransferOrderItemBlind
                || action is ReceivePurchaseOrderItemBlind || action is ReceiveSalesReturnOrderItemBlind || action is ReceiveTransferOrderItemBlind;

            Intent intent = new Intent();
            intent.SetClass(this, typeof(SelectDocumentActivity));
            // Precondition: every offered action must be a LocationActionItem, because any other
            // type makes this cast throw.
            intent.PutExtra("LocationCode", ((LocationActionItem)action).LocationCode);
            intent.PutExtra("ValueType", (int)valueType);
            intent.PutExtra("Value", string.Empty);
            intent.PutExtra("DocumentProcessType", (int)processType);
            intent.PutExtra("InputType", (int)(blind ? DocumentInputType.Blind : DocumentInputType.Item));
            // True only for the default pair. For example, PickPurchaseReturnOrderItemList shares
            // PurchaseOrder but has Pick, so it sends false.
            intent.PutExtra("IsReceivePO", valueType == DocumentValueType.PurchaseOrder && processType == DocumentProcessType.Receive);
            intent.PutExtra("ItemId", itemId);
            // When there is no variant code, the VariantId extra is left out rather than sent
            // empty.
            if (!string.IsNullOrEmpty(variantCode))
            {
                intent.PutExtra("VariantId", variantCode);
            }
            intent.PutExtra("Caption", node.Caption);
            StartActivity(intent);
        }
    }
}
