using System.Threading.Tasks;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks;

namespace MelriVik.Omni.Domain.Services.Inventory.Masks
{
    /// <summary>
    /// Sends the worksheets (journals of the masks) to the service, off the UI thread.
    /// </summary>
    public class WorksheetService
    {
        private readonly IWorksheetServerRepository worksheetRepository;
        private readonly IJournalLineRepository journalLineRepository;

        public WorksheetService(IWorksheetServerRepository worksheetRepository, IJournalLineRepository journalLineRepository)
        {
            this.worksheetRepository = worksheetRepository;
            this.journalLineRepository = journalLineRepository;
        }

        /// <summary>
        /// Sends the journal lines of the mask (mask.Journal.JournalLines) and, once the service
        /// has taken them, deletes the mask's journal lines on the device.
        /// </summary>
        public Task<bool> WorksheetSendAndClearLocallyAsync(Mask mask, string storeId, string terminalId, string staffId)
        {
            return Task.Run(() =>
            {
                bool sent = worksheetRepository.WorksheetSend(mask, storeId, terminalId, staffId);
                if (sent)
                {
                    journalLineRepository.JournalLinesDeleteAll(mask.Id);
                }
                return sent;
            });
        }
    }
}
