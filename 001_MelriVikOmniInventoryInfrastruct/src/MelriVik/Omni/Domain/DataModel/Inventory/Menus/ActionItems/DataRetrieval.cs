namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Shows what the last replications retrieved.
    /// </summary>
    public class DataRetrieval : ActionItem
    {
    }
}
