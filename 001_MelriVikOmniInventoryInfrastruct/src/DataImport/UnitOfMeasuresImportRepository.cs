using System.Collections.Generic;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    /// <summary>
    /// Writes replicated item units of measure into ItemUnitOfMeasureTable, keyed by item and code.
    /// The quantity is kept as the text it arrives in, which UnitOfMeasureFactory parses back.
    /// </summary>
    public class UnitOfMeasuresImportRepository
    {
        private string sqlInsert = @"
INSERT OR REPLACE INTO ItemUnitOfMeasureTable(ItemId, UnitOfMeasureCode, QtyPerUnitOfMeasure)
VALUES(@ItemId, @UnitOfMeasureCode, @QtyPerUnitOfMeasure)";

        public void DeleteAll()
        {
            ImportTable.DeleteAll("ItemUnitOfMeasureTable");
        }

        public void Save(List<UnitOfMeasureDTO> unitOfMeasures)
        {
            ImportTable.Save(unitOfMeasures, sqlInsert, new string[] { "@ItemId", "@UnitOfMeasureCode", "@QtyPerUnitOfMeasure" },
                             uom => new object[] { uom.ItemId, uom.UnitOfMeasureCode, uom.QtyPerUnitOfMeasure });
        }
    }
}
