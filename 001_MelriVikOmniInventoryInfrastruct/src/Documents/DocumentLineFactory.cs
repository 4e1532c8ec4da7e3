/*
 * Turns one row of the document lines table into a DocumentLine, loading the line's item, vendor
 * and, when present, variant through an ItemRepository and then overlaying the per-line barcode
 * and variant onto that item. The column names mirror the line insert in DocumentRepository, whose
 * DBNull writes for barcode and variant are what the checks below test for.
 */
using System;
using System.Data;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents;
using MelriVik.Omni.Domain.DataModel.Base.Retail;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Documents
{
    class DocumentLineFactory
    {
        internal static class FieldNames
        {
            public const string DocumentId = "DocumentId";
            public const string DocumentLineId = "DOCUMENTLINEID";
            public const string Item = "Item";
            public const string Qty = "Qty";
            public const string OutstandingQty = "OutstandingQty";
            public const string EnteredQty = "EnteredQty";
            public const string Voided = "Voided";
            public const string UnitOfMeasure = "UnitOfMeasure";
            public const string UnitOfMeasureQty = "UnitOfMeasureQty";
            public const string QuantityBase = "QuantityBase";
            public const string OutstandingQuantityBase = "OutstandingQuantityBase";
            public const string Vendor = "Vendor";
            public const string DisplayOrder = "DisplayOrder";
            public const string LineInputMethod = "LineInputMethod";
            public const string ScanItemOnRecount = "ScanItemOnRecount";
            public const string Barcode = "Barcode";           
            public const string VariantId = "VariantId";
            public const string LineNumber = "LINENUMBER";
            public const string PurchaseNumberLineNumber = "PURCHASENUMBERLINENUMBER";
        }

        public DocumentLine BuildEntity(IDataReader reader)
        {
            // A new repository is created for each line built, and each line makes up to three
            // lookups through it: item, vendor and variant.
            ItemRepository repo = new ItemRepository();
            // Voided and ScanItemOnRecount go through SqlMobileHelper.ToBool because the insert
            // writes them as integers; the unit of measure is rebuilt from its id and its quantity
            // per unit.
            DocumentLine line = new DocumentLine(reader[FieldNames.DocumentLineId].ToString())
            {
                Item = repo.ItemGetById(reader[FieldNames.Item].ToString()),
                Qty = Convert.ToDecimal(reader[FieldNames.Qty].ToString()),
                OutstandingQty = Convert.ToDecimal(reader[FieldNames.OutstandingQty].ToString()),
                EnteredQty = Convert.ToDecimal(reader[FieldNames.EnteredQty].ToString()),
                Voided = SqlMobileHelper.ToBool(reader[FieldNames.Voided]),
                QuantityBase = Convert.ToDecimal(reader[FieldNames.QuantityBase].ToString()),
                OutstandingQtyBase = Convert.ToDecimal(reader[FieldNames.OutstandingQuantityBase].ToString()),
                Vendor = repo.VendorGetById(reader[FieldNames.Vendor].ToString()),
                DisplayOrder = Convert.ToInt32(reader[FieldNames.DisplayOrder].ToString()),
                InputMethod = (DocumentLineInputMethod)Convert.ToInt32(reader[FieldNames.LineInputMethod].ToString()),
                ScanItemOnRecount = SqlMobileHelper.ToBool(reader[FieldNames.ScanItemOnRecount]),
                UnitOfMeasure = new UnitOfMeasure(reader[FieldNames.UnitOfMeasure].ToString(), Convert.ToDecimal(reader[FieldNames.UnitOfMeasureQty].ToString()))
            };

            // This step and the next write onto line.Item, so they must follow the initializer
            // that sets Item; a barcode stored with the line replaces the item's own, and a DBNull
            // column leaves the item as loaded.
            if (reader[FieldNames.Barcode] != DBNull.Value)
            {
                line.Item.Barcode = new Barcode(reader[FieldNames.Barcode].ToString());
            }

            if (reader[FieldNames.VariantId] != DBNull.Value)
            {
                // The variant is looked up by its own id together with the id of the item it
                // belongs to.
                line.Item.Variant = repo.VariantGetById(reader[FieldNames.VariantId].ToString(), line.Item.Id);
            }

            // Line numbers are kept as text; a NULL column becomes an empty string.
            line.LineNumber = reader[FieldNames.LineNumber].ToString();
            line.PurchaseNumberLineNumber = reader[FieldNames.PurchaseNumberLineNumber].ToString();
            return line;
        }
    }
}
