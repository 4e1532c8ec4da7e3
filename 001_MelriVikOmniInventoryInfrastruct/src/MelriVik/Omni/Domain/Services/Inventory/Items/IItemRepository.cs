/*
 * Declares the device-side reads of items, vendors, variants and units of measure; ItemService
 * treats an UnknownInventoryItem from the item lookups as no match.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Retail;
using MelriVik.Omni.Domain.DataModel.Inventory.Items;
using MelriVik.Omni.Domain.DataModel.Inventory.QueryModel;

namespace MelriVik.Omni.Domain.Services.Inventory.Items
{
    /// <summary>
    /// The items, with their vendors, variants and units of measure, kept on the device.
    /// </summary>
    public interface IItemRepository
    {
        InventoryItem ItemGetById(string itemId);
        InventoryItem ItemGetByBarcode(string itemBarcode);
        /// <summary>
        /// ItemService passes the barcode's item part, cut by the matching mask, together with the
        /// full barcode.
        /// </summary>
        InventoryItem ItemGetByBarcodeStartWith(string startOfBarcode, string fullBarcode);
        List<InventoryItem> ItemsGetAll(bool loadDetails);
        /// <summary>
        /// ItemService searches with a SEARCHTEXT Contains criterion and loadDetails true.
        /// </summary>
        List<InventoryItem> ItemsGetByCriteria(Query query, bool loadDetails);
        int ItemsGetNumberOf();
        Vendor VendorGetById(string vendorId);
        List<Vendor> VendorsGetAll();
        List<Vendor> VendorsGetByCriteria(Query query);
        VariantRegistration VariantGetById(string variantId, string itemId);
        List<VariantRegistration> VariantsGetByItemId(string itemId);
        int VariantCountGetByItemId(string itemId);
        List<ExtendedVariant> VariantGetValues(string itemId);
        UnitOfMeasure UOMGetByItemId(string itemId, string code);
        List<UnitOfMeasure> UOMGetListByItemId(string itemId);
    }
}
