/*
 * Maps the current row of a data reader onto a Barcode. The ItemBarcode column goes to the
 * constructor, and four more columns are copied into properties by the names in FieldNames;
 * VariantCode goes to VariantId. Each value goes through ToString, so a DBNull column becomes an
 * empty string.
 */
using System.Data;
using MelriVik.Omni.Domain.DataModel.Base.Retail;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items
{
    internal class BarcodeFactory
    {
        public Barcode BuildEntity(IDataReader reader)
        {
            Barcode barcode = new Barcode(reader[FieldNames.ItemBarcode].ToString());
            barcode.ItemId = reader[FieldNames.ItemId].ToString();
            barcode.Description = reader[FieldNames.Description].ToString();
            barcode.VariantId = reader[FieldNames.VariantCode].ToString();
            barcode.UnitOfMeasureId = reader[FieldNames.UnitOfMeasureCode].ToString();

            return barcode;
        }

        internal static class FieldNames
        {
            public const string ItemBarcode = "ItemBarcode";
            public const string ItemId = "ItemId";
            public const string Description = "Description";
            public const string VariantCode = "VariantCode";
            public const string UnitOfMeasureCode = "UnitOfMeasureCode";
        }
    }
}
