// Stand-in for the back-office web service: the document and worksheet calls of the app's Omniservice client.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace OmniService
{
    /// <summary>
    /// Documents are the records of the Documents table: a purchase (0), sales (1) or transfer (2)
    /// order (ValueType) to pick (0) or receive (1) (ProcessType) at a location of a store, for a
    /// vendor, customer or other location (Value), with lines on items. New marks the orders a
    /// document is created from. QuantityMethod (1: a quantity is asked at every scan) and
    /// QuickScanQty come from the record, else 0 and 1. A sent document's entered quantities are
    /// kept on its record (EnteredQty of each line) for the rest of the run, and the sending kept
    /// in SentDocuments.
    /// </summary>
    public static class DocumentOperations
    {
        static readonly string[] TransactionTypes = { "Purchase Order", "Sales Order", "Transfer Order" };
        static readonly string[] DocumentTypes = { "PurchaseOrder", "SalesOrder", "TransferOrder" };

        public static void Register(Service service)
        {
            DataStore data = service.Data;
            service.Add("DocumentsGet", args => Select(data, args).Select(d => Build(data, d, args)).ToList());
            service.Add("ItemDocumentsGet", args =>
            {
                JObject items = args.GetValue("itemDocument", StringComparison.OrdinalIgnoreCase) as JObject ?? new JObject();
                return Select(data, args)
                    .Where(d => Holds(d, DataStore.Arg(items, "ItemId"), DataStore.Arg(items, "VariantId"))
                        && Holds(d, DataStore.Arg(items, "ItemId2"), DataStore.Arg(items, "VariantId2")))
                    .Select(d => Build(data, d, args)).ToList();
            });
            service.Add("ActiveDocumentValuesGet", args => Select(data, args)
                .GroupBy(d => (string)d["Value"])
                .Select(g => new { Value = g.Key, Description = MemberName(data, (int)g.First()["ValueType"], g.Key), NumberOfDocuments = g.Count() })
                .ToList());
            service.Add("DocumentGet", args => Build(data, Get(data, args, DataStore.Arg(args, "storeId")), args));
            service.Add("DocumentGetByRequestType", args => Build(data, Get(data, args, TerminalStore(data, args)), args));
            service.Add("DocumentSend", args =>
            {
                JObject document = (JObject)args.GetValue("document", StringComparison.OrdinalIgnoreCase);
                JObject record = Get(data, document, DataStore.Arg(args, "storeId"));
                var lines = (JArray)record["Lines"];
                foreach (JObject sent in document["DocumentLines"].OfType<JObject>().Where(l => !(bool)l["Voided"]))
                {
                    JObject line = lines.OfType<JObject>().FirstOrDefault(l => (string)l["LineNumber"] == (string)sent["Id"]);
                    if (line == null)
                    {
                        // A line added on the device.
                        JToken variant = sent["Item"]["Variant"];
                        line = new JObject();
                        line["LineNumber"] = sent["Id"];
                        line["ItemId"] = sent["Item"]["Id"];
                        line["VariantId"] = variant == null || variant.Type == JTokenType.Null ? "" : variant["Id"];
                        line["UnitOfMeasure"] = sent["UnitOfMeasure"]["Id"];
                        line["Qty"] = 0;
                        lines.Add(line);
                    }
                    line["EnteredQty"] = sent["EnteredQty"];
                }
                var kept = new JObject();
                kept["DocumentId"] = record["Id"];
                foreach (string name in new[] { "storeId", "terminalId", "staffId", "locationNo" })
                    kept[name] = DataStore.Arg(args, name);
                kept["Document"] = document;
                data.Keep("SentDocuments", kept);
                return true;
            });
            service.Add("WorksheetSend", args =>
            {
                string maskId = DataStore.Arg(args, "maskId");
                if (data.Find("Masks", "SeqNumber", maskId) == null)
                    throw new ServiceException(HttpStatusCode.NotFound, "NotFound", "Worksheet " + maskId + " not found");
                data.Keep("Worksheets", args);
                return true;
            });
        }

        /// <summary>
        /// The documents of the store (storeId, else the terminal's) that match each of valueType,
        /// processType, locationNo and value given; documentType New (1) takes only new orders.
        /// </summary>
        static IEnumerable<JObject> Select(DataStore data, JObject args)
        {
            string storeId = DataStore.Arg(args, "storeId");
            if (storeId == "")
                storeId = TerminalStore(data, args);
            var filters = new Dictionary<string, string>();
            filters["StoreId"] = storeId;
            filters["ValueType"] = DataStore.Arg(args, "valueType");
            filters["ProcessType"] = DataStore.Arg(args, "processType");
            filters["LocationCode"] = DataStore.Arg(args, "locationNo");
            filters["Value"] = DataStore.Arg(args, "value");
            bool onlyNew = DataStore.Arg(args, "documentType") == "1";
            return data.Table("Documents").OfType<JObject>()
                .Where(d => filters.All(f => f.Value == "" || (string)d[f.Key] == f.Value) && (!onlyNew || (bool)d["New"]));
        }

        static string TerminalStore(DataStore data, JObject args)
        {
            JObject terminal = data.Find("Terminals", "Id", DataStore.Arg(args, "terminalId"));
            return terminal == null ? "" : (string)terminal["StoreId"];
        }

        /// <summary>True when the document has a line of the item (and variant, when one is given); no item holds always.</summary>
        static bool Holds(JObject document, string itemId, string variantId)
        {
            return itemId == "" || document["Lines"].Any(l => (string)l["ItemId"] == itemId && (variantId == "" || (string)l["VariantId"] == variantId));
        }

        /// <summary>The document documentId (or Id) of the store; another store's or an unknown id is not found.</summary>
        static JObject Get(DataStore data, JObject args, string storeId)
        {
            string id = DataStore.Arg(args, "documentId");
            if (id == "")
                id = DataStore.Arg(args, "Id");
            JObject document = data.Find("Documents", "Id", id);
            if (document == null || (storeId != "" && (string)document["StoreId"] != storeId))
                throw new ServiceException(HttpStatusCode.NotFound, "NotFound", "Document " + id + " not found");
            return document;
        }

        static string MemberName(DataStore data, int valueType, string value)
        {
            JObject member = valueType == 0 ? data.Find("Vendors", "Id", value)
                : valueType == 1 ? data.Find("Customers", "Id", value)
                : data.Find("Locations", "Code", value);
            return member == null ? "" : (string)member["Name"];
        }

        /// <summary>The document as the client reads it, for the terminal, input type and receive-PO flag of the call.</summary>
        static JObject Build(DataStore data, JObject record, JObject args)
        {
            int valueType = (int)record["ValueType"];
            string storeId = (string)record["StoreId"];
            JObject store = data.Find("Stores", "Id", storeId);
            JObject location = data.Find("Locations", "Code", (string)record["LocationCode"]);

            var lines = new JArray();
            int order = 0;
            foreach (JObject line in record["Lines"])
            {
                JObject item = ItemJson(data, (string)line["ItemId"], (string)line["VariantId"]);
                JObject unit = item["ItemUOMs"].OfType<JObject>().FirstOrDefault(u => (string)u["Id"] == (string)line["UnitOfMeasure"])
                    ?? Unit((string)line["UnitOfMeasure"], 1);
                decimal qty = (decimal)line["Qty"];
                decimal entered = line["EnteredQty"] == null ? 0 : (decimal)line["EnteredQty"];
                decimal outstanding = Math.Max(qty - entered, 0);
                decimal perUnit = (decimal)unit["QtyPerUom"];
                string vendorId = valueType == 0 ? (string)record["Value"] : (string)item["VendorId"];
                var vendor = new JObject();
                vendor["Id"] = vendorId;
                vendor["Name"] = MemberName(data, 0, vendorId);

                var l = new JObject();
                l["Id"] = line["LineNumber"];
                l["LineNumber"] = line["LineNumber"];
                l["PurchaseNumberLineNumber"] = record["Id"] + "-" + line["LineNumber"];
                l["Item"] = item;
                l["Qty"] = qty;
                l["OutstandingQty"] = outstanding;
                l["EnteredQty"] = entered;
                l["QuantityBase"] = qty * perUnit;
                l["OutstandingQtyBase"] = outstanding * perUnit;
                l["Vendor"] = vendor;
                l["DisplayOrder"] = order++;
                l["UnitOfMeasure"] = unit;
                lines.Add(l);
            }

            var d = new JObject();
            d["Id"] = record["Id"];
            d["TransactionId"] = record["Id"];
            d["DocumentNumber"] = record["Id"];
            d["TransactionType"] = TransactionTypes[valueType];
            d["DocumentType"] = DocumentTypes[valueType];
            var terminal = new JObject();
            terminal["Id"] = DataStore.Arg(args, "terminalId");
            d["Terminal"] = terminal;
            var inventoryLocation = new JObject();
            inventoryLocation["Location"] = Store((string)record["LocationCode"], location == null ? "" : (string)location["Name"]);
            inventoryLocation["Store"] = Store(storeId, store == null ? "" : (string)store["Name"]);
            inventoryLocation["Type"] = 0;
            d["InventoryLocation"] = inventoryLocation;
            d["TotalQty"] = lines.Sum(l => (decimal)l["Qty"]);
            d["QtyLeft"] = lines.Sum(l => (decimal)l["OutstandingQty"]);
            d["DocumentMember"] = record["Value"];
            d["DocumentMemberName"] = MemberName(data, valueType, (string)record["Value"]);
            d["ExpectedDate"] = record["ExpectedDate"];
            d["BlindTotalNumberOfRecounts"] = record["BlindTotalNumberOfRecounts"];
            d["InputType"] = (int)Number(args, "inputType");
            d["IsReceivePO"] = DataStore.Arg(args, "isReceivePO").Equals("true", StringComparison.OrdinalIgnoreCase);
            d["QuantityMethod"] = record["QuantityMethod"] ?? 0;
            d["QuickScanQty"] = record["QuickScanQty"] ?? 1;
            d["NumberOfLines"] = lines.Count;
            d["DocumentLines"] = lines;
            return d;
        }

        static decimal Number(JObject args, string name)
        {
            decimal value;
            decimal.TryParse(DataStore.Arg(args, name), out value);
            return value;
        }

        static JObject Store(string id, string description)
        {
            var store = new JObject();
            store["Id"] = id;
            store["Description"] = description;
            return store;
        }

        static JObject Unit(string id, decimal qtyPerUom)
        {
            var unit = new JObject();
            unit["Id"] = id;
            unit["QtyPerUom"] = qtyPerUom;
            return unit;
        }

        /// <summary>The item with its units, as the client's InventoryItem; Variant when variantId names one.</summary>
        static JObject ItemJson(DataStore data, string itemId, string variantId)
        {
            JObject record = data.Find("Items", "Id", itemId);
            var units = new JArray(data.Table("ItemUnitOfMeasures").OfType<JObject>()
                .Where(u => (string)u["ItemId"] == itemId)
                .Select(u => Unit((string)u["Code"], (decimal)u["QtyPrUOM"])));
            Func<string, JToken> unit = code => units.OfType<JObject>().FirstOrDefault(u => (string)u["Id"] == code) ?? Unit(code, 1);

            var item = new JObject();
            item["Id"] = itemId;
            item["Description"] = record["Description"];
            item["ScaleItem"] = record["ScaleItem"];
            item["VendorId"] = record["VendorId"];
            item["VendorItemId"] = record["VendorItemId"];
            item["ProductGroupCode"] = record["ProductGroupId"];
            item["BaseUOM"] = unit((string)record["BaseUnitOfMeasure"]);
            item["PurchaseUOM"] = unit((string)record["PurchUnitOfMeasure"]);
            item["SalesUOM"] = unit((string)record["SalseUnitOfMeasure"]);
            item["ItemUOMs"] = units;
            JObject variant = Variant(data, itemId, variantId);
            item["HasVariants"] = data.Table("ItemVariantRegistrations").Any(v => (string)v["ItemId"] == itemId);
            item["Variant"] = variant == null ? null : new JObject(
                new JProperty("Id", variantId),
                new JProperty("FrameworkCode", variant["FrameworkCode"]),
                Enumerable.Range(1, 6).Select(i => new JProperty("Dimension" + i, variant["VariantDimension" + i])));
            return item;
        }

        public static JObject Variant(DataStore data, string itemId, string variantId)
        {
            return data.Table("ItemVariantRegistrations").OfType<JObject>()
                .FirstOrDefault(v => (string)v["ItemId"] == itemId && (string)v["VariantId"] == variantId);
        }
    }
}
