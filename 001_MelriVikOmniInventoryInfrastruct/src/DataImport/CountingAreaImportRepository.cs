using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Inventory.Replication;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    /// <summary>
    /// Writes the counting areas of replicated masks into CountingAreaTable, keyed by mask and
    /// area.
    /// </summary>
    public class CountingAreaImportRepository
    {
        private string sqlInsert = @"
INSERT OR REPLACE INTO CountingAreaTable(MASKID, AREAID, AREANAME, COUNTEDBY)
VALUES(@MASKID, @AREAID, @AREANAME, @COUNTEDBY)";

        public void DeleteAll()
        {
            ImportTable.DeleteAll("CountingAreaTable");
        }

        /// <summary>
        /// Upserts the areas. first marks the first call of a page and clears nothing, so a later
        /// page never removes what an earlier page saved; the caller clears the table before a
        /// fresh full load.
        /// </summary>
        public void Save(List<ReplInvCountingArea> countAreas, bool first)
        {
            ImportTable.Save(countAreas, sqlInsert, new string[] { "@MASKID", "@AREAID", "@AREANAME", "@COUNTEDBY" },
                             area => new object[] { area.MaskId, area.AreaId, area.AreaName, area.CountedBy });
        }
    }
}
