using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;

namespace MelriVik.Omni.Domain.DataModel.Inventory.ContextMenu
{
    /// <summary>
    /// Picks from the user's menu the actions a context menu offers for what is on screen.
    /// </summary>
    public class ContextMenu
    {
        public enum ContextMenuType
        {
            Item
        }

        /// <summary>
        /// The leaves of the menu tree whose action applies to the context type, in menu order;
        /// for an item these are the document actions that find documents by item.
        /// </summary>
        public static List<TreeNode> GetAvailableNodes(ContextMenuType type, MenuTree tree)
        {
            List<TreeNode> nodes = new List<TreeNode>();
            if (tree != null && tree.Root != null)
            {
                AddAvailableNodes(type, tree.Root, nodes);
            }
            return nodes;
        }

        private static void AddAvailableNodes(ContextMenuType type, TreeNode node, List<TreeNode> nodes)
        {
            if (type == ContextMenuType.Item && node.ActionItem is ItemDocumentActionItem)
            {
                nodes.Add(node);
            }
            foreach (TreeNode child in node.Children)
            {
                AddAvailableNodes(type, child, nodes);
            }
        }
    }
}
