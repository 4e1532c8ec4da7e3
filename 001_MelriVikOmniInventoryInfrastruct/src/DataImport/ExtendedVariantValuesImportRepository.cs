/*
 * Upserts extended variant values through ImportTable, with one transaction per list. A row with
 * the same item, framework code, dimension and code replaces the stored one, because those four
 * columns form the table's primary key.
 */
using System.Collections.Generic;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    /// <summary>
    /// Writes replicated extended variant values into ExtendedVariantValuesTable.
    /// </summary>
    public class ExtendedVariantValuesImportRepository
    {
        private string sqlInsert = @"
INSERT OR REPLACE INTO ExtendedVariantValuesTable(ItemId, FrameworkCode, Dimension, Code, Value, LogicalOrder)
VALUES(@ItemId, @FrameworkCode, @Dimension, @Code, @Value, @LogicalOrder)";

        public void DeleteAll()
        {
            ImportTable.DeleteAll("ExtendedVariantValuesTable");
        }

        public void Save(List<ExtendedVariant> extendedVariants)
        {
            // The values follow the order of the parameter names, since ImportTable binds them by
            // position.
            ImportTable.Save(extendedVariants, sqlInsert,
                             new string[] { "@ItemId", "@FrameworkCode", "@Dimension", "@Code", "@Value", "@LogicalOrder" },
                             v => new object[] { v.ItemId, v.FrameworkCode, v.Dimension, v.Code, v.Value, v.LogicalOrder });
        }
    }
}
