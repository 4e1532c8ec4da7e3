using System;
using System.Threading.Tasks;
using Android.Content;
using MelriVik.Omni.Domain.DataModel.Base.Setup;
using MelriVik.Omni.Domain.DataModel.Base.Setup.SpecialCase;
using MelriVik.Omni.Domain.Services.Inventory.Terminals;
using Presentation.Utils;
using TerminalRepository = MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Terminals.TerminalRepository;

namespace Presentation.Models
{
    /// <summary>
    /// Signs staff in against the staff replicated to the device.
    /// </summary>
    public class UserModel : BaseModel
    {
        private readonly ITerminalRepository terminalRepository;

        public UserModel(Context context) : base(context)
        {
            terminalRepository = new TerminalRepository();
        }

        /// <summary>
        /// True when the staff id is known, active in the inventory app and the password is its own; the staff member then
        /// becomes AppData.Terminal.Staff, and the menu cached for the previous one is dropped. Otherwise a message is shown and the result is false.
        /// </summary>
        public async Task<bool> Login(string userName, string password)
        {
            try
            {
                Staff staff = await Task.Run(() => terminalRepository.StaffGetById(userName));
                if (staff is UnknownStaff || !staff.InventoryActive || staff.Password != password)
                {
                    await ShowDialogAsync(Resource.String.login_failed);
                    return false;
                }
                AppData.Terminal.Staff = staff;
                AppData.MenuTree = null;
                return true;
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
                return false;
            }
        }
    }
}
