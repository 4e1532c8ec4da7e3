namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Lists the documents saved on the device and not yet sent.
    /// </summary>
    public class UnsentDocuments : ActionItem
    {
    }
}
