/*
 * Wraps the two counting-area reads of ICountingAreaRepository in Task.Run, so each query runs on
 * the thread pool and a repository exception surfaces as a faulted task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks;

namespace MelriVik.Omni.Domain.Services.Inventory.Masks
{
    /// <summary>
    /// Lists and searches the counting areas of a mask, off the UI thread.
    /// </summary>
    public class CountingAreaService
    {
        private readonly ICountingAreaRepository countingAreaRepository;

        public CountingAreaService(ICountingAreaRepository countingAreaRepository)
        {
            this.countingAreaRepository = countingAreaRepository;
        }

        public Task<List<CountingArea>> CountingAreaGetListByMaskIdAsync(string maskId)
        {
            return Task.Run(() => countingAreaRepository.CountingAreasGetByMaskId(maskId));
        }

        /// <summary>
        /// Unlike LocationService, an empty search is not turned into a list-all call here; it
        /// reaches CountingAreasSearch as given.
        /// </summary>
        public Task<List<CountingArea>> CountingAreaSearchAsync(string maskId, string search)
        {
            return Task.Run(() => countingAreaRepository.CountingAreasSearch(maskId, search));
        }
    }
}
