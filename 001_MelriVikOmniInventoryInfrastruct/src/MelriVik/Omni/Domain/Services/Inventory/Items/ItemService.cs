using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using MelriVik.Omni.Domain.DataModel.Base.Retail;
using MelriVik.Omni.Domain.DataModel.Inventory.Barcodes;
using MelriVik.Omni.Domain.DataModel.Inventory.Items;
using MelriVik.Omni.Domain.DataModel.Inventory.Items.SpecialCase;
using MelriVik.Omni.Domain.DataModel.Inventory.QueryModel;
using MelriVik.Omni.Domain.Services.Inventory.Prices;

namespace MelriVik.Omni.Domain.Services.Inventory.Items
{
    /// <summary>
    /// Finds items, variants and vendors kept on the device, off the UI thread. Barcodes that
    /// match a barcode mask (e.g. weight or price barcodes) are found by their item part, and
    /// the quantity they hold is read from them.
    /// </summary>
    public class ItemService
    {
        private const string ItemSegment = "I";
        private const string WeightSegment = "W";
        private const string QuantitySegment = "Q";
        private const string PriceSegment = "P";

        private readonly IItemRepository itemRepository;

        public ItemService(IItemRepository itemRepository)
        {
            this.itemRepository = itemRepository;
        }

        /// <summary>
        /// With searchByBarcode the search text is first tried as a barcode. Otherwise, or when no
        /// item has that barcode, the items whose id is the text or whose description contains
        /// it are returned.
        /// </summary>
        public Task<List<InventoryItem>> ItemSearchAsync(IBarcodeMaskRepository barcodeMaskRepository, IPriceRepository priceRepository, string storeId, string search, bool searchByBarcode)
        {
            return Task.Run(() =>
            {
                List<InventoryItem> items = new List<InventoryItem>();
                if (searchByBarcode)
                {
                    InventoryItem scanned = ItemGetByBarcode(barcodeMaskRepository, priceRepository, storeId, search).Item;
                    if (!(scanned is UnknownInventoryItem))
                    {
                        items.Add(scanned);
                        return items;
                    }
                }
                InventoryItem item = itemRepository.ItemGetById(search);
                if (!(item is UnknownInventoryItem))
                {
                    items.Add(item);
                }
                Query query = new Query();
                query.Criteria.Add(new Criterion("SEARCHTEXT", CriteriaOperator.Contains, search));
                foreach (InventoryItem found in itemRepository.ItemsGetByCriteria(query, true))
                {
                    if (found.Id != item.Id)
                    {
                        items.Add(found);
                    }
                }
                return items;
            });
        }

        public Task<InventoryItem> ItemGetByIdAsync(string itemId)
        {
            return Task.Run(() => itemRepository.ItemGetById(itemId));
        }

        public Task<VariantRegistration> VariantGetByIdAsync(string variantId, string itemId)
        {
            return Task.Run(() => itemRepository.VariantGetById(variantId, itemId));
        }

        public Task<List<VariantRegistration>> VariantGetListByItemIdAsync(string itemId)
        {
            return Task.Run(() => itemRepository.VariantsGetByItemId(itemId));
        }

        /// <summary>
        /// The vendors whose name contains search; all of them for an empty search.
        /// </summary>
        public Task<List<Vendor>> VendorSearchAsync(string search)
        {
            if (string.IsNullOrEmpty(search))
            {
                return Task.Run(() => itemRepository.VendorsGetAll());
            }
            Query query = new Query();
            query.Criteria.Add(new Criterion("Name", CriteriaOperator.Contains, search));
            return Task.Run(() => itemRepository.VendorsGetByCriteria(query));
        }

        /// <summary>
        /// The part of the barcode that identifies the item: for a barcode that matches a mask,
        /// its start up to the end of the item number; any other barcode as it is.
        /// </summary>
        public Task<string> ParseBarcodeAsync(IBarcodeMaskRepository barcodeMaskRepository, string barcode)
        {
            return Task.Run(() =>
            {
                BarcodeMask mask = FindMask(barcodeMaskRepository, barcode);
                return mask == null ? barcode : barcode.Substring(0, ItemPartLength(mask));
            });
        }

