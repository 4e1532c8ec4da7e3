namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Opens the database maintenance screen.
    /// </summary>
    public class MaintainDb : ActionItem
    {
    }
}
