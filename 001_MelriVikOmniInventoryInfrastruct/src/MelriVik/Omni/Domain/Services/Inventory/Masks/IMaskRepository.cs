using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks;
using MelriVik.Omni.Domain.DataModel.Inventory.QueryModel;

namespace MelriVik.Omni.Domain.Services.Inventory.Masks
{
    /// <summary>
    /// The masks kept on the device.
    /// </summary>
    public interface IMaskRepository
    {
        List<Mask> MasksGetAll(Query query);
        Mask MaskGetById(string maskId);
    }
}
