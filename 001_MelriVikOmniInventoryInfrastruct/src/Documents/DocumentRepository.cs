/*
 * Stores inventory documents, a header row plus its line rows, in a local SQLite database and
 * reads them back, mapping rows through DocumentFactory and DocumentLineFactory. Every public
 * method opens its own connection from SqlMobileHelper.ConnectionString and wraps any failure in
 * an InventoryException carrying a method-specific error code. A save replaces the document:
 * inside one transaction it deletes the header and lines by id and inserts them again from the
 * object, and a delete removes both in the same way. The private delete and insert helpers run on
 * the connection and transaction handed to them, so the public methods own the order of steps and
 * the commit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using MelriVik.Omni.Domain.Services.Inventory.Documents;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents.SpecialCase;
using Mono.Data.Sqlite;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Documents
{
    public class DocumentRepository : IDocumentRepository
    {
        /// <summary>
        /// Command texts are fixed strings and every value reaches SQLite through a named
        /// parameter; SQLite matches table names case-insensitively, so the upper-case table name
        /// in the count query names the same table.
        /// </summary>
        static readonly string getDocumentsCommandText = "Select * From DocumentHeaderTable";
        static readonly string getDocumentCommandText = "Select * From DocumentHeaderTable Where DocumentId=@DocumentId";
        static readonly string getDocumentLinesCommandText = "Select * From DocumentLinesTable Where DocumentId=@DocumentId";
        static readonly string getNumberOfDocuments = "select count(*) from DOCUMENTHEADERTABLE";
        static readonly string deleteDocumentCommandText = "Delete From DocumentHeaderTable where DocumentId=@DocumentId";
        static readonly string deleteDocumentLinesCommandText = "Delete From DocumentLinesTable where DocumentId=@DocumentId";

        /// <summary>
        /// Header insert; its column list and the line insert below are the write side of the
        /// FieldNames read by the two factories, so a new column has to be added in both places.
        /// </summary>
        static readonly string insertDocumentHeaderCommandText =
            "Insert into DocumentHeaderTable (DocumentId, TransactionId,TransactionType,DocumentNumber,Terminal," +
            "InventoryLocation,TotalQty, QtyLeft,DocumentMember,DocumentMemberName,DocumentType,ExpectedDate," +
            "BlindTotalNumberOfRecounts,BlindRecountCounter,InputType,IsReceivePO,QuantityMethod,QuickScanQuantity, NumberOfLines) " +
            "values (@DocumentId,@TransactionId, @TransactionType, @DocumentNumber,@Terminal,@InventoryLocation, @TotalQty, @QtyLeft, @DocumentMember, " +
            "@DocumentMemberName, @DocumentType, @ExpectedDate, @BlindTotalNumberOfRecounts, @BlindRecountCounter, "+
            "@InputType, @IsReceivePO,@QuantityMethod,@QuickScanQuantity, @NumberOfLines)";

        static readonly string insertDocumentLineCommandText = "Insert into DocumentLinesTable (DocumentId, " +
                "DOCUMENTLINEID, Item, Qty, OutstandingQty, EnteredQty, Voided, UnitOfMeasure, UnitOfMeasureQty, " +
                "QuantityBase, OutstandingQuantityBase, Vendor, " +
                "DisplayOrder, LineInputMethod, ScanItemOnRecount, Barcode, VariantId, LINENUMBER, PURCHASENUMBERLINENUMBER) " +
                "values (@DocumentId, @DOCUMENTLINEID, @Item, @Qty, @OutstandingQty, @EnteredQty, "+
                "@Voided, @UnitOfMeasure, @UnitOfMeasureQty, @QuantityBase, @OutstandingQuantityBase, @Vendor, @DisplayOrder, @LineInputMethod, " +
                "@ScanItemOnRecount,@Barcode,@VariantId, @LINENUMBER, @PURCHASENUMBERLINENUMBER)";

        /// <summary>
        /// Loads every header row but never calls DocumentAddLines, so the returned documents carry
        /// no lines read from the lines table; an empty table yields an empty list.
        /// </summary>
        public List<Document> SavedDocumentsGetAll()
        {
            DocumentFactory builder = new DocumentFactory();
            List<Document> documents = new List<Document>();

            try
            {
                using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    conn.Open();
                    using (SqliteCommand cmd = new SqliteCommand(getDocumentsCommandText, conn))
                    {
                        SqliteDataReader reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            Document document = builder.BuildEntity(reader);                        
                            documents.Add(document);
                        }
                        reader.Close();
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from BuildEntity on a bad column value, drops the
                // documents read so far and surfaces as failedToGetSavedDocuments with the
                // original as the inner exception.
                throw new InventoryException(InventoryErrorCode.failedToGetSavedDocuments, ex);
            }
            return documents;
        }

        public Document DocumentGetById(string documentId)
        {
            DocumentFactory builder = new DocumentFactory();
            // Returned unchanged when no row has the id, so callers get an UnknownDocument rather
            // than null or an exception for a missing document.
            Document document = new UnknownDocument(string.Empty);

            try
            {
                using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    conn.Open();
                    using (SqliteCommand cmd = new SqliteCommand(getDocumentCommandText, conn))
                    {
                        cmd.Parameters.Add("@DocumentId", DbType.String).Value = documentId;

                        SqliteDataReader reader = cmd.ExecuteReader();
                        // Only the first matching row is used.
                        if (reader.Read())
                        {
                            document = builder.BuildEntity(reader);
                            // Lines are read on a second connection opened by DocumentAddLines
                            // while this reader is still open; a failure there arrives here as
                            // failedToLoadDocumentLines and is wrapped again as
                            // failedToGetDocument.
                            DocumentAddLines(document);                         
                        }
                        reader.Close();
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.failedToGetDocument, ex);
            }
            return document;
        }

        public int DocumentGetNumberOf()
        {
            int numberOfDocument = 0;

            try
            {
                using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    conn.Open();

                    using (SqliteCommand cmd = new SqliteCommand(getNumberOfDocuments, conn))
                    {
                        // Execute the command and cast to int
                        object count = cmd.ExecuteScalar();
                        // SQLite returns count(*) as a 64-bit integer, so it is converted to Int64
                        // first; the cast to int then narrows it, which keeps the value for counts
                        // up to int.MaxValue.
                        numberOfDocument = (int)Convert.ToInt64(count);
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.unableToLoadDocumentNumber, ex);
            }
            return numberOfDocument;
        }

        /// <summary>
        /// Appends to the document's existing DocumentLines list in the order the rows come back;
        /// it does not clear the list first, so calling it twice on one document adds the lines
        /// twice.
        /// </summary>
        void DocumentAddLines(Document document)
        {
            DocumentLineFactory builder = new DocumentLineFactory();

            try
            {
                using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    conn.Open();

                    using (SqliteCommand cmd = new SqliteCommand(getDocumentLinesCommandText, conn))
                    {
                        cmd.Parameters.Add("@DocumentId", DbType.String).Value = document.Id;
                        SqliteDataReader reader = cmd.ExecuteReader();

                        while (reader.Read())
                        {
                            document.DocumentLines.Add(builder.BuildEntity(reader));                           
                        }
                        reader.Close();
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.failedToLoadDocumentLines, ex);
            }
        }

        /// <summary>
        /// Replaces any stored copy of the document: the delete calls remove header and lines with
        /// this id, and the inserts write the header and then one row per line, all in one
        /// transaction so either the whole replacement is committed or none of it is. Saving a
        /// document that was never stored takes the same path, with deletes that match no rows.
        /// </summary>
        public void DocumentSave(Document document)
        {
           
            SqliteTransaction transaction = null;

            try
            {
                using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    conn.Open();

                    transaction = conn.BeginTransaction();
                    DocumentDeleteHeader(document.Id, conn, transaction);
                    DocumentDeleteLines(document.Id, conn, transaction);
                    // Inserting the header also sets document.NumberOfLines from the line count on
                    // the object passed in, and that change stays even if a later step fails and
                    // the transaction is not committed.
                    DocumentInsertHeader(document, conn, transaction);

                    foreach (DocumentLine line in document.DocumentLines)
                    {
                        DocumentInsertLine(document, line, conn, transaction);
                    }
                    transaction.Commit();
                    transaction.Dispose();
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                // Transaction is still null if opening the connection failed, and then there is
                // nothing to roll back. Otherwise the using block has already closed the
                // connection, which rolled the transaction back; disposing it releases it
                // without the error that Rollback on a closed connection throws.
                if (transaction != null)
                {
                    transaction.Dispose();
                }
                // Errors from the helpers are already InventoryExceptions with their own codes;
                // they end up as the inner exception of this failedToSaveDocument.
                throw new InventoryException(InventoryErrorCode.failedToSaveDocument, ex);
            }
        }

        /// <summary>
        /// Removes the header and all lines for the id in one transaction; an id with no rows
        /// deletes nothing and still commits without error.
        /// </summary>
        public void DocumentDelete(string docId)
        {
            SqliteTransaction transaction = null;

            try
            {
                using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    conn.Open();
                    transaction = conn.BeginTransaction();
                    DocumentDeleteHeader(docId, conn, transaction);
                    DocumentDeleteLines(docId, conn, transaction);
                    transaction.Commit();
                    transaction.Dispose();
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                // As in DocumentSave, closing the connection rolled the transaction back.
                if (transaction != null)
                {
                    transaction.Dispose();
                }
                throw new InventoryException(InventoryErrorCode.failedToDeleteDocument, ex);
            }
        }

        /// <summary>
        /// Deletes the header row by id on the given connection; the transaction is optional, and
        /// without one the command runs outside any explicit transaction, though both callers in
        /// this class pass one.
        /// </summary>
        void DocumentDeleteHeader(string documentID, SqliteConnection conn, SqliteTransaction transaction = null)
        {
            try
            {
                SqliteCommand cmd = new SqliteCommand();
                cmd.Connection = conn;
                if (transaction != null)
                {
                    cmd.Transaction = transaction;
                }
                cmd.CommandText = deleteDocumentCommandText;
                cmd.Parameters.Add("@DocumentId", DbType.String).Value = documentID;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.unableToDeleteDocumentHeader, ex);
            }
        }

        /// <summary>
        /// Same pattern as DocumentDeleteHeader, applied to every line row carrying the document
        /// id.
        /// </summary>
        void DocumentDeleteLines(string documentID, SqliteConnection conn, SqliteTransaction transaction = null)
        {
            try
            {
                SqliteCommand cmd = new SqliteCommand();
                cmd.Connection = conn;
                if (transaction != null)
                {
                    cmd.Transaction = transaction;
                }
                cmd.CommandText = deleteDocumentLinesCommandText;
                cmd.Parameters.Add("@DocumentId", DbType.String).Value = documentID;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.unableToDeleteDocumentLines, ex);
            }
        }

        /// <summary>
        /// Writes one header row from the document; Terminal and InventoryLocation.Location must be
        /// non-null since only their Id values are stored, and DocumentFactory rebuilds both from
        /// those ids alone.
        /// </summary>
        void DocumentInsertHeader(Document document, SqliteConnection conn, SqliteTransaction transaction = null)
        {
            try
            {
                SqliteCommand cmd = new SqliteCommand();
                cmd.Connection = conn;
                if (transaction != null)
                {
                    cmd.Transaction = transaction;
                }
                cmd.CommandText = insertDocumentHeaderCommandText;

                cmd.Parameters.Add("@DocumentId", DbType.String).Value = document.Id;
                cmd.Parameters.Add("@TransactionId", DbType.String).Value = document.TransactionId;
                cmd.Parameters.Add("@TransactionType", DbType.String).Value = document.TransactionType;
                cmd.Parameters.Add("@DocumentNumber", DbType.String).Value = document.DocumentNumber;
                cmd.Parameters.Add("@Terminal", DbType.String).Value = document.Terminal.Id;
                cmd.Parameters.Add("@InventoryLocation", DbType.String).Value = document.InventoryLocation.Location.Id;
                cmd.Parameters.Add("@TotalQty", DbType.Decimal).Value = document.TotalQty;
                cmd.Parameters.Add("@QtyLeft", DbType.Decimal).Value = document.QtyLeft;
                cmd.Parameters.Add("@DocumentMember", DbType.String).Value = document.DocumentMember;
                cmd.Parameters.Add("@DocumentMemberName", DbType.String).Value = document.DocumentMemberName;
                cmd.Parameters.Add("@DocumentType", DbType.String).Value = document.DocumentType;
                if (!document.ExpectedDate.HasValue)
                {
                    cmd.Parameters.Add("@ExpectedDate", DbType.String).Value = DBNull.Value;
                }
                else
                {
                    // Written as invariant-culture text so that DocumentFactory's
                    // invariant-culture parse reads the same value back; a missing date is stored
                    // as NULL, which the factory maps back to null.
                    cmd.Parameters.Add("@ExpectedDate", DbType.String).Value = Convert.ToString(document.ExpectedDate.Value, CultureInfo.InvariantCulture);
                }
                cmd.Parameters.Add("@BlindTotalNumberOfRecounts", DbType.Int32).Value = document.BlindTotalNumberOfRecounts;
                cmd.Parameters.Add("@BlindRecountCounter", DbType.Int32).Value = document.BlindRecountCounter;

                // The two enums are stored as their integer values, InputType through the Int32
                // parameter and QuantityMethod as the text of its integer, which the factory
                // parses back with Convert.ToInt32; IsReceivePO becomes 1 or 0.
                cmd.Parameters.Add("@InputType", DbType.Int32).Value = document.InputType;
                cmd.Parameters.Add("@IsReceivePO", DbType.Int32).Value = document.IsReceivePO ? 1 : 0;
                cmd.Parameters.Add("@QuantityMethod", DbType.String).Value = Convert.ToInt32(document.QuantityMethod).ToString();

                // The count is taken from the lines being saved, so a document with three lines
                // stores 3 whatever NumberOfLines held before. Parameters are matched by name, so
                // adding them in a different order from the column list has no effect.
                document.NumberOfLines = document.DocumentLines.Count;
                cmd.Parameters.Add("@NumberOfLines", DbType.Decimal).Value = document.NumberOfLines;
                cmd.Parameters.Add("@QuickScanQuantity", DbType.Decimal).Value = document.QuickScanQty;

                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.unableToInsertDocumentHeader, ex);
            }
        }

        /// <summary>
        /// Writes one line row; line.Item, line.UnitOfMeasure and line.Vendor must be non-null
        /// because their Id values are read without checks.
        /// </summary>
        private void DocumentInsertLine(Document document, DocumentLine line, SqliteConnection conn, SqliteTransaction transaction = null)
        {
            try
            {
                SqliteCommand cmd = new SqliteCommand();
                cmd.Connection = conn;
                if (transaction != null)
                {
                    cmd.Transaction = transaction;
                }
                cmd.CommandText = insertDocumentLineCommandText;
                cmd.Parameters.Add("@DocumentId", DbType.String).Value = document.Id;
                cmd.Parameters.Add("@DOCUMENTLINEID", DbType.String).Value = line.Id;
                cmd.Parameters.Add("@Item", DbType.String).Value = line.Item.Id;
                cmd.Parameters.Add("@Qty", DbType.Decimal).Value = line.Qty;
                cmd.Parameters.Add("@OutstandingQty", DbType.Decimal).Value = line.OutstandingQty;
                cmd.Parameters.Add("@EnteredQty", DbType.Decimal).Value = line.EnteredQty;
                // Voided is stored as 1 or 0 through Convert.ToInt32 on the bool.
                cmd.Parameters.Add("@Voided", DbType.Int32).Value = Convert.ToInt32(line.Voided);
                cmd.Parameters.Add("@UnitOfMeasure", DbType.String).Value = line.UnitOfMeasure.Id;
                cmd.Parameters.Add("@UnitOfMeasureQty", DbType.Decimal).Value = line.UnitOfMeasure.QtyPerUom;
                cmd.Parameters.Add("@QuantityBase", DbType.Decimal).Value = line.QuantityBase;
                cmd.Parameters.Add("@OutstandingQuantityBase", DbType.Decimal).Value = line.OutstandingQtyBase;
                cmd.Parameters.Add("@Vendor", DbType.String).Value = line.Vendor.Id;
                cmd.Parameters.Add("@DisplayOrder", DbType.Int32).Value = line.DisplayOrder;
                cmd.Parameters.Add("@LineInputMethod", DbType.Int32).Value = line.InputMethod;
                cmd.Parameters.Add("@ScanItemOnRecount", DbType.Int32).Value = line.ScanItemOnRecount;

                // A missing barcode or variant is stored as NULL, which is what
                // DocumentLineFactory tests with DBNull before overlaying them on the loaded item.
                if (line.Item.Barcode == null)
                {
                    cmd.Parameters.Add("@Barcode", DbType.String).Value = DBNull.Value;
                }
                else
                {
                    cmd.Parameters.Add("@Barcode", DbType.String).Value = line.Item.Barcode.Id;
                }

                if (line.Item.Variant == null)
                {
                    cmd.Parameters.Add("@VariantId", DbType.String).Value = DBNull.Value;
                }
                else
                {
                    cmd.Parameters.Add("@VariantId", DbType.String).Value = line.Item.Variant.Id;
                }
                cmd.Parameters.Add("@LINENUMBER", DbType.String).Value = line.LineNumber;
                cmd.Parameters.Add("@PURCHASENUMBERLINENUMBER", DbType.String).Value = line.PurchaseNumberLineNumber;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.unableToInsertDocumentLines, ex);
            }
        }
    }
}
