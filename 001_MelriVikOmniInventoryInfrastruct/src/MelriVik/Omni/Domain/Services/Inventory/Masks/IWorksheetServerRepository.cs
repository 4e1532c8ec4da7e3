using MelriVik.Omni.Domain.DataModel.Inventory.Masks;

namespace MelriVik.Omni.Domain.Services.Inventory.Masks
{
    /// <summary>
    /// The worksheets of the back-office service: a mask's journal lines sent with the counted
    /// quantities.
    /// </summary>
    public interface IWorksheetServerRepository
    {
        bool WorksheetSend(Mask mask, string storeId, string terminalId, string staffId);
    }
}
