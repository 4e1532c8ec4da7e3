using System.Collections.Generic;
using System.Linq;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Masks
{
    /// <summary>
    /// The lines entered on a mask. Either JournalLines is loaded or only NumberOfJournalLines.
    /// </summary>
    public class Journal
    {
        public Journal(string maskId, JournalType type)
        {
            MaskId = maskId;
            Type = type;
            JournalLines = new List<JournalLine>();
        }

        public string MaskId { get; private set; }
        public JournalType Type { get; private set; }
        public List<JournalLine> JournalLines { get; set; }
        public int NumberOfJournalLines { get; set; }

        /// <summary>
        /// The number of lines counted in the area areaId.
        /// </summary>
        public int NumberOfJournalLinesWithArea(string areaId)
        {
            return JournalLines.Count(line => line.AreaId == areaId);
        }

        /// <summary>
        /// The summed quantity of the lines counted in the area areaId.
        /// </summary>
        public decimal NumberOfItemsInJournalLinesWithArea(string areaId)
        {
            return JournalLines.Where(line => line.AreaId == areaId).Sum(line => line.Qty);
        }
    }
}
