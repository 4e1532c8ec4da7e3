/*
 * Wraps each replication operation in one Utils.Utils.Post call, reading the answer as the
 * matching response type; the class implements no interface, keeps no state and checks no
 * argument. Apart from store, batch size, full-run flag and lastKey, every paged call but
 * ReplInvVendors sends one extra key whose name depends on the operation: serverCountDevice,
 * deviceId or lastDocumentKey. Because anonymous-object property names come from parameter names,
 * that name is what gets posted.
 */
using MelriVik.Omni.Domain.DataModel.Base.Replication;
using MelriVik.Omni.Domain.DataModel.Base.Setup;
using MelriVik.Omni.Domain.DataModel.Inventory.Replication;

namespace MelriVik.Omni.Infrastructure.Data.Omniservice.Inventory.Replication
{
    /// <summary>
    /// The back-office replication calls. Each posts its named arguments to the operation of the
    /// same name; the paged calls answer a page of batchSize records after lastKey, with
    /// RecordsRemaining, LastKey and MaxKey.
    /// </summary>
    public class ReplicationRepository
    {
        /// <summary>
        /// Not paged: no batch size or lastKey is sent, only the store and terminal ids.
        /// </summary>
        public ReplStoreResponse ReplInvStores(string storeId, string terminalId)
        {
            return Utils.Utils.Post<ReplStoreResponse>("ReplInvStores", new { storeId, terminalId });
        }

        /// <summary>
        /// Reads the answer straight into a Terminal rather than a replication response, so there
        /// are no paging fields to follow.
        /// </summary>
        public Terminal POSTerminalGetById(string terminalId)
        {
            return Utils.Utils.Post<Terminal>("POSTerminalGetById", new { terminalId });
        }

        /// <summary>
        /// serverCountDevice here is the extra key also sent by ReplInvLocations, ReplicatePrice
        /// and ReplInvMenus.
        /// </summary>
        public ReplStaffResponse ReplInvStaff(string storeId, int batchSize, bool fullReplication, string lastKey, string serverCountDevice)
        {
            return Utils.Utils.Post<ReplStaffResponse>("ReplInvStaff", new { storeId, batchSize, fullReplication, lastKey, serverCountDevice });
        }

        public ReplInvLocationResponse ReplInvLocations(string storeId, int batchSize, bool fullReplication, string lastKey, string serverCountDevice)
        {
            return Utils.Utils.Post<ReplInvLocationResponse>("ReplInvLocations", new { storeId, batchSize, fullReplication, lastKey, serverCountDevice });
        }

        /// <summary>
        /// Sends deviceId as the extra key, like the three barcode calls below.
        /// </summary>
        public ReplCustomerResponse ReplicateCustomer(string storeId, int batchSize, bool fullReplication, string lastKey, string deviceId)
        {
            return Utils.Utils.Post<ReplCustomerResponse>("ReplicateCustomer", new { storeId, batchSize, fullReplication, lastKey, deviceId });
        }

        /// <summary>
        /// Parameter order differs from the other paged calls: batchSize first and storeId last,
        /// with no device or document key; positional callers must follow it.
        /// </summary>
        public ReplVendorResponse ReplInvVendors(int batchSize, bool fullReplication, string lastKey, string storeId)
        {
            return Utils.Utils.Post<ReplVendorResponse>("ReplInvVendors", new { batchSize, fullReplication, lastKey, storeId });
        }

        /// <summary>
        /// Barcodes go without terminalId, while the two barcode-mask calls after this one include
        /// it.
        /// </summary>
        public ReplBarcodeResponse ReplInvBarcodes(string storeId, int batchSize, bool fullReplication, string lastKey, string deviceId)
        {
            return Utils.Utils.Post<ReplBarcodeResponse>("ReplInvBarcodes", new { storeId, batchSize, fullReplication, lastKey, deviceId });
        }

        /// <summary>
        /// Also sends terminalId; the segments call below takes exactly the same arguments.
        /// </summary>
        public ReplBarcodeMaskResponse ReplInvBarcodeMasks(string storeId, string terminalId, int batchSize, bool fullReplication, string lastKey, string deviceId)
        {
            return Utils.Utils.Post<ReplBarcodeMaskResponse>("ReplInvBarcodeMasks", new { storeId, terminalId, batchSize, fullReplication, lastKey, deviceId });
        }

        public ReplBarcodeMaskSegmentResponse ReplInvBarcodeMaskSegments(string storeId, string terminalId, int batchSize, bool fullReplication, string lastKey, string deviceId)
        {
            return Utils.Utils.Post<ReplBarcodeMaskSegmentResponse>("ReplInvBarcodeMaskSegments", new { storeId, terminalId, batchSize, fullReplication, lastKey, deviceId });
        }

        public ReplPriceResponse ReplicatePrice(string storeId, int batchSize, bool fullReplication, string lastKey, string serverCountDevice)
        {
            return Utils.Utils.Post<ReplPriceResponse>("ReplicatePrice", new { storeId, batchSize, fullReplication, lastKey, serverCountDevice });
        }

        /// <summary>
        /// From here through ReplInvMasks the extra key is lastDocumentKey, passed next to lastKey.
        /// </summary>
        public ReplExtendedVariantValuesResponse ReplInvExtendedVariantValues(string storeId, int batchSize, bool fullReplication, string lastKey, string lastDocumentKey)
        {
            return Utils.Utils.Post<ReplExtendedVariantValuesResponse>("ReplInvExtendedVariantValues", new { storeId, batchSize, fullReplication, lastKey, lastDocumentKey });
        }

        public ReplItemResponse ReplInvItems(string storeId, int batchSize, bool fullReplication, string lastKey, string lastDocumentKey)
        {
            return Utils.Utils.Post<ReplItemResponse>("ReplInvItems", new { storeId, batchSize, fullReplication, lastKey, lastDocumentKey });
        }

        public ReplItemVariantRegistrationResponse ReplInvItemVariantRegistration(string storeId, int batchSize, bool fullReplication, string lastKey, string lastDocumentKey)
        {
            return Utils.Utils.Post<ReplItemVariantRegistrationResponse>("ReplInvItemVariantRegistration", new { storeId, batchSize, fullReplication, lastKey, lastDocumentKey });
        }

        /// <summary>
        /// The only lastDocumentKey call that also sends terminalId.
        /// </summary>
        public ReplItemUnitOfMeasureResponse ReplInvItemUOM(string storeId, string terminalId, int batchSize, bool fullReplication, string lastKey, string lastDocumentKey)
        {
            return Utils.Utils.Post<ReplItemUnitOfMeasureResponse>("ReplInvItemUOM", new { storeId, terminalId, batchSize, fullReplication, lastKey, lastDocumentKey });
        }

        public ReplInvMaskResponse ReplInvMasks(string storeId, int batchSize, bool fullReplication, string lastKey, string lastDocumentKey)
        {
            return Utils.Utils.Post<ReplInvMaskResponse>("ReplInvMasks", new { storeId, batchSize, fullReplication, lastKey, lastDocumentKey });
        }

        /// <summary>
        /// Ends the file with serverCountDevice as the extra key, matching the staff, location and
        /// price calls.
        /// </summary>
        public ReplInvMenuResponse ReplInvMenus(string storeId, int batchSize, bool fullReplication, string lastKey, string serverCountDevice)
        {
            return Utils.Utils.Post<ReplInvMenuResponse>("ReplInvMenus", new { storeId, batchSize, fullReplication, lastKey, serverCountDevice });
        }
    }
}
