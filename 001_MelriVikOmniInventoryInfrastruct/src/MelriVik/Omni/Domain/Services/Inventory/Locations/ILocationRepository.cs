using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Inventory.Locations;
using MelriVik.Omni.Domain.DataModel.Inventory.QueryModel;

namespace MelriVik.Omni.Domain.Services.Inventory.Locations
{
    /// <summary>
    /// The stock locations kept on the device.
    /// </summary>
    public interface ILocationRepository
    {
        List<Location> LocationsGetAll();
        List<Location> LocationsGetByCriteria(Query query);
    }
}
