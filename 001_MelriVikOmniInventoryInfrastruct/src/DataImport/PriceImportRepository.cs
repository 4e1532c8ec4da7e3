using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Replication;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    /// <summary>
    /// Writes replicated prices into PriceTable. A missing variant or unit of measure is stored
    /// as an empty code, which PriceProvider reads as "any".
    /// </summary>
    public class PriceImportRepository
    {
        private string sqlInsert = @"
INSERT OR REPLACE INTO PriceTable(StoreId, ItemId, VariantId, UnitOfMeasureCode, UnitPrice)
VALUES(@StoreId, @ItemId, @VariantId, @UnitOfMeasureCode, @UnitPrice)";

        public void DeleteAll()
        {
            ImportTable.DeleteAll("PriceTable");
        }

        public void Save(List<ReplPrice> prices)
        {
            ImportTable.Save(prices, sqlInsert, new string[] { "@StoreId", "@ItemId", "@VariantId", "@UnitOfMeasureCode", "@UnitPrice" },
                             p => new object[] { p.StoreId, p.ItemId, p.VariantId ?? string.Empty, p.UnitOfMeasure ?? string.Empty, p.UnitPrice });
        }
    }
}
