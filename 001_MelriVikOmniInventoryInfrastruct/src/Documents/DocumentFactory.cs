/*
 * Turns one row of the document header table into a Document, reading each column by the names in
 * FieldNames and converting text to numbers, dates and enums. It is the read side of the header
 * insert in DocumentRepository, so each name here has to match a column written there.
 * DocumentRepository creates one per query and calls BuildEntity once per row while its reader is
 * positioned on that row.
 */
using System;
using System.Data;
using System.Globalization;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents;
using MelriVik.Omni.Domain.DataModel.Base.Setup;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents.SpecialCase;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Documents
{
    class DocumentFactory
    {
        /// <summary>
        /// Column names looked up on the reader; renaming one here without changing the table and
        /// the insert makes the indexer fail for that column.
        /// </summary>
        internal static class FieldNames
        {
            public const string Id = "DocumentId";
            public const string TransactionId = "TransactionId";
            public const string TransactionType = "TransactionType";
            public const string DocumentNumber = "DocumentNumber";
            public const string Terminal = "Terminal";
            public const string InventoryLocation = "InventoryLocation";
            public const string TotalQty = "TotalQty";
            public const string QtyLeft = "QtyLeft";
            public const string DocumentMember = "DocumentMember";
            public const string DocumentMemberName = "DocumentMemberName";
            public const string DocumentType = "DocumentType";
            public const string ExpectedDate = "ExpectedDate";
            public const string BlindTotalNumberOfRecounts = "BlindTotalNumberOfRecounts";
            public const string BlindRecountCounter = "BlindRecountCounter";
            public const string InputType = "InputType";
            public const string IsReceivePO = "IsReceivePO";
            public const string QuantityMethod = "QuantityMethod";
            public const string QuickScanQuantity = "QuickScanQuantity";
            public const string NumberOfLines = "NumberOfLines";
        }

        public Document BuildEntity(IDataReader reader)
        {
            // Most columns pass through ToString, so a NULL column becomes an empty string; the
            // string fields keep that, while the numeric conversions below reject it with a
            // FormatException. The location column holds one store id, and both stores of the
            // InventoryLocation are built from it with type Store.
            Document doc = new Document(reader[FieldNames.Id].ToString())
            {
                TransactionId = reader[FieldNames.TransactionId].ToString(),
                TransactionType = reader[FieldNames.TransactionType].ToString(),
                DocumentNumber = reader[FieldNames.DocumentNumber].ToString(),
                Terminal = new Terminal(reader[FieldNames.Terminal].ToString()),
                InventoryLocation = new InventoryLocation(new Store(reader[FieldNames.InventoryLocation].ToString()), new Store(reader[FieldNames.InventoryLocation].ToString()), InventoryLocationType.Store),
                TotalQty = Convert.ToDecimal(reader[FieldNames.TotalQty].ToString()),
                QtyLeft = Convert.ToDecimal(reader[FieldNames.QtyLeft].ToString()),
                DocumentMember = reader[FieldNames.DocumentMember].ToString(),
                DocumentMemberName = reader[FieldNames.DocumentMemberName].ToString(),
                DocumentType = reader[FieldNames.DocumentType].ToString()
            };

            // The expected date is stored as invariant-culture text, and a NULL column reads back
            // as an empty string, which is mapped to a null date rather than parsed.
            string expDate = reader[FieldNames.ExpectedDate].ToString();
            if (string.IsNullOrEmpty(expDate))
            {
                doc.ExpectedDate = null;
            }
            else
            {
                doc.ExpectedDate = Convert.ToDateTime(expDate, CultureInfo.InvariantCulture);
            }

            doc.BlindTotalNumberOfRecounts = Convert.ToInt32(reader[FieldNames.BlindTotalNumberOfRecounts].ToString());
            doc.BlindRecountCounter = Convert.ToInt32(reader[FieldNames.BlindRecountCounter].ToString());

            // InputType and QuantityMethod hold the integer value of their enum; the cast accepts
            // any integer, including ones with no named member.
            doc.InputType = (DocumentInputType)Convert.ToInt32(reader[FieldNames.InputType].ToString());
            // A Receiving input type, or the stored flag that the document was saved with.
            doc.IsReceivePO = Convert.ToInt32(reader[FieldNames.InputType].ToString()) == (int)DocumentInputType.Receiving
                || Convert.ToInt32(reader[FieldNames.IsReceivePO].ToString()) == 1;

            doc.QuantityMethod = (DocumentQuantityMethod)Convert.ToInt32(reader[FieldNames.QuantityMethod].ToString());
            doc.QuickScanQty = Convert.ToDecimal(reader[FieldNames.QuickScanQuantity].ToString());

            // Unlike the other columns this one is converted straight from the column value, so a
            // DBNull here raises an InvalidCastException instead of a FormatException.
            doc.NumberOfLines = Convert.ToDecimal(reader[FieldNames.NumberOfLines]);
            return doc;
        }
    }
}
