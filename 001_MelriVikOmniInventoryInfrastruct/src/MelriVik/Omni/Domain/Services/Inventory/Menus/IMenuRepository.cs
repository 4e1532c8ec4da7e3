using MelriVik.Omni.Domain.DataModel.Inventory.Menus;

namespace MelriVik.Omni.Domain.Services.Inventory.Menus
{
    /// <summary>
    /// The menus kept on the device.
    /// </summary>
    public interface IMenuRepository
    {
        MenuTree GetMenuTree(string menuId);
    }
}
