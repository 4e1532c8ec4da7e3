using System;
using System.Threading.Tasks;
using Android.Content;
using MelriVik.Omni.Domain.DataModel.Base.Setup;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus;
using MelriVik.Omni.Domain.Services.Inventory.Menus;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Menus;

namespace Presentation.Models
{
    /// <summary>
    /// Reads the staff member's menu from the menus replicated to the device.
    /// </summary>
    public class MenuModel : BaseModel
    {
        private readonly IMenuRepository menuRepository;

        public MenuModel(Context context) : base(context)
        {
            menuRepository = new MenuRepository();
        }

        /// <summary>
        /// The tree of the staff member's inventory main menu; null (after a message) when it
        /// cannot be read.
        /// </summary>
        public async Task<MenuTree> GetMenuTree(Staff staff)
        {
            try
            {
                return await Task.Run(() => menuRepository.GetMenuTree(staff.InventoryMainMenuId));
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
                return null;
            }
        }
    }
}
