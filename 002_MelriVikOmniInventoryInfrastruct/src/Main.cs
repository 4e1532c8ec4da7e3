/*
 * Drives a device's data download from the replication service into the local database, running
 * one replication class per data set in a fixed order. ReplicateAll picks the groups for the
 * requested ReplicationType and, once they all finish, writes a Finished data-sync row. Each group
 * method first clears the last-updated flags and then runs its replication classes one after
 * another. Any exception they throw stops the sequence, so later groups and the Finished row are
 * skipped. The private helpers call DB.CreateDatabase before using their repository.
 */
using MelriVik.Omni.Domain.DataModel.Inventory.DataSyncs;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.Setup;
using MelriVik.Omni.Domain.DataModel.Inventory.Setup;
using MelriVik.Omni.Domain.Services.Inventory.Replication;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataSyncing;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Database;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Logger;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;
using MelriVik.Omni.Domain.DataModel.Inventory;

namespace MelriVik.Omni.Inventory.Infrastructure.Replication
{
    public class Main
    {
        /// <summary>
        /// The login screen's names stand for the same three runs: MasterData and Item (the menu's
        /// item replication) for Full, CustomerVendor for VendorCustomer, WithoutMasterData for
        /// NoMasterData.
        /// </summary>
        public enum ReplicationType { Full, VendorCustomer, NoMasterData, MasterData = Full, Item = Full, CustomerVendor = VendorCustomer, WithoutMasterData = NoMasterData }

        /// <summary>
        /// The arguments are not used.
        /// </summary>
        public Main(string deviceId, string url = "", int timeOut = 10)
        {
    
        }
        /// <summary>
        /// The enum aliases share values, so MasterData or Item takes the Full branch,
        /// CustomerVendor takes the VendorCustomer branch and WithoutMasterData takes the
        /// NoMasterData branch. A value that matches none of the three runs no group but still
        /// writes the Finished row.
        /// </summary>
        public void ReplicateAll(string storeId, string terminalId, string deviceId, int batchSize, ReplicationType replicationType)
        {
            if (replicationType == ReplicationType.Full)
            {
                // Full runs setup, work, master, customer and vendor in that order. NoMasterData
                // uses the same order without the master group, and VendorCustomer runs only the
                // last two.
                ReplicateSetupData(storeId, terminalId,deviceId, batchSize);
                ReplicateWorkData(storeId, terminalId, batchSize);
                ReplicateMasterData(storeId, terminalId, batchSize);
                ReplicateCustomerData(storeId, terminalId, batchSize);
                ReplicateVendorData(storeId, terminalId, batchSize);
            }
            else if (replicationType == ReplicationType.VendorCustomer)
            {
                ReplicateCustomerData(storeId, terminalId, batchSize);
                ReplicateVendorData(storeId, terminalId, batchSize);
            }
            else if (replicationType == ReplicationType.NoMasterData)
            {
                ReplicateSetupData(storeId, terminalId,deviceId, batchSize);
                ReplicateWorkData(storeId, terminalId, batchSize);
                ReplicateCustomerData(storeId, terminalId, batchSize);
                ReplicateVendorData(storeId, terminalId, batchSize);
            }

            // The last sync row of a completed run is Finished; the login screen's progress stops on it.
            DataSync finished = new DataSync(DataSyncCode.Finished);
            finished.LastRowUpdated = true;
            new DataSyncRepository().DataSyncSave(finished);
        }

        #region Data Replication Methods

        /// <summary>
        /// Stores come first, then terminals, staff and locations. Each Replicate call finishes its
        /// own fetch, save and sync bookkeeping before the next one starts.
        /// </summary>
        public void ReplicateSetupData(string storeId, string terminalId, string mobileDeviceId, int batchSize)
		{
            // Every group resets the flags before its runs, so a Full run clears them five times,
            // once per group.
            ClearLastUpdatedFlag();
            // Log entries older than three days are removed before new errors are written.
            ClearLog();

			StoreReplication storeReplication = new StoreReplication();
			storeReplication.Replicate(storeId, terminalId, batchSize, mobileDeviceId);

			TerminalReplication terminalReplication = new TerminalReplication();
			terminalReplication.Replicate(storeId, terminalId, batchSize, mobileDeviceId);

			StaffReplication staffReplication = new StaffReplication();
			staffReplication.Replicate(storeId, terminalId, batchSize, mobileDeviceId);
		
			LocationReplication locationReplication = new LocationReplication();
			locationReplication.Replicate(storeId, terminalId, batchSize, mobileDeviceId);
		}

