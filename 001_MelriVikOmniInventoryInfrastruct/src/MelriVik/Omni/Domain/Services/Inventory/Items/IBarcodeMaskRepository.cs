using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Retail;

namespace MelriVik.Omni.Domain.Services.Inventory.Items
{
    /// <summary>
    /// The barcode masks kept on the device.
    /// </summary>
    public interface IBarcodeMaskRepository
    {
        List<BarcodeMask> GetAll();
    }
}
