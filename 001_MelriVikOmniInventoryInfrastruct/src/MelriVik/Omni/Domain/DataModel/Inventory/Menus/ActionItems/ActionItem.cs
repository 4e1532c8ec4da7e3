namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// What a menu leaf does when it is chosen; the menu screen opens a screen by its type.
    /// </summary>
    public abstract class ActionItem
    {
    }
}
