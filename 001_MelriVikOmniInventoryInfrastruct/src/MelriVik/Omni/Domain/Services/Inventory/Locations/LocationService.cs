using System.Collections.Generic;
using System.Threading.Tasks;
using MelriVik.Omni.Domain.DataModel.Inventory.Locations;
using MelriVik.Omni.Domain.DataModel.Inventory.QueryModel;

namespace MelriVik.Omni.Domain.Services.Inventory.Locations
{
    /// <summary>
    /// Searches the stock locations kept on the device, off the UI thread.
    /// </summary>
    public class LocationService
    {
        private readonly ILocationRepository locationRepository;

        public LocationService(ILocationRepository locationRepository)
        {
            this.locationRepository = locationRepository;
        }

        /// <summary>
        /// The locations whose name contains search; all of them for an empty search.
        /// </summary>
        public Task<List<Location>> LocationSearchAsync(string search)
        {
            if (string.IsNullOrEmpty(search))
            {
                return Task.Run(() => locationRepository.LocationsGetAll());
            }
            Query query = new Query();
            query.Criteria.Add(new Criterion("LOCATIONNAME", CriteriaOperator.Contains, search));
            return Task.Run(() => locationRepository.LocationsGetByCriteria(query));
        }
    }
}
