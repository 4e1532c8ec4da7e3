using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Base;
using MelriVik.Omni.Domain.DataModel.Base.Retail;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Items
{
    /// <summary>
    /// An item with its units of measure; Barcode and Variant are the ones it was found by.
    /// </summary>
    public class InventoryItem : Entity
    {
        public InventoryItem(string id)
            : base(id)
        {
            ItemUOMs = new List<UnitOfMeasure>();
        }

        public string Description { get; set; }
        public bool ScaleItem { get; set; }
        public string VendorId { get; set; }
        public string VendorItemId { get; set; }
        public string ProductGroupCode { get; set; }
        public UnitOfMeasure BaseUOM { get; set; }
        public UnitOfMeasure PurchaseUOM { get; set; }
        public UnitOfMeasure SalesUOM { get; set; }
        public bool HasVariants { get; set; }
        public List<UnitOfMeasure> ItemUOMs { get; set; }
        public Barcode Barcode { get; set; }
        public VariantRegistration Variant { get; set; }

        /// <summary>
        /// The unit a line of this item takes in the document: the unit of the scanned barcode when
        /// it names one, the purchase unit when receiving a purchase order, else the base unit.
        /// </summary>
        public UnitOfMeasure GetCurrentUom(Document document)
        {
            if (Barcode != null && !string.IsNullOrEmpty(Barcode.UnitOfMeasureId))
            {
                UnitOfMeasure barcodeUom = ItemUOMs.Find(uom => uom.Id == Barcode.UnitOfMeasureId);
                if (barcodeUom != null)
                {
                    return barcodeUom;
                }
            }
            if (document.IsReceivePO && PurchaseUOM != null)
            {
                return PurchaseUOM;
            }
            return BaseUOM;
        }
    }
}
