using System.Linq;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks;
using MelriVik.Omni.Domain.Services.Inventory.Masks;

namespace MelriVik.Omni.Infrastructure.Data.Omniservice.Inventory.Masks
{
    /// <summary>
    /// The back-office worksheet call: a mask's journal lines with their counted quantities.
    /// </summary>
    public class WorksheetRepository : IWorksheetServerRepository
    {
        /// <summary>
        /// Sends the lines of mask.Journal (item, variant, unit, quantity and counting area of
        /// each); true when the service took them.
        /// </summary>
        public bool WorksheetSend(Mask mask, string storeId, string terminalId, string staffId)
        {
            var lines = mask.Journal.JournalLines.Select(line => new
            {
                LineNumber = line.Id,
                ItemId = line.Item.Id,
                VariantId = line.Item.Variant == null ? "" : line.Item.Variant.Id,
                UnitOfMeasure = line.UnitOfMeasure == null ? "" : line.UnitOfMeasure.Id,
                line.Qty,
                line.AreaId,
                line.Voided
            }).ToList();
            return Utils.Utils.Post<bool>("WorksheetSend", new { maskId = mask.Id, storeId, terminalId, staffId, lines });
        }
    }
}
