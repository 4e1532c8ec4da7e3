/*
 * Runs Main's replication against a Service on a local port, each test into a new SQLite file. The
 * tests check rows per table, paging and resumption, the groups each replication type covers,
 * error handling and deletion. The constructor sets the global database path and web service
 * settings before any run. Dispose clears the connection pools before deleting the file, because a
 * pooled connection can keep it open. Service.Add installs a handler for a named call so a test
 * can count, fail or delay its pages, and Service.Data holds the rows that are served.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MelriVik.Omni.Domain.DataModel.Base;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Infrastructure.Data.Omniservice.Utils;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite;
using MelriVik.Omni.Inventory.Infrastructure.Replication;
using Mono.Data.Sqlite;
using Newtonsoft.Json.Linq;
using OmniService;
using Xunit;

namespace Tests.Replication
{
    /// <summary>
    /// Replication runs against the replacement service started on a free port of 127.0.0.1, each
    /// into a fresh database file.
    /// </summary>
    [Collection("Database")]
    public class ReplicationTests : IDisposable
    {
        /// <summary>
        /// Started in the constructor and disposed in Dispose; one test disposes it early to make
        /// the service unreachable.
        /// </summary>
        readonly Service service;
        readonly int port;
        /// <summary>
        /// A Guid in the file name gives each test instance its own database file.
        /// </summary>
        readonly string dbFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db3");

        public ReplicationTests()
        {
            // Port 0 lets the OS pick a free port; the listener is stopped at once so that Service
            // can bind the same number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            service = new Service(port);
            service.Start();
            // The database path is process-wide, so the classes that set it share the Database
            // collection, which keeps xUnit from running them in parallel.
            SqlMobileHelper.DatabaseFilePath = dbFile;
            Connect(port);
        }

        public void Dispose()
        {
            service.Dispose();
            SqliteConnection.ClearAllPools();
            File.Delete(dbFile);
        }

        static void Connect(int port)
        {
            // Sets the global service URL and a timeout of 10; the error test calls it again with
            // 1 to make a slow answer fail.
            Utils.InitWebService("device", Utils.AppType.IV_Inventory, "http://127.0.0.1:" + port + "/LSOmniService/appjson.svc", 10, "en");
        }

        static void Run(Main.ReplicationType type, string storeId = "S0001", int batchSize = 2)
        {
            // A batch size of 2 makes tables such as the six barcodes arrive over several calls,
            // which exercises paging and resumption.
            new Main("", "", 10).ReplicateAll(storeId, "T0001", "device", batchSize, type);
        }

        static long Scalar(string sql)
        {
            using (var conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SqliteCommand(sql, conn))
                    return Convert.ToInt64(cmd.ExecuteScalar());
            }
        }

        static long Count(string table)
        {
            // The table name is concatenated as is, so callers can append a where clause, as the
            // DataSyncTable check does.
            return Scalar("select count(*) from " + table);
        }

        [Fact]
        public void FullReplicationFillsEveryTableTheScreensRead()
        {
            Run(Main.ReplicationType.Full);

            Assert.Equal(2, Count("StoreTable"));
            Assert.Equal(1, Count("TerminalTable"));
            Assert.Equal(4, Count("StaffTable"));              // the store's own and those of every store
            Assert.Equal(3, Count("INVENTORYLOCATIONSTABLE")); // the store's only
            Assert.Equal(5, Count("MaskTable"));
            Assert.Equal(5, Count("CountingAreaTable"));
            Assert.Equal(14, Count("MenuHeaderTable"));
            Assert.Equal(95, Count("MenuLineTable"));
            Assert.Equal(6, Count("BarcodeTable"));
            Assert.Equal(2, Count("BarcodeMaskTable"));
            Assert.Equal(8, Count("BarcodeMaskSegmentTable"));
            Assert.Equal(7, Count("PriceTable"));
            Assert.Equal(4, Count("ItemVariantRegistrationTable"));
            Assert.Equal(4, Count("ExtendedVariantValuesTable"));
            Assert.Equal(5, Count("ItemTable"));
            Assert.Equal(8, Count("ItemUnitOfMeasureTable"));
            Assert.Equal(3, Count("CustomerTable"));
            Assert.Equal(3, Count("VendorTable"));
            Assert.Equal(1, Count("DataSyncTable where Code = 'Stores'"));
        }

        [Fact]
        public void AnInterruptedRunResumesFromTheSavedKeyWithoutDuplicates()
        {
            // calls counts the barcode requests in the current run, and sent counts the barcodes
            // returned over all runs. firstKeyOfSecondRun keeps the lastKey of the first request
            // made once failing is off.
            int calls = 0, sent = 0;
            string firstKeyOfSecondRun = null;
            bool failing = true;
            service.Add("ReplInvBarcodes", args =>
            {
                calls++;
                // While failing is set, the first request succeeds and every later one throws a
                // 500, so the run stores one page and then fails.
                if (failing && calls > 1)
                    throw new ServiceException(HttpStatusCode.InternalServerError, "Error", "down");
                if (!failing && firstKeyOfSecondRun == null)
                    firstKeyOfSecondRun = (string)args["lastKey"];
                JObject page = service.Data.Page(args, "Barcodes", "Barcodes", new[] { "Id" });
                // Counted after paging, so a page sent twice would push sent above six.
                sent += ((JArray)page["Barcodes"]).Count;
                return page;
            });

            // The run surfaces as an InventoryException after the second page's retries, keeping
            // the first page's two barcodes.
            Assert.Throws<InventoryException>(() => Run(Main.ReplicationType.Full));
            Assert.Equal(2, Count("BarcodeTable"));
            Assert.Equal(4, calls); // the first page, then three tries of the second

            failing = false;
            calls = 0;
            Run(Main.ReplicationType.Full);

            // The second run starts after 7000000000028, the last Id of the first page, instead of
            // starting from the beginning.
            Assert.Equal("7000000000028", firstKeyOfSecondRun);
            Assert.Equal(2, calls);     // 6 barcodes, 2 a page: the second and third page
            Assert.Equal(6, sent);      // each barcode sent once over both runs
            Assert.Equal(6, Count("BarcodeTable"));

            // A third run asks only for the changes after the saved key: none.
            Run(Main.ReplicationType.Full);
            Assert.Equal(6, sent);
            Assert.Equal(6, Count("BarcodeTable"));
        }

        [Fact]
        public void VendorCustomerAndNoMasterDataReplicateOnlyTheirGroups()
        {
            // VendorCustomer fills only customers and vendors; the zero counts show that no store,
            // mask or item data arrived.
            Run(Main.ReplicationType.VendorCustomer);
            Assert.Equal(3, Count("CustomerTable"));
            Assert.Equal(3, Count("VendorTable"));
            Assert.Equal(0, Count("StoreTable"));
            Assert.Equal(0, Count("MaskTable"));
            Assert.Equal(0, Count("ItemTable"));

            // NoMasterData then adds stores, staff, masks and menus with the same counts as a full
            // run, while items, barcodes and prices stay empty.
            Run(Main.ReplicationType.NoMasterData);
            Assert.Equal(2, Count("StoreTable"));
            Assert.Equal(4, Count("StaffTable"));
            Assert.Equal(5, Count("MaskTable"));
            Assert.Equal(14, Count("MenuHeaderTable"));
            Assert.Equal(0, Count("ItemTable"));
            Assert.Equal(0, Count("BarcodeTable"));
            Assert.Equal(0, Count("PriceTable"));
        }

        [Fact]
        public void ServiceErrorsArriveWithTheirStatusAndOtherFailuresAreLogged()
        {
            // Store replication rethrows DordaViaException, barcode replication LSOmniException:
            // both let the service's answer through.
            var store = Assert.Throws<LSOmniException>(() => Run(Main.ReplicationType.Full, "S0009"));
            // S0009 is unknown to the service, which answers BadRequest, and that status reaches
            // the caller unchanged.
            Assert.Equal(StatusCode.BadRequest, store.StatusCode);
            var barcodes = Assert.Throws<LSOmniException>(() => new Main("", "", 10).ReplicateMasterData("S0009", "T0001", 2));
            Assert.Equal(StatusCode.BadRequest, barcodes.StatusCode);

            // The timeout setting applies: a service that does not answer in time is a failure.
            Utils.InitWebService("device", Utils.AppType.IV_Inventory, "http://127.0.0.1:" + port + "/LSOmniService/appjson.svc", 1, "en");
            // The handler sleeps 4 seconds against the timeout of 1 just set.
            service.Add("ReplInvStores", args => { Thread.Sleep(4000); return null; });
            var watch = Stopwatch.StartNew();
            Assert.Throws<InventoryException>(() => Run(Main.ReplicationType.Full));
            // Two full sleeps would already take 8 seconds, so the bound fails if the client waits
            // out the service on more than one try.
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(8));

            service.Dispose();
            // With nothing listening, the run fails with the error code CanNotLocateFirstStoreID.
            var down = Assert.Throws<InventoryException>(() => Run(Main.ReplicationType.Full));
            Assert.Equal(InventoryErrorCode.CanNotLocateFirstStoreID, down.ErrorCode);
            // The expected two rows match the two failures that were not service errors: the
            // timed-out run and this one.
            Assert.Equal(2, Count("LogTable where Source = 'StoreReplication.Replicate'"));
        }

        [Fact]
        public void DeleteAllMasterDataEmptiesTheMasterData()
        {
            Run(Main.ReplicationType.Full);
            // Empties the item, barcode, mask, price, variant and unit tables checked below, while
            // the store rows stay.
            new Main("", "", 10).DeleteAllMasterData();

            foreach (string table in new[] { "ItemTable", "BarcodeTable", "BarcodeMaskTable", "BarcodeMaskSegmentTable", "PriceTable",
                                             "ItemVariantRegistrationTable", "ExtendedVariantValuesTable", "ItemUnitOfMeasureTable" })
                Assert.Equal(0, Count(table));
            Assert.Equal(2, Count("StoreTable"));

            // With its sync rows gone the next run replicates the master data in full again.
            Run(Main.ReplicationType.Full);
            Assert.Equal(5, Count("ItemTable"));
        }
    }
}
