namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Lets the user pick another store for the terminal.
    /// </summary>
    public class ChangeStore : ActionItem
    {
    }
}
