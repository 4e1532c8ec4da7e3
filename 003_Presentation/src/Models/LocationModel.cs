/*
 * Location search for the screens. It builds a LocationService over a new location repository and
 * forwards the search string to it unchanged. No progress dialog is shown. If the search throws,
 * the exception goes to HandleUIExceptionAsync and null is returned instead of a list, so callers
 * must check for null.
 */
using System.Collections.Generic;

using Android.Views;

using MelriVik.Omni.Domain.Services.Inventory.Locations;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Locations;
using MelriVik.Omni.Domain.DataModel.Inventory.Locations;
using Android.Content;
using Android.Widget;

namespace Presentation.Models
{
    class LocationModel : BaseModel
    {
        private readonly LocationService locationService;

        public LocationModel(Context context) : base(context)
        {
            var locationRepository = new LocationRepository();
            locationService = new LocationService(locationRepository);
        }

        /// <summary>
        /// Search for location by code
        /// </summary>
        /// <param name="searchString">search string</param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task<List<Location>> LocationSearch(string searchString)
        {
            List<Location> locations = null;
            try
            {
                locations = await locationService.LocationSearchAsync(searchString);
            }
            catch (System.Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }

            return locations;
        }
    }
}
