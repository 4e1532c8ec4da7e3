// Stand-in for the back-office web service: the item, customer and vendor lookups (cards) of the app's Omniservice client.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace OmniService
{
    /// <summary>
    /// A card is its Id and Lines of Caption and Value. A customer's or vendor's lines are the
    /// fields of its record; an item's are computed from the items, variants, units, prices of the
    /// store and the Stock table (quantity in base units per item, variant and location). An
    /// unknown id is not found.
    /// </summary>
    public static class LookupOperations
    {
        public static void Register(Service service)
        {
            DataStore data = service.Data;
            service.Add("CustomerLookupGet", args => Card(Find(data, "Customers", "Id", DataStore.Arg(args, "customerId"), "Customer")));
            service.Add("VendorLookupGet", args => Card(Find(data, "Vendors", "Id", DataStore.Arg(args, "vendorId"), "Vendor")));
            service.Add("ItemLookupGet", args => ItemCard(data, args));
        }

        static JObject Find(DataStore data, string table, string field, string id, string what)
        {
            JObject record = data.Find(table, field, id);
            if (record == null)
                throw new ServiceException(HttpStatusCode.NotFound, "NotFound", what + " " + id + " not found");
            return record;
        }

        static object Line(string caption, object value)
        {
            return new { Caption = caption, Value = string.Format(CultureInfo.InvariantCulture, "{0}", value) };
        }

        static object Card(JObject record)
        {
            return new { Id = (string)record["Id"], Lines = record.Properties().Select(p => Line(p.Name, p.Value)).ToList() };
        }

        /// <summary>
        /// The item itemId, else the item (and variant) of the barcode; variantId, when given,
        /// chooses the variant. Stock is shown for locationCode, else for every location of the store.
        /// </summary>
        static object ItemCard(DataStore data, JObject args)
        {
            string itemId = DataStore.Arg(args, "itemId");
            string variantId = DataStore.Arg(args, "variantId");
            string storeId = DataStore.Arg(args, "storeId");
            string locationCode = DataStore.Arg(args, "locationCode");
            if (itemId == "")
            {
                JObject barcode = Find(data, "Barcodes", "Id", DataStore.Arg(args, "barcode"), "Barcode");
                itemId = (string)barcode["ItemId"];
                if (variantId == "")
                    variantId = (string)barcode["VariantId"];
            }
            JObject item = Find(data, "Items", "Id", itemId, "Item");
            JObject variant = DocumentOperations.Variant(data, itemId, variantId);
            if (variantId != "" && variant == null)
                throw new ServiceException(HttpStatusCode.NotFound, "NotFound", "Variant " + variantId + " of item " + itemId + " not found");

            var lines = new List<object>();
            lines.Add(Line("Item", itemId));
            lines.Add(Line("Description", item["Description"]));
            if (variant != null)
                lines.Add(Line("Variant", variantId + " " + Dimensions(variant)));
            foreach (JObject price in data.Table("Prices").OfType<JObject>().Where(p => (string)p["StoreId"] == storeId
                && (string)p["ItemId"] == itemId && (variantId == "" || (string)p["VariantId"] == variantId)))
                lines.Add(Line("Price " + price["UnitOfMeasure"] + ((string)price["VariantId"] == "" ? "" : " " + price["VariantId"]), ((decimal)price["UnitPrice"]).ToString("0.00", CultureInfo.InvariantCulture)));
            lines.Add(Line("Base unit", item["BaseUnitOfMeasure"]));
            foreach (JObject unit in data.Table("ItemUnitOfMeasures").OfType<JObject>().Where(u => (string)u["ItemId"] == itemId))
                lines.Add(Line("Unit " + unit["Code"], unit["QtyPrUOM"]));
            if (variant == null)
                foreach (JObject other in data.Table("ItemVariantRegistrations").OfType<JObject>().Where(v => (string)v["ItemId"] == itemId))
                    lines.Add(Line("Variant " + other["VariantId"], Dimensions(other)));
            foreach (JObject location in data.Table("Locations").OfType<JObject>()
                .Where(l => locationCode == "" ? (string)l["StoreId"] == storeId : (string)l["Code"] == locationCode))
            {
                decimal stock = data.Table("Stock").OfType<JObject>()
                    .Where(s => (string)s["ItemId"] == itemId && (string)s["LocationCode"] == (string)location["Code"]
                        && (variantId == "" || (string)s["VariantId"] == variantId))
                    .Sum(s => (decimal)s["Quantity"]);
                lines.Add(Line("Stock " + location["Code"], stock));
            }
            return new { Id = itemId, VariantCode = variantId, Lines = lines };
        }

        static string Dimensions(JObject variant)
        {
            return string.Join(" ", Enumerable.Range(1, 6).Select(i => (string)variant["VariantDimension" + i]).Where(v => !string.IsNullOrEmpty(v)).ToArray());
        }
    }
}
