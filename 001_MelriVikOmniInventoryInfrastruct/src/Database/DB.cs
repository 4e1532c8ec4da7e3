/*
 * Keeps the schema of the on-device SQLite database as a list of CREATE TABLE IF NOT EXISTS
 * statements that CreateDatabase runs in order. It also offers ways to remove the database file or
 * to empty groups of tables. Delete pairs the emptying of data tables with the removal of their
 * DataSyncTable rows in one transaction, so data and sync state change together.
 * DeleteCustomerVendor and DataImportRepository.DeleteMasterData both go through it. The import
 * repositories write into these tables through ImportTable, so their insert statements must use
 * the column names declared here.
 */
using System.IO;
using MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs;
using Mono.Data.Sqlite;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Database
{
    /// <summary>
    /// Creates and clears the on-device database. Columns read with (int) casts are declared INT
    /// so the provider returns Int32; INTEGER would come back as Int64.
    /// </summary>
    public static class DB
    {
        /// <summary>
        /// Each entry is one statement, run in array order. IF NOT EXISTS makes a rerun skip
        /// existing tables, so a column added here never reaches a table that already exists. The
        /// primary keys, including the composite ones, are what the import repositories' INSERT OR
        /// REPLACE statements rely on to overwrite rather than duplicate rows. In PriceTable the
        /// empty variant or unit code is part of the key.
        /// </summary>
        private static readonly string[] createTableCommandTexts =
        {
            @"CREATE TABLE IF NOT EXISTS DataSyncTable (Code TEXT PRIMARY KEY, Count INT, DataUpdateType TEXT,
                LastRecordKey TEXT, CreateDate DATETIME, CreatedBy TEXT, TotalCount INT, LastRowUpdated INT,
                InitialReplicationDone INT)",
            @"CREATE TABLE IF NOT EXISTS DocumentHeaderTable (DocumentId TEXT PRIMARY KEY, TransactionId TEXT,
                TransactionType TEXT, DocumentNumber TEXT, Terminal TEXT, InventoryLocation TEXT, TotalQty NUMERIC,
                QtyLeft NUMERIC, DocumentMember TEXT, DocumentMemberName TEXT, DocumentType TEXT, ExpectedDate TEXT,
                BlindTotalNumberOfRecounts INT, BlindRecountCounter INT, InputType INT, IsReceivePO INT,
                QuantityMethod TEXT, QuickScanQuantity NUMERIC, NumberOfLines NUMERIC NOT NULL DEFAULT 0)",
            @"CREATE TABLE IF NOT EXISTS DocumentLinesTable (DocumentId TEXT, DOCUMENTLINEID TEXT, Item TEXT,
                Qty NUMERIC, OutstandingQty NUMERIC, EnteredQty NUMERIC, Voided INT, UnitOfMeasure TEXT,
                UnitOfMeasureQty NUMERIC, QuantityBase NUMERIC, OutstandingQuantityBase NUMERIC, Vendor TEXT,
                DisplayOrder INT, LineInputMethod INT, ScanItemOnRecount INT, Barcode TEXT, VariantId TEXT,
                LINENUMBER TEXT, PURCHASENUMBERLINENUMBER TEXT)",
            @"CREATE TABLE IF NOT EXISTS StaffTable (StaffId TEXT PRIMARY KEY, Password TEXT, FirstName TEXT,
                LastName TEXT, InventoryActive INT, InventoryMainMenuId TEXT, StoreId TEXT)",
            "CREATE TABLE IF NOT EXISTS StoreTable (StoreId TEXT PRIMARY KEY, Name TEXT)",
            @"CREATE TABLE IF NOT EXISTS TerminalTable (TerminalId TEXT PRIMARY KEY, Description TEXT,
                ShowNumpad INT, LicenseKey TEXT)",
            "CREATE TABLE IF NOT EXISTS INVENTORYLOCATIONSTABLE (LOCATIONCODE TEXT PRIMARY KEY, LOCATIONNAME TEXT)",
            "CREATE TABLE IF NOT EXISTS SYSTEMSETTINGS (ID TEXT PRIMARY KEY, VALUE TEXT)",
            @"CREATE TABLE IF NOT EXISTS CustomerTable (Id TEXT PRIMARY KEY, Name TEXT, Address TEXT, City TEXT,
                PhoneNumber TEXT)",
            "CREATE TABLE IF NOT EXISTS VendorTable (VendorId TEXT PRIMARY KEY, Name TEXT)",
            "CREATE TABLE IF NOT EXISTS MenuHeaderTable (MENUID TEXT PRIMARY KEY, TITLE TEXT, BITMAP TEXT)",
            @"CREATE TABLE IF NOT EXISTS MenuLineTable (MENUID TEXT, LINEID INT, TEXT TEXT, CODETYPE TEXT,
                CODE TEXT, BITMAP TEXT, STATUS TEXT, ORIGINALCODETYPE TEXT, MASKTYPE TEXT, MASKGROUPID TEXT,
                MASKID TEXT, VENDORID TEXT, CUSTOMERID TEXT, LOCATIONCODE TEXT, CARDVIEW TEXT, ITEMID TEXT,
                PRIMARY KEY (MENUID, LINEID))",
            @"CREATE TABLE IF NOT EXISTS LogTable (Id INTEGER PRIMARY KEY AUTOINCREMENT, LogLevel INT,
                Source TEXT, Message TEXT, StackTrace TEXT, Exception TEXT, SentToWs INT,
                CreateDate DATETIME NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime')), CreatedBy TEXT)",
            @"CREATE TABLE IF NOT EXISTS MaskTable (MASKID TEXT PRIMARY KEY, DESCRIPTION TEXT, STOREID TEXT,
                TYPE INT, UNIT INT, VENDORID TEXT, GROUPID TEXT, USEAREA INT, ENTRYTYPE INT, QUANTITYMETHOD INT,
                QUICKSCANQUANTITY NUMERIC, SEARCHFORITEMBY INT, PRODUCTGROUPFILTER TEXT)",
            @"CREATE TABLE IF NOT EXISTS JournalLinesTable (MaskId TEXT, LineNum INT, ItemId TEXT, Qty NUMERIC,
                AreaId TEXT, VariantId TEXT, Voided INT, UnitOfMeasureCode TEXT, QtyPerUnitOfMeasure NUMERIC,
                Barcode TEXT, PRIMARY KEY (MaskId, LineNum))",
            @"CREATE TABLE IF NOT EXISTS CountingAreaTable (MASKID TEXT, AREAID TEXT, AREANAME TEXT,
                COUNTEDBY TEXT, PRIMARY KEY (MASKID, AREAID))",
            @"CREATE TABLE IF NOT EXISTS BarcodeMaskTable (ID INT PRIMARY KEY, MASK TEXT, DESCRIPTION TEXT,
                TYPE INT, PREFIX TEXT, SYMBOLOGY INT, NUMBER_SERIES TEXT)",
            @"CREATE TABLE IF NOT EXISTS BarcodeMaskSegmentTable (ID INT PRIMARY KEY, MASK_ID INT, NUMBER INT,
                LENGTH INT, TYPE INT, DECIMALS INT, CHAR TEXT)",
            @"CREATE TABLE IF NOT EXISTS ItemTable (ITEMID TEXT PRIMARY KEY, DESCRIPTION TEXT, SEARCHTEXT TEXT,
                PRODUCTGROUPCODE TEXT, BASEUNITOFMEASURE TEXT, PURCHASEUNITOFMEASURE TEXT,
                SALESUNITOFMEASURE TEXT, VENDORID TEXT, VENDORITEMID TEXT, SCALEITEM INT)",
            @"CREATE TABLE IF NOT EXISTS BarcodeTable (ITEMBARCODE TEXT PRIMARY KEY, ITEMID TEXT,
                VARIANTCODE TEXT, UNITOFMEASURECODE TEXT, DESCRIPTION TEXT)",
            @"CREATE TABLE IF NOT EXISTS ItemVariantRegistrationTable (ITEMID TEXT, VARIANT TEXT, CODE TEXT,
                VARIANTDIMENSION1 TEXT, VARIANTDIMENSION2 TEXT, VARIANTDIMENSION3 TEXT, VARIANTDIMENSION4 TEXT,
                VARIANTDIMENSION5 TEXT, VARIANTDIMENSION6 TEXT, PRIMARY KEY (ITEMID, VARIANT))",
            @"CREATE TABLE IF NOT EXISTS ExtendedVariantValuesTable (ItemId TEXT, FrameworkCode TEXT,
                Dimension INT, Code TEXT, Value TEXT, LogicalOrder INT,
                PRIMARY KEY (ItemId, FrameworkCode, Dimension, Code))",
            @"CREATE TABLE IF NOT EXISTS ItemUnitOfMeasureTable (ItemId TEXT, UnitOfMeasureCode TEXT,
                QtyPerUnitOfMeasure NUMERIC, PRIMARY KEY (ItemId, UnitOfMeasureCode))",
            @"CREATE TABLE IF NOT EXISTS PriceTable (StoreId TEXT, ItemId TEXT, VariantId TEXT,
                UnitOfMeasureCode TEXT, UnitPrice NUMERIC, PRIMARY KEY (StoreId, ItemId, VariantId, UnitOfMeasureCode))"
        };

        /// <summary>
        /// Creates the file and every missing table; existing tables and rows are kept.
        /// </summary>
        public static void CreateDatabase()
        {
            // Opens SqlMobileHelper.ConnectionString, whereas the import repositories open theirs
            // with ConnectionStringForReplication.
            using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
            {
                conn.Open();
                // The statements run without a transaction, so a failure partway through keeps the
                // tables created before it. A rerun then creates only the rest.
                foreach (string commandText in createTableCommandTexts)
                {
                    using (SqliteCommand cmd = new SqliteCommand(commandText, conn))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
                conn.Close();
            }
        }

        public static void DeleteDatabase()
        {
            // Nothing happens when no file exists. After deletion, CreateDatabase builds every
            // table again, empty.
            if (File.Exists(SqlMobileHelper.DatabaseFilePath))
            {
                File.Delete(SqlMobileHelper.DatabaseFilePath);
            }
        }

        /// <summary>
        /// Empties the customer and vendor tables and forgets their sync rows, so the next
        /// replication loads them from the start.
        /// </summary>
        public static void DeleteCustomerVendor()
        {
            // Makes sure both tables and DataSyncTable exist first, since a delete from a missing
            // table fails.
            CreateDatabase();
            // The codes pair with the tables by purpose, not by position. Delete runs every table
            // delete before any sync delete.
            Delete(new string[] { "CustomerTable", "VendorTable" },
                   new DataSyncCode[] { DataSyncCode.Customer, DataSyncCode.MasterDataVendor });
        }

        /// <summary>
        /// Deletes every row of the tables and the sync rows of the codes, in one transaction.
        /// </summary>
        internal static void Delete(string[] tables, DataSyncCode[] dataSyncCodes)
        {
            // Uses the same connection string as CreateDatabase, so it reaches the tables that
            // CreateDatabase made.
            using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
            {
                conn.Open();
                // If any statement throws, Commit is never reached, so neither the table rows nor
                // the sync rows are removed.
                using (SqliteTransaction transaction = conn.BeginTransaction())
                {
                    foreach (string table in tables)
                    {
                        // A SQL parameter cannot stand for a table name, so the name is joined
                        // into the command text.
                        using (SqliteCommand cmd = new SqliteCommand("delete from " + table, conn))
                        {
                            // Enlists the command in the transaction, so its delete is undone
                            // together with the rest on failure.
                            cmd.Transaction = transaction;
                            cmd.ExecuteNonQuery();
                        }
                    }
                    // Runs only after every table has been emptied, inside the same transaction.
                    foreach (DataSyncCode code in dataSyncCodes)
                    {
                        // A code with no sync row deletes nothing and raises no error.
                        using (SqliteCommand cmd = new SqliteCommand("delete from DataSyncTable where Code=@Code", conn))
                        {
                            cmd.Transaction = transaction;
                            // The row key is the enum member's name: for example,
                            // DataSyncCode.Customer matches the text Customer.
                            cmd.Parameters.Add("@Code", System.Data.DbType.String).Value = code.ToString();
                            cmd.ExecuteNonQuery();
                        }
                    }
                    // Reached only when every delete succeeded. An exception skips it, and
                    // disposing the uncommitted transaction rolls it back.
                    transaction.Commit();
                }
                conn.Close();
            }
        }
    }
}
