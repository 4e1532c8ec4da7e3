/*
 * Turns an item row into an InventoryItem. The basic fields are always read from the row. When
 * loadDetails is true, the three unit-of-measure codes in the row are resolved through new
 * ItemRepository instances, and the item is flagged as having variants when a variant count is
 * positive. A detailed build therefore makes four repository calls per item, on top of reading the
 * row.
 */
using System.Data;
using MelriVik.Omni.Domain.DataModel.Base.Retail;
using MelriVik.Omni.Domain.DataModel.Inventory.Items;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items
{
    internal class ItemFactory
    {
        internal static class FieldNames
        {
            public const string Id = "ItemId";
            public const string Description = "Description";
            public const string VendorId = "VendorId";
            public const string VendorItemId = "VendorItemId";
            public const string ProductGroupCode = "ProductGroupCode";
            public const string BaseUnitOfMeasure = "BaseUnitOfMeasure";
            public const string PurchaseUnitOfMeasure = "PurchaseUnitOfMeasure";
            public const string SalesUnitOfMeasure = "SalesUnitOfMeasure";
            public const string ScaleItem = "ScaleItem";
        }

        public InventoryItem BuildEntity(IDataReader reader, bool loadDetails)
        {
            InventoryItem item = new InventoryItem(reader[FieldNames.Id].ToString());
            item.Description = reader[FieldNames.Description].ToString();
            // The column is converted to text first and then interpreted by
            // SqlMobileHelper.ToBool.
            item.ScaleItem = SqlMobileHelper.ToBool(reader[FieldNames.ScaleItem].ToString());
            item.VendorId = reader[FieldNames.VendorId].ToString();
            item.VendorItemId = reader[FieldNames.VendorItemId].ToString();
            item.ProductGroupCode = reader[FieldNames.ProductGroupCode].ToString();
            if (loadDetails) 
            {
                var itemRepo = new ItemRepository();
                // Each unit of measure is looked up by the item id together with the code stored
                // in the matching column of the current row.
                item.BaseUOM = itemRepo.UOMGetByItemId(item.Id, reader[FieldNames.BaseUnitOfMeasure].ToString());
                item.PurchaseUOM = itemRepo.UOMGetByItemId(item.Id, reader[FieldNames.PurchaseUnitOfMeasure].ToString());
                item.SalesUOM = itemRepo.UOMGetByItemId(item.Id, reader[FieldNames.SalesUnitOfMeasure].ToString());
                var variantCount = new ItemRepository().VariantCountGetByItemId(item.Id);
                // HasVariants is only ever set to true here; with a count of zero, it keeps
                // whatever value the constructor gave it.
                if (variantCount > 0)
                {
                    item.HasVariants = true;
                }
            }
            return item;
        }
    }
}
