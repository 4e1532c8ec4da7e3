using MelriVik.Omni.Domain.DataModel.Base.Base;
using MelriVik.Omni.Domain.DataModel.Base.Retail;
using MelriVik.Omni.Domain.DataModel.Inventory.Items;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Documents
{
    /// <summary>
    /// One line of a document: the ordered (Qty) and outstanding quantity of an item and what the
    /// user entered (EnteredQty), in UnitOfMeasure; the *Base quantities are in base units.
    /// </summary>
    public class DocumentLine : Entity
    {
        public DocumentLine(string id)
            : base(id)
        {
        }

        public InventoryItem Item { get; set; }
        public decimal Qty { get; set; }
        public decimal OutstandingQty { get; set; }
        public decimal EnteredQty { get; set; }
        public bool Voided { get; set; }
        public decimal QuantityBase { get; set; }
        public decimal OutstandingQtyBase { get; set; }
        public Vendor Vendor { get; set; }
        public int DisplayOrder { get; set; }
        public DocumentLineInputMethod InputMethod { get; set; }
        public bool ScanItemOnRecount { get; set; }
        public UnitOfMeasure UnitOfMeasure { get; set; }
        public string LineNumber { get; set; }
        public string PurchaseNumberLineNumber { get; set; }
    }
}
