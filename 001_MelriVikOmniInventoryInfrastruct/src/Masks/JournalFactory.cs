/*
 * Builds a Journal for a mask. It first maps the mask's type to a journal type, then fills the
 * journal through JournalLineRepository with either the full list of its lines or only their
 * count. When loadJournalLines is false, only the count query runs and JournalLines is not
 * assigned here.
 */
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks;
using MelriVik.Omni.Domain.Services.Inventory.Masks;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Masks
{
    internal class JournalFactory
    {
        /// <summary>
        /// Unlike the reader-based factories, this one takes no data row; everything after the type
        /// mapping comes from JournalLineRepository queries keyed by maskId.
        /// </summary>
        public Journal BuildEntity(string maskId, MaskType maskType, bool loadJournalLines)
        {
            Journal journal = new Journal(maskId, GetCorrectJournalType(maskType));
            JournalLineRepository journalLineRepository = new JournalLineRepository();

            // Each call sets exactly one of JournalLines and NumberOfJournalLines; the other keeps
            // whatever value the Journal constructor gives it.
            if (loadJournalLines)
            {
                journal.JournalLines = journalLineRepository.JournalLinesGetByMaskId(maskId);
            }
            else
            {
                journal.NumberOfJournalLines = journalLineRepository.JournalLinesGetCount(maskId);
            }

            return journal;
        }

        private JournalType GetCorrectJournalType(MaskType maskType)
        {
            // PurchaseOrder is the starting value, so Receive and any MaskType with no case below
            // both end up as a PurchaseOrder journal.
            var journalType = JournalType.PurchaseOrder;

            switch (maskType)
            {
                case MaskType.Receive:
                    journalType = JournalType.PurchaseOrder;
                    break;
                case MaskType.CountingMask:
                    journalType = JournalType.CountingMask;
                    break;
                case MaskType.CountingWorksheet:
                    journalType = JournalType.CountingWorksheet;
                    break;
                case MaskType.PicktoWarehouse:
                    journalType = JournalType.PickPutAwayEntry;
                    break;
                case MaskType.Putaway:
                    journalType = JournalType.PutAwayToBinEntry;
                    break;
                case MaskType.Receivefrom:
                    journalType = JournalType.ReceiveTransferOrder;
                    break;
                case MaskType.Otherissue:
                    journalType = JournalType.ItemJournalNegAdj;
                    break;
                case MaskType.Otherreceive:
                    journalType = JournalType.ItemJournalPosAdj;
                    break;
                case MaskType.Pickto:
                    journalType = JournalType.TransferOrder;
                    break;
                case MaskType.Transferwarehouse:
                    journalType = JournalType.MovementWorksheet;
                    break;
                case MaskType.Pickfrom:
                    journalType = JournalType.SalesOrder;
                    break;
                case MaskType.Myworksheets:
                    journalType = JournalType.MyWorksheets;
                    break;
                case MaskType.PickfromWarehouse:
                    journalType = JournalType.PickFromWarehouseEntry;
                    break;
                // UnknownMaskType maps to UnknownJournalType explicitly instead of taking the
                // PurchaseOrder start value.
                case MaskType.UnknownMaskType:
                    journalType = JournalType.UnknownJournalType;
                    break;
            }
            return journalType;
        }
    }
}
