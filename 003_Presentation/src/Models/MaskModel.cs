using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using MelriVik.Omni.Domain.DataModel.Base.Retail;
using MelriVik.Omni.Domain.DataModel.Inventory.Items;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks;
using MelriVik.Omni.Domain.DataModel.Inventory.QueryModel;
using MelriVik.Omni.Domain.Services.Inventory.Masks;
using MelriVik.Omni.Infrastructure.Data.Omniservice.Inventory.Masks;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Masks;
using Presentation.Dialogs;

namespace Presentation.Models
{
    /// <summary>
    /// The masks replicated to the device and their worksheets: the journal lines counted on them,
    /// kept in the local database until the worksheet is sent to the service.
    /// </summary>
    public class MaskModel : BaseModel
    {
        private readonly IMaskRepository maskRepository;
        private readonly IJournalLineRepository journalLineRepository;
        private readonly WorksheetService worksheetService;

        public MaskModel(Context context) : base(context)
        {
            maskRepository = new MaskRepository();
            journalLineRepository = new JournalLineRepository();
            worksheetService = new WorksheetService(new WorksheetRepository(), journalLineRepository);
        }

        /// <summary>
        /// The masks of the type, and of the group when maskGroupId is not null, without their
        /// lines; null (after a message) when they cannot be read.
        /// </summary>
        public async Task<List<Mask>> MasksGetByType(MaskType maskType, string maskGroupId)
        {
            var query = new Query();
            query.Criteria.Add(new Criterion("Type", CriteriaOperator.Equal, (int)maskType));
            if (maskGroupId != null)
                query.Criteria.Add(new Criterion("GroupId", CriteriaOperator.Equal, maskGroupId));
            try
            {
                return await Task.Run(() => maskRepository.MasksGetAll(query));
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
                return null;
            }
        }

        /// <summary>
        /// The masks whose journals hold lines not sent yet; null (after a message) on failure.
        /// </summary>
        public async Task<List<Mask>> MasksGetUnsent()
        {
            try
            {
                return await Task.Run(() => maskRepository.MasksGetAll(new Query()).Where(mask => mask.Journal.NumberOfJournalLines > 0).ToList());
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
                return null;
            }
        }

        /// <summary>
        /// The mask with all its journal lines; null (after a message) when it cannot be read.
        /// </summary>
        public async Task<Mask> MaskGetById(string maskId)
        {
            try
            {
                return await Task.Run(() => maskRepository.MaskGetById(maskId));
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
                return null;
            }
        }

        /// <summary>
        /// Counts qty of the item in the area. A JournalLinesOnly mask adds it to the item's line
        /// in that area and unit when there is one; otherwise a new line is saved and added to
        /// mask.Journal.
        /// </summary>
        public async Task AddItemToWorksheet(Mask mask, InventoryItem item, decimal qty, string areaId)
        {
            UnitOfMeasure uom = GetUom(item);
            JournalLine line = null;
            if (mask.EntryType == MaskEntryType.JournalLinesOnly)
                line = mask.Journal.JournalLines.FirstOrDefault(x => x.AreaId == areaId && x.Item.Id == item.Id && VariantId(x.Item) == VariantId(item) && x.UnitOfMeasure.Id == uom.Id);
            try
            {
                if (line != null)
                {
                    line.Qty += qty;
                    await Task.Run(() => journalLineRepository.JournalLineUpdate(line, mask.Id));
                    return;
                }
                int lineNumber = mask.Journal.JournalLines.Select(x => Convert.ToInt32(x.Id)).DefaultIfEmpty(0).Max() + 1;
                line = new JournalLine(lineNumber.ToString()) { Item = item, Qty = qty, AreaId = areaId, UnitOfMeasure = uom };
                await Task.Run(() => journalLineRepository.JournalLineSave(line, mask.Id));
                mask.Journal.JournalLines.Add(line);
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }
        }

        /// <summary>
        /// Saves the line's changed quantity and unit of measure.
        /// </summary>
        public async Task EditItemInWorksheet(string maskId, JournalLine line)
        {
            try
            {
                await Task.Run(() => journalLineRepository.JournalLineUpdate(line, maskId));
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }
        }

        /// <summary>
        /// Deletes the line on the device; false (after a message) when that fails.
        /// </summary>
        public async Task<bool> DeleteItemInWorksheet(string maskId, JournalLine line)
        {
            try
            {
                await Task.Run(() => journalLineRepository.JournalLineDelete(line, maskId));
                return true;
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
                return false;
            }
        }

        /// <summary>
        /// Deletes every line of the mask's worksheet on the device.
        /// </summary>
        public async Task<bool> ClearWorksheet(Mask mask)
        {
            try
            {
                await Task.Run(() => journalLineRepository.JournalLinesDeleteAll(mask.Id));
                mask.Journal.JournalLines.Clear();
                return true;
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
                return false;
            }
        }

        /// <summary>
        /// Sends the worksheet to the service, which then holds its lines, and clears it on the
        /// device; false (after a message) when the service did not take it.
        /// </summary>
        public async Task<bool> SendWorksheet(Mask mask, string storeId, string terminalId, string staffId)
        {
            bool sent = false;
            var progressDialog = new InventoryProgressDialog(Context);
            progressDialog.SetMessage(Context.GetString(Resource.String.PleaseWaitSendNumbers));
            progressDialog.Show();
            try
            {
                sent = await worksheetService.WorksheetSendAndClearLocallyAsync(mask, storeId, terminalId, staffId);
            }
            catch (Exception ex)
            {
                progressDialog.Dismiss();
                await HandleUIExceptionAsync(ex);
                return false;
            }
            progressDialog.Dismiss();
            return sent;
        }

        /// <summary>
        /// The unit the item is counted in: the unit of its barcode when the barcode names one of
        /// the item's units, else its base unit.
        /// </summary>
        private static UnitOfMeasure GetUom(InventoryItem item)
        {
            UnitOfMeasure uom = null;
            if (item.Barcode != null && !string.IsNullOrEmpty(item.Barcode.UnitOfMeasureId))
                uom = item.ItemUOMs.Find(x => x.Id == item.Barcode.UnitOfMeasureId);
            return uom ?? item.BaseUOM;
        }

        private static string VariantId(InventoryItem item)
        {
            return item.Variant == null ? string.Empty : item.Variant.Id;
        }
    }
}
