/*
 * Reads staff, store and terminal setup rows from StaffTable, StoreTable and TerminalTable,
 * building domain objects through StaffFactory, StoreFactory and TerminalFactory. Each method
 * opens its own connection from SQLHelper.ConnectionString, runs one SELECT and closes it before
 * returning, so calls share no connection state. Single-row lookups return an Unknown placeholder
 * instead of null when nothing matches, and list reads return an empty list for an empty table.
 * Any exception, including a failed open, is rethrown as an InventoryException with a
 * method-specific error code.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using SQLHelper = Mobile.Utilities.SqlMobileHelper;
using MelriVik.Omni.Domain.DataModel.Base.Setup;
using MelriVik.Omni.Domain.DataModel.Base.Setup.SpecialCase;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.Services.Inventory.Terminals;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Terminals
{
    public class TerminalRepository : ITerminalRepository
    {
        /// <summary>
        /// Single-row queries bind the id through a named parameter rather than building it into
        /// the SQL text.
        /// </summary>
        static readonly string getStaffCommandText = " Select * From StaffTable"
                                                    + " Where StaffId=@StaffId";

        /// <summary>
        /// No WHERE and no ORDER BY, so GetStaffNames gets every row in whatever order SQLite
        /// returns them.
        /// </summary>
        static readonly string getAllStaffCommandText = " Select * From StaffTable";

        static readonly string getStoreCommandText = " Select * From StoreTable"
                                                   + " Where StoreId=@StoreId";

        static readonly string getTerminalCommandText = " Select * From TerminalTable"
                                                      + " Where TerminalId=@TerminalId";

        /// <summary>
        /// Unfiltered and unordered, like the staff list query.
        /// </summary>
        static readonly string getStoresCommandText = " Select * From StoreTable"; 

        #region Implementation of ITerminalRepository

        /// <summary>
        /// Returns the fully detailed staff member including its Store, so a match costs a second
        /// query inside StaffFactory.
        /// </summary>
        public Staff StaffGetById(string staffId)
        {           
            var factory = new StaffFactory();
            // Returned when no row has this StaffId; callers can tell it apart by its UnknownStaff
            // type rather than checking for null.
            Staff staff = new UnknownStaff("Unknown"); 

            try
            {
                using (var conn = new SqliteConnection(SQLHelper.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SqliteCommand(getStaffCommandText, conn))
                    {
                        cmd.Parameters.Add("@StaffId", System.Data.DbType.String).Value = staffId;  
                        var reader = cmd.ExecuteReader();

                        // Only the first row is used; any further rows with the same StaffId are
                        // ignored.
                        if (reader.Read())
                        {
                            staff = factory.BuildEntity(reader, true);
                        }
                        reader.Close();
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.StaffGetById, ex);
            }

            return staff;
        }

        /// <summary>
        /// Returns every staff row built without detail, so only the id and FirstName are filled
        /// and no store lookups run.
        /// </summary>
        public List<Staff> GetStaffNames()
        {
            var factory = new StaffFactory();
            var staffList = new List<Staff>();

            try
            {
                using (SqliteConnection conn = new SqliteConnection(SQLHelper.ConnectionString))
                {
                    conn.Open();
                    using (SqliteCommand cmd = new SqliteCommand(getAllStaffCommandText, conn))
                    {
                         SqliteDataReader reader = cmd.ExecuteReader();

                        // One Staff per row, reusing the same factory for the whole loop.
                        while (reader.Read())
                        {
                            Staff staff = factory.BuildEntity(reader, false);
                            staffList.Add(staff);
                        }
                        reader.Close();
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.StaffGetAll, ex);
            }
            return staffList;
        }

        /// <summary>
        /// Also called from StaffFactory for each detailed staff read, so failures there surface as
        /// StoreGetById errors.
        /// </summary>
        public Store StoreGetById(string storeId)
        {
            var factory = new StoreFactory();
            // Returned when no row has this StoreId, so callers never receive null.
            Store store = new UnknownStore("Unknown");
            try
            {
                using (SqliteConnection conn = new SqliteConnection(SQLHelper.ConnectionString))
                {
                    conn.Open();
                    using (SqliteCommand cmd = new SqliteCommand(getStoreCommandText, conn))
                    {
                        cmd.Parameters.Add("@StoreId", System.Data.DbType.String).Value = storeId;
                        SqliteDataReader reader = cmd.ExecuteReader();

                        if (reader.Read())
                        {
                            // Only the first matching row is turned into a Store.
                            store = factory.BuildEntity(reader);
                        }
                        reader.Close();
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.StoreGetById, ex);
            }

            return store;
        }

        /// <summary>
        /// Looks up one terminal by id; its numpad flag and license key come from TerminalFactory.
        /// </summary>
        public Terminal TerminalGetById(string terminalId)
        {
            var factory = new TerminalFactory();
            // Returned when no row has this TerminalId.
            Terminal terminal = new UnknownTerminal("Unknown");
            try
            {
                using (SqliteConnection conn = new SqliteConnection(SQLHelper.ConnectionString))
                {
                    conn.Open();
                    using (SqliteCommand cmd = new SqliteCommand(getTerminalCommandText, conn))
                    {
                        cmd.Parameters.Add("@TerminalId", System.Data.DbType.String).Value = terminalId;
                        SqliteDataReader reader = cmd.ExecuteReader();

                        if (reader.Read())
                        {
                            terminal = factory.BuildEntity(reader);
                        }
                        reader.Close();
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                // Wraps the failure like the other methods, only through a local variable before
                // throwing.
                var retEx = new InventoryException(InventoryErrorCode.TerminalGetById, ex);
                throw retEx;
            }

            return terminal;
        }

        /// <summary>
        /// Returns all stores built from StoreTable in unspecified order; an empty table gives an
        /// empty list, never null.
        /// </summary>
        public List<Store> StoresGetAll()
        {
            var factory = new StoreFactory();
            var storeList = new List<Store>();

            try
            {
                using (SqliteConnection conn = new SqliteConnection(SQLHelper.ConnectionString))
                {
                    conn.Open();
                    using (SqliteCommand cmd = new SqliteCommand(getStoresCommandText, conn))
                    {
                        SqliteDataReader reader = cmd.ExecuteReader();

                        while (reader.Read())
                        {
                            // Each row becomes a Store through the same StoreFactory used for
                            // single lookups, so only id and Description are filled.
                            Store store = factory.BuildEntity(reader);
                            storeList.Add(store);
                        }
                        reader.Close();
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.StoreGetAll, ex);
            }
            return storeList;
        }


        #endregion
    }
}
