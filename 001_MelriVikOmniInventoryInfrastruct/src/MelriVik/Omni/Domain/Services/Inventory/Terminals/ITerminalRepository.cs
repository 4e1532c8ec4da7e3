using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Setup;

namespace MelriVik.Omni.Domain.Services.Inventory.Terminals
{
    /// <summary>
    /// The terminals, stores and staff kept on the device.
    /// </summary>
    public interface ITerminalRepository
    {
        Staff StaffGetById(string staffId);
        List<Staff> GetStaffNames();
        Store StoreGetById(string storeId);
        Terminal TerminalGetById(string terminalId);
        List<Store> StoresGetAll();
    }
}
