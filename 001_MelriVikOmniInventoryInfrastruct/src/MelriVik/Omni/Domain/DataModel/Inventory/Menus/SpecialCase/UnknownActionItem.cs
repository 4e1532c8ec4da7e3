using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.SpecialCase
{
    /// <summary>
    /// The action of a menu line whose code is not known; choosing it does nothing.
    /// </summary>
    public class UnknownActionItem : ActionItem
    {
    }
}
