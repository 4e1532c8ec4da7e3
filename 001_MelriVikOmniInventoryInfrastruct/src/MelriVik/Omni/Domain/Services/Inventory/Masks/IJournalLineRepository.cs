/*
 * Declares the device-side store of journal lines, every operation scoped to one mask id;
 * WorksheetService calls JournalLinesDeleteAll only after WorksheetSend has returned true, so
 * lines are not cleared when the send returns false.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks;

namespace MelriVik.Omni.Domain.Services.Inventory.Masks
{
    /// <summary>
    /// The journal lines entered on the masks.
    /// </summary>
    public interface IJournalLineRepository
    {
        List<JournalLine> JournalLinesGetByMaskId(string maskId);
        int JournalLinesGetCount(string maskId);
        void JournalLineSave(JournalLine journalLine, string maskId);
        void JournalLineUpdate(JournalLine journalLine, string maskId);
        void JournalLineDelete(JournalLine journalLine, string maskId);
        void JournalLinesDeleteAll(string maskId);
    }
}