        /// <summary>
        /// The item of the barcode, an UnknownInventoryItem when there is none, with the quantity
        /// a masked barcode holds: its weight or quantity, or its price divided by the item's
        /// unit price in the store.
        /// </summary>
        public Task<BarcodeLookupResult> ItemGetByBarcodeAsync(IBarcodeMaskRepository barcodeMaskRepository, IPriceRepository priceRepository, string storeId, string barcode)
        {
            return Task.Run(() => ItemGetByBarcode(barcodeMaskRepository, priceRepository, storeId, barcode));
        }

        private BarcodeLookupResult ItemGetByBarcode(IBarcodeMaskRepository barcodeMaskRepository, IPriceRepository priceRepository, string storeId, string barcode)
        {
            BarcodeLookupResult result = new BarcodeLookupResult();
            BarcodeMask mask = FindMask(barcodeMaskRepository, barcode);
            if (mask == null)
            {
                result.Item = itemRepository.ItemGetByBarcode(barcode);
                return result;
            }

            result.Item = itemRepository.ItemGetByBarcodeStartWith(barcode.Substring(0, ItemPartLength(mask)), barcode);
            if (result.Item is UnknownInventoryItem)
            {
                return result;
            }

            int position = 0;
            foreach (Segment segment in mask.Segments)
            {
                if (segment.Char == WeightSegment || segment.Char == QuantitySegment || segment.Char == PriceSegment)
                {
                    decimal value = decimal.Parse(barcode.Substring(position, segment.Length), CultureInfo.InvariantCulture);
                    for (int i = 0; i < segment.Decimals; i++)
                    {
                        value /= 10;
                    }
                    if (segment.Char == PriceSegment)
                    {
                        value = PriceToQty(priceRepository, storeId, result.Item, value);
                    }
                    result.Qty = value;
                }
                position += segment.Length;
            }
            return result;
        }

        /// <summary>
        /// The quantity a price stands for at the item's unit price (in the barcode's unit, else
        /// the base unit); 0 when the item has no price in the store.
        /// </summary>
        private decimal PriceToQty(IPriceRepository priceRepository, string storeId, InventoryItem item, decimal price)
        {
            string variantId = item.Variant == null ? string.Empty : item.Variant.Id;
            string uomId = item.Barcode == null ? string.Empty : item.Barcode.UnitOfMeasureId;
            if (string.IsNullOrEmpty(uomId) && item.BaseUOM != null)
            {
                uomId = item.BaseUOM.Id;
            }
            decimal unitPrice = priceRepository.GetItemPrice(storeId, item.Id, variantId, uomId);
            return unitPrice == 0 ? 0 : Math.Round(price / unitPrice, 3);
        }

        /// <summary>
        /// The mask whose prefix starts the barcode and whose segments add up to its length.
        /// </summary>
        private static BarcodeMask FindMask(IBarcodeMaskRepository barcodeMaskRepository, string barcode)
        {
            foreach (BarcodeMask mask in barcodeMaskRepository.GetAll())
            {
                if (string.IsNullOrEmpty(mask.Prefix) || !barcode.StartsWith(mask.Prefix, StringComparison.Ordinal) || mask.Segments.Count == 0)
                {
                    continue;
                }
                int length = 0;
                foreach (Segment segment in mask.Segments)
                {
                    length += segment.Length;
                }
                if (length == barcode.Length)
                {
                    return mask;
                }
            }
            return null;
        }

        /// <summary>
        /// The length of the barcode's start up to the end of its last item-number segment.
        /// </summary>
        private static int ItemPartLength(BarcodeMask mask)
        {
            int position = 0;
            int itemPartLength = mask.Prefix.Length;
            foreach (Segment segment in mask.Segments)
            {
                position += segment.Length;
                if (segment.Char == ItemSegment)
                {
                    itemPartLength = position;
                }
            }
            return itemPartLength;
        }
    }
}
