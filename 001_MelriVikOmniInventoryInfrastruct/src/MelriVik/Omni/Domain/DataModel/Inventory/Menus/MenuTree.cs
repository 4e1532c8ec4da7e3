namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus
{
    /// <summary>
    /// A menu with its submenus; Root is the top menu.
    /// </summary>
    public class MenuTree
    {
        public TreeNode Root { get; set; }
    }
}
