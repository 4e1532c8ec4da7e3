using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks;

namespace MelriVik.Omni.Domain.Services.Inventory.Masks
{
    /// <summary>
    /// The counting areas of the masks.
    /// </summary>
    public interface ICountingAreaRepository
    {
        List<CountingArea> CountingAreasGetByMaskId(string maskId);
        List<CountingArea> CountingAreasSearch(string maskId, string searchFor);
    }
}
