namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Lists the worksheets with lines not yet sent.
    /// </summary>
    public class UnsentWorksheets : ActionItem
    {
    }
}
