namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Shows the logged-in staff member, terminal and store.
    /// </summary>
    public class WhoAmI : ActionItem
    {
    }
}
