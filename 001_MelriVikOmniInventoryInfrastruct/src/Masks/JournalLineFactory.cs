/*
 * Builds a JournalLine from the current row of a journal-lines reader. It resolves the item and,
 * when one is stored, its variant through ItemRepository, so every row triggers further database
 * lookups. JournalLineRepository.JournalLinesGetByMaskId calls it once for each row.
 */
using System;
using System.Data;
using MelriVik.Omni.Domain.DataModel.Base.Retail;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Masks
{
    internal class JournalLineFactory
    {
        internal static class FieldNames
        {
            public const string Id = "TransactionId";
            public const string LineNum = "LineNum";
            public const string StoreId = "StoreId";
            public const string ItemId = "ItemId";
            public const string Description = "Description";
            public const string Qty = "Qty";
            public const string VariantId = "VariantId";
            public const string AreaId = "AreaId";
            public const string Voided = "Voided";
            public const string UnitOfMeasureCode = "UnitOfMeasureCode";
            public const string QtyPerUnitOfMeasure = "QtyPerUnitOfMeasure";
            public const string Barcode = "Barcode";
        }

        public JournalLine BuildEntity(IDataReader reader)
        {
            // The line-number column becomes the line's identifier. The repository converts it
            // back with Convert.ToInt32 when it saves, updates or deletes the line.
            JournalLine entity = new JournalLine(reader[FieldNames.LineNum].ToString());

            // A new ItemRepository is created for every row that is built.
            ItemRepository itemRepository = new ItemRepository();

            entity.Item = itemRepository.ItemGetById(reader[FieldNames.ItemId].ToString());
            entity.Qty = Convert.ToDecimal(reader[FieldNames.Qty].ToString());
            entity.Voided = SqlMobileHelper.ToBool(reader[FieldNames.Voided]);

            // AreaId, VariantId and Barcode may be NULL. The DBNull checks leave AreaId unset and
            // keep whatever Variant and Barcode the loaded item already had.
            if (reader[FieldNames.AreaId] != DBNull.Value)
            {
                entity.AreaId = reader[FieldNames.AreaId].ToString();
            }

            if (reader[FieldNames.VariantId] != DBNull.Value)
            {
                // The variant and the barcode are assigned onto the Item object returned by
                // ItemGetById above.
                entity.Item.Variant = itemRepository.VariantGetById(reader[FieldNames.VariantId].ToString(), entity.Item.Id);
            }

            // The unit of measure is rebuilt from its code and its stored quantity per unit. For
            // example, a row with code BOX and 12 yields UnitOfMeasure("BOX", 12).
            entity.UnitOfMeasure = new UnitOfMeasure(reader[FieldNames.UnitOfMeasureCode].ToString(), Convert.ToDecimal(reader[FieldNames.QtyPerUnitOfMeasure].ToString()));

            if (reader[FieldNames.Barcode] != DBNull.Value)
            {
                entity.Item.Barcode = new Barcode(reader[FieldNames.Barcode].ToString());
            }

            return entity;
        }
    }
}