        /// <summary>
        /// The customer and vendor groups each hold a single replication, and they are the only
        /// groups that all three ReplicationType branches run.
        /// </summary>
        public void ReplicateCustomerData(string storeId, string terminalId, int batchSize)
		{
			ClearLastUpdatedFlag();

			CustomerReplication customerReplication = new CustomerReplication();
			customerReplication.Replicate(storeId, terminalId, batchSize);
		}

        public void ReplicateVendorData(string storeId, string terminalId, int batchSize)
		{
			ClearLastUpdatedFlag();

			VendorReplication vendorReplication = new VendorReplication();
			vendorReplication.Replicate(storeId, terminalId, batchSize);
		}

        /// <summary>
        /// Inventory masks are replicated before menu headers. MenuHeadersReplication also writes
        /// the lines of each menu.
        /// </summary>
        public void ReplicateWorkData(string storeId, string terminalId, int batchSize)
		{
			ClearLastUpdatedFlag();

			InventoryMaskReplication inventoryMaskReplication = new InventoryMaskReplication();
			inventoryMaskReplication.Replicate(storeId, terminalId, batchSize);

			MenuHeadersReplication menuHeadersReplication = new MenuHeadersReplication();
    		menuHeadersReplication.Replicate(storeId, terminalId, batchSize);
		}

        /// <summary>
        /// Runs barcodes, then barcode masks and their segments, then prices, extended variant
        /// values, items, item variants and units of measure. PriceReplication is the only one here
        /// that gets no terminal id.
        /// </summary>
        public void ReplicateMasterData(string storeId, string terminalId, int batchSize)
		{
			ClearLastUpdatedFlag();

			#region Barcode

			BarcodeReplication barcodeReplication = new BarcodeReplication();
			barcodeReplication.Replicate(storeId, terminalId, batchSize);
			ShowProgress();

			#endregion

			#region Barcode Masks

			BarcodeMaskReplication barcodeMaskReplication = new BarcodeMaskReplication();
			barcodeMaskReplication.Replicate(storeId, terminalId, batchSize);
            ShowProgress();

			BarcodeMaskSegmentReplication barcodeMaskSegmentReplication = new BarcodeMaskSegmentReplication();
            barcodeMaskSegmentReplication.Replicate(storeId, terminalId, batchSize);
            ShowProgress();

			#endregion

			#region Item

            PriceReplication priceReplication = new PriceReplication();
            priceReplication.Replicate(storeId, batchSize);
            ShowProgress();
			
            ExtendedVariantValuesReplication extendedVariantValuesReplication = new ExtendedVariantValuesReplication();
            extendedVariantValuesReplication.Replicate(storeId, terminalId, batchSize);
            ShowProgress();

			ItemReplication itemReplication = new ItemReplication();
			itemReplication.Replicate(storeId, terminalId, batchSize);
			ShowProgress();

			ItemVariantReplication itemVariantReplication = new ItemVariantReplication();
            itemVariantReplication.Replicate(storeId, terminalId, batchSize);
            ShowProgress();

			ItemUnitOfMeasureReplication itemUnitOfMeasureReplication = new ItemUnitOfMeasureReplication();
            itemUnitOfMeasureReplication.Replicate(storeId, terminalId, batchSize);
            ShowProgress();

			#endregion
		}

        /// <summary>
        /// Deletes the master data through DataImportRepository and then clears the last-updated
        /// flags.
        /// </summary>
        public void DeleteAllMasterData()
        {
            DB.CreateDatabase();

            DataImportRepository repository = new DataImportRepository();
            repository.DeleteMasterData();

            ClearLastUpdatedFlag();
        }

        /// <summary>
        /// Used by every group method and by DeleteAllMasterData.
        /// </summary>
        private void ClearLastUpdatedFlag()
        {
            DB.CreateDatabase();

            DataSyncRepository repository = new DataSyncRepository();
            repository.ClearLastUpdatedFlag();
        }

        private void ClearLog()
        {
            DB.CreateDatabase();

            LogRepository logrepo = new LogRepository();
            logrepo.LogClearOlderThan(3);
        }


        private void ShowProgress()
        {
        }

        #endregion
    }
}
