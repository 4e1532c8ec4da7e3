using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus
{
    /// <summary>
    /// A node of a menu tree: a submenu (no ActionItem, with Children) or a leaf that carries the
    /// ActionItem to run.
    /// </summary>
    public class TreeNode
    {
        public TreeNode(ActionItem actionItem, TreeNode parent)
        {
            ActionItem = actionItem;
            Parent = parent;
            Children = new List<TreeNode>();
        }

        public ActionItem ActionItem { get; private set; }
        public TreeNode Parent { get; private set; }
        public List<TreeNode> Children { get; private set; }
        public string Caption { get; set; }
        public string Bitmap { get; set; }
    }
}
