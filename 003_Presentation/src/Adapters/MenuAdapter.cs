/*
 * Binds each node of one menu level to a row that shows only its caption. Row taps reach the
 * onClick action handed to InventoryAdapter.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus;
using Presentation.Activities.Base.Adapters;

namespace Presentation.Adapters
{
    /// <summary>
    /// The rows of one menu level: each node's caption.
    /// </summary>
    public class MenuAdapter : InventoryAdapter<TreeNode>
    {
        public MenuAdapter(Context context, Action<TreeNode> onClick) : base(onClick)
        {
        }

        protected override int RowLayout
        {
            get { return Resource.Layout.MenuRow; }
        }

        protected override void BindRow(View row, TreeNode node)
        {
            // Only Caption is read here.
            row.FindViewById<TextView>(Resource.Id.menuCaption).Text = node.Caption;
        }
    }
}
