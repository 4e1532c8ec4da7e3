// Stand-in for the back-office web service: the replication and terminal calls of the app's Omniservice client.
using System.Net;
using Newtonsoft.Json.Linq;

namespace OmniService
{
    /// <summary>
    /// Each paged call names its table, the response's list property and the record's key fields;
    /// all of them share DataStore.Page.
    /// </summary>
    public static class ReplicationOperations
    {
        public static void Register(Service service)
        {
            Paged(service, "ReplInvStores", "Stores", "Stores", "Id");
            Paged(service, "ReplInvStaff", "Staff", "Staff", "Id");
            Paged(service, "ReplInvLocations", "Locations", "Locations", "Code");
            Paged(service, "ReplicateCustomer", "Customers", "Customers", "Id");
            Paged(service, "ReplInvVendors", "Vendors", "Vendors", "Id");
            Paged(service, "ReplInvBarcodes", "Barcodes", "Barcodes", "Id");
            Paged(service, "ReplInvBarcodeMasks", "BarcodeMasks", "BarcodeMasks", "Id");
            Paged(service, "ReplInvBarcodeMaskSegments", "BarcodeMaskSegments", "BarcodeMaskSegments", "Id");
            Paged(service, "ReplicatePrice", "Prices", "Prices", "StoreId", "ItemId", "VariantId", "UnitOfMeasure");
            Paged(service, "ReplInvExtendedVariantValues", "ExtendedVariantValues", "ExtendedVariantValue", "ItemId", "FrameworkCode", "Dimensions", "Code");
            Paged(service, "ReplInvItems", "Items", "Items", "Id");
            Paged(service, "ReplInvItemVariantRegistration", "ItemVariantRegistrations", "ItemVariantRegistrations", "ItemId", "VariantId");
            Paged(service, "ReplInvItemUOM", "ItemUnitOfMeasures", "ItemUnitOfMeasures", "ItemId", "Code");
            Paged(service, "ReplInvMasks", "Masks", "Masks", "SeqNumber");
            Paged(service, "ReplInvMenus", "Menus", "Menus", "Code");

            // The terminal itself; an unknown id has already failed in CheckStoreAndTerminal.
            // A device registered on a terminal is kept for the rest of the run.
            service.Add("Registration", args =>
            {
                service.Data.Keep("Registrations", args);
                return true;
            });
            service.Add("POSTerminalGetById", args =>
            {
                JObject terminal = service.Data.Find("Terminals", "Id", DataStore.Arg(args, "terminalId"));
                if (terminal == null)
                    throw new ServiceException(HttpStatusCode.NotFound, "NotFound", "No terminal id given");
                return terminal;
            });
        }

        static void Paged(Service service, string operation, string table, string listName, params string[] keyFields)
        {
            service.Add(operation, args => service.Data.Page(args, table, listName, keyFields));
        }
    }
}
