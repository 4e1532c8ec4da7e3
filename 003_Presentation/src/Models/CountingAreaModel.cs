/*
 * Model for the counting areas that belong to a mask, wrapping CountingAreaService over its
 * repository. Both queries report any failure through the inherited error dialog and return null
 * instead of throwing, so a null list means the error has already been shown to the user.
 */
using Android.Content;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks;
using MelriVik.Omni.Domain.Services.Inventory.Masks;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Masks;
using System;
using System.Collections.Generic;

namespace Presentation.Models
{
    public class CountingAreaModel : BaseModel
    {
        private CountingAreaService countingAreaService;

        public CountingAreaModel(Context context) : base(context)
        {
            countingAreaService = new CountingAreaService(new CountingAreaRepository());
        }
        /// <summary>
        /// The handler is awaited, so on failure the null result is returned only after the user
        /// closes the error dialog.
        /// </summary>
        public async System.Threading.Tasks.Task<List<CountingArea>> CountingAreasGetByMaskId(string maskId)
        {
            List<CountingArea> countingAreas = null;
            try
            {
                countingAreas = await countingAreaService.CountingAreaGetListByMaskIdAsync(maskId);
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }
            return countingAreas;
        }

        /// <summary>
        /// maskId and searchString are passed unchanged to the service; the error handling and null
        /// result are the same as in CountingAreasGetByMaskId.
        /// </summary>
        public async System.Threading.Tasks.Task<List<CountingArea>> CountingAreasSearch(string maskId, string searchString)
        {
            List<CountingArea> countingAreas = null;
            try
            {
                countingAreas = await countingAreaService.CountingAreaSearchAsync(maskId, searchString);
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }
            return countingAreas;
        }



    }
}
