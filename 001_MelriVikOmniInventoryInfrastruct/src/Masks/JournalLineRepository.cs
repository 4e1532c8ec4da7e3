/*
 * Persists the lines of a mask's journal in the SQLite JournalLinesTable, keyed by mask id and
 * line number. Callers can read all lines of a mask, with each row expanded by JournalLineFactory,
 * which also loads item data. They can also count the lines, insert a line, update its quantity
 * and unit, delete one line or clear every line of a mask. Each method opens and closes its own
 * connection and runs a single statement, so the calls share no state beyond the database.
 * Failures are rethrown as InventoryException with an operation-specific error code and the
 * original exception inside.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks;
using MelriVik.Omni.Domain.Services.Inventory.Masks;
using Mono.Data.Sqlite;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Masks
{
    public class JournalLineRepository : IJournalLineRepository
    {
        /// <summary>
        /// Selects every column because JournalLineFactory reads the line, item, area, variant,
        /// unit and barcode fields by name.
        /// </summary>
        private static readonly string getJournalLinesCommandText = "Select * From JournalLinesTable where MaskId=@MaskId";
        /// <summary>
        /// Counts all rows of the mask, voided ones included, because the statement has no Voided
        /// condition.
        /// </summary>
        private static readonly string getJournalLineCountCommandText = "Select Count(*) From JournalLinesTable where MaskId=@MaskId";
        private static readonly string insertJournalLineCommandText = "Insert into JournalLinesTable (MaskId, LineNum, ItemId, Qty, AreaId, VariantId, Voided, UnitOfMeasureCode, QtyPerUnitOfMeasure, Barcode) values (@MaskId, @LineNum, @ItemId, @Qty, @AreaId, @VariantId, @Voided, @UnitOfMeasureCode, @QtyPerUnitOfMeasure, @Barcode)";
        /// <summary>
        /// Changes only the quantity and the unit code; QtyPerUnitOfMeasure, area, barcode and the
        /// voided flag keep the values they were saved with.
        /// </summary>
        private static readonly string updateJournalLineCommandText = "Update JournalLinesTable Set Qty=@Qty,UnitOfMeasureCode= @UnitOfMeasureCode Where MaskId=@MaskId and LineNum=@LineNum ";
        /// <summary>
        /// Chosen when the line's item has a variant. Because of the extra VariantId condition, no
        /// row changes if the stored variant differs from the line's current one.
        /// </summary>
        private static readonly string updateJournalLineCommandTextWithVariant = "Update JournalLinesTable Set Qty=@Qty,UnitOfMeasureCode= @UnitOfMeasureCode Where MaskId=@MaskId and LineNum=@LineNum and VariantId=@VariantId ";
        /// <summary>
        /// Removes every line of the mask, regardless of line number or voided state.
        /// </summary>
        private static readonly string deleteJournalLinesCommandText = "Delete From JournalLinesTable where MaskId=@MaskId";
        private static readonly string deleteJournalLineCommandText = "Delete From JournalLinesTable Where MaskId=@MaskId and LineNum=@LineNum";

        public List<JournalLine> JournalLinesGetByMaskId(string maskId)
        {
            JournalLineFactory factory = new JournalLineFactory();
            List<JournalLine> collection = new List<JournalLine>();

            try
            {
                using (SqliteConnection connection = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    connection.Open();
                    using (SqliteCommand command = new SqliteCommand(JournalLineRepository.getJournalLinesCommandText, connection))
                    {
                        command.Parameters.Add("@MaskId", DbType.String).Value = maskId;
                        SqliteDataReader reader = command.ExecuteReader();
                        // Lines come back in whatever order SQLite returns them because the query
                        // has no ORDER BY. An unknown mask id gives an empty list.
                        while (reader.Read())
                        {
                            JournalLine item = factory.BuildEntity(reader);
                            collection.Add(item);
                        }
                        reader.Close();
                    }
                    connection.Close();
                }
            }
            catch (Exception x)
            {
                throw new InventoryException(InventoryErrorCode.ErrorRetrievingJournalLineFromDatabase, x);
            }

            return collection;
        }

        public int JournalLinesGetCount(string maskId)
        {
            int count = 0;

            try
            {
                using (SqliteConnection connection = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    connection.Open();
                    using (SqliteCommand command = new SqliteCommand(JournalLineRepository.getJournalLineCountCommandText, connection))
                    {
                        command.Parameters.Add("@MaskId", DbType.String).Value = maskId;
                        command.Parameters.Add("@Voided", DbType.Int32).Value = Convert.ToInt32(false);
                        // ExecuteScalar's boxed count is converted through Int64 and then narrowed
                        // to int. A mask with no lines yields 0.
                        count = (int)Convert.ToInt64(command.ExecuteScalar());
                    }
                    connection.Close();
                }
            }
            catch (Exception x)
            {
                throw new InventoryException(InventoryErrorCode.ErrorRetrievingJournalLinesCountFromDatabase, x);
            }

            return count;
        }

        public void JournalLineSave(JournalLine journalLine, string maskId)
        {
            try
            {
                using (SqliteConnection connection = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    connection.Open();
                    using (SqliteCommand command = new SqliteCommand(JournalLineRepository.insertJournalLineCommandText, connection))
                    {
                        command.Parameters.Add("@MaskId", DbType.String).Value = maskId;
                        // The line id is a string on the entity but is stored as an integer. For
                        // example, "7" becomes 7, while "A7" makes Convert.ToInt32 throw and the
                        // save is reported as ErrorSavingJournalLineFromDatabase.
                        command.Parameters.Add("@LineNum", DbType.Int32).Value = Convert.ToInt32(journalLine.Id);
                        command.Parameters.Add("@ItemId", DbType.String).Value = journalLine.Item.Id;
                        command.Parameters.Add("@Qty", DbType.Decimal).Value = journalLine.Qty;
                        // A line without a variant or barcode stores NULL, which
                        // JournalLineFactory detects with its DBNull checks when the line is read
                        // back.
                        if (journalLine.Item.Variant == null)
                        {
                            command.Parameters.Add("@VariantId", DbType.String).Value = DBNull.Value;
                        }
                        else
                        {
                            command.Parameters.Add("@VariantId", DbType.String).Value = journalLine.Item.Variant.Id;
                        }
                        command.Parameters.Add("@AreaId", DbType.String).Value = journalLine.AreaId;
                        // The voided flag is stored as 0 or 1.
                        command.Parameters.Add("@Voided", DbType.Int32).Value = Convert.ToInt32(journalLine.Voided);
                        command.Parameters.Add("@UnitOfMeasureCode", DbType.String).Value = journalLine.UnitOfMeasure.Id;
                        // The quantity per unit of measure is saved with the line so that
                        // JournalLineFactory can rebuild the unit from this row alone.
                        command.Parameters.Add("@QtyPerUnitOfMeasure", DbType.Decimal).Value = journalLine.UnitOfMeasure.QtyPerUom;
                        if (journalLine.Item.Barcode == null)
                        {
                            command.Parameters.Add("@Barcode", DbType.String).Value = DBNull.Value;
                        }
                        else
                        {
                            command.Parameters.Add("@Barcode", DbType.String).Value = journalLine.Item.Barcode.Id;
                        }

                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                } 
            }
            catch (Exception x)
            {
                throw new InventoryException(InventoryErrorCode.ErrorSavingJournalLineFromDatabase, x);
            }
        }

        public void JournalLineUpdate(JournalLine journalLine, string maskId)
        {
            try
            {
                using (SqliteConnection connection = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    connection.Open();
                    String stmt = string.Empty;

                    // The statement is chosen by whether the item has a variant, and the same test
                    // below decides whether @VariantId carries an id or NULL.
                    if (journalLine.Item.Variant == null)
                        stmt = updateJournalLineCommandText;
                    else
                        stmt = updateJournalLineCommandTextWithVariant;

                    using (SqliteCommand command = new SqliteCommand(stmt, connection))
                    {
                        command.Parameters.Add("@MaskId", DbType.String).Value = maskId;
                        command.Parameters.Add("@LineNum", DbType.Int32).Value = Convert.ToInt32(journalLine.Id);
                        command.Parameters.Add("@Qty", DbType.Decimal).Value = journalLine.Qty;
                        command.Parameters.Add("@UnitOfMeasureCode", DbType.String).Value = journalLine.UnitOfMeasure.Id;

                        if (journalLine.Item.Variant == null)
                        {
                            command.Parameters.Add("@VariantId", DbType.String).Value = DBNull.Value;
                        }
                        else
                        {
                            command.Parameters.Add("@VariantId", DbType.String).Value = journalLine.Item.Variant.Id;
                        }

                        // If no row matches the mask, the line number and, when given, the
                        // variant, the update changes nothing and raises no error.
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                } 
            }
            catch (Exception x)
            {
                throw new InventoryException(InventoryErrorCode.ErrorUpdatingJournalLineFromDatabase, x);
            }
        }

        public void JournalLineDelete(JournalLine journalLine, string maskId)
        {
            try
            {
                using (SqliteConnection connection = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    connection.Open();
                    using (SqliteCommand command = new SqliteCommand(deleteJournalLineCommandText, connection))
                    {
                        command.Parameters.Add("@MaskId", DbType.String).Value = maskId;
                        // Only the mask id and the line number identify the row, so the line's
                        // item and variant are not consulted.
                        command.Parameters.Add("@LineNum", DbType.Int32).Value = Convert.ToInt32(journalLine.Id);
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                } 
            }
            catch (Exception x)
            {
                throw new InventoryException(InventoryErrorCode.ErrorDeletingJournalLineFromDatabase, x);
            }
        }

        public void JournalLinesDeleteAll(string maskId)
        {
            try
            {
                using (SqliteConnection connection = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    connection.Open();
                    using (SqliteCommand command = new SqliteCommand(deleteJournalLinesCommandText, connection))
                    {
                        command.Parameters.Add("@MaskId", DbType.String).Value = maskId;
                        // Clearing a mask that has no lines is not an error; the statement simply
                        // affects no rows.
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                } 
            }
            catch (Exception x)
            {
                throw new InventoryException(InventoryErrorCode.ErrorDeletingJournalLinesFromDatabase, x);
            }
        }
    }
}
