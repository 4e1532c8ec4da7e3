/*
 * Loads every barcode mask, with its segments, from the SQLite database. One connection is opened
 * and two commands are prepared on it. For each row of the mask table, the segment query is run
 * again with that mask's id bound, while the mask reader is still open. The segments are appended
 * to the mask before it is added to the result. Any failure, including one raised while a factory
 * maps a row, is wrapped in an InventoryException with the GetBarcodeFailed code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MelriVik.Omni.Domain.DataModel.Base.Retail;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.Services.Inventory.Items;
using Mono.Data.Sqlite;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items
{
    public class BarcodeMaskRepository : IBarcodeMaskRepository
    {
        private static readonly string getBarcodeMasks = "Select * From BarcodeMaskTable";
        private static readonly string getBarcodeMaskSegmentsByMaskId = "Select * From BarcodeMaskSegmentTable where Mask_Id = @MaskId";

        /// <summary>
        /// An empty mask table gives an empty list, and a mask with no segment rows keeps an empty
        /// Segments collection.
        /// </summary>
        public List<BarcodeMask> GetAll()
        {
            List<BarcodeMask> list = new List<BarcodeMask>();
            BarcodeMaskFactory factory = new BarcodeMaskFactory();
            try
            {
                using (IDbConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    conn.Open();
                    using (SqliteCommand barcodeMasksCommand = new SqliteCommand(getBarcodeMasks, (SqliteConnection)conn))
                    using (SqliteCommand barcodeMaskSegmentsByMaskIdCommand = new SqliteCommand(getBarcodeMaskSegmentsByMaskId, (SqliteConnection)conn))
                    {
                        // The parameter is created once, typed Int32, and reused for every mask;
                        // only its value changes inside the loop.
                        barcodeMaskSegmentsByMaskIdCommand.Parameters.Add("MaskId", DbType.Int32);
                        IDataReader barcodeMasksReader = barcodeMasksCommand.ExecuteReader();
                        while (barcodeMasksReader.Read())
                        {
                            BarcodeMask barcodeMask = factory.BuildMaskEntity(barcodeMasksReader);
                            // The Id is the string that BuildMaskEntity read from the ID column.
                            barcodeMaskSegmentsByMaskIdCommand.Parameters[0].Value = barcodeMask.Id;
                            IDataReader barcodeMaskSegmentReader = barcodeMaskSegmentsByMaskIdCommand.ExecuteReader();
                            while (barcodeMaskSegmentReader.Read())
                            {
                                barcodeMask.Segments.Add(factory.BuildMaskSegmentEntity(barcodeMaskSegmentReader));
                            }
                            list.Add(barcodeMask);
                            // The segment reader is closed after each mask so that the same
                            // command can be executed again for the next mask.
                            barcodeMaskSegmentReader.Close();
                        }
                        barcodeMasksReader.Close();
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.GetBarcodeFailed, ex);
            }

            return list;
        }
    }
}
