using System;
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Base;
using MelriVik.Omni.Domain.DataModel.Base.Setup;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Documents
{
    /// <summary>
    /// A document (order) whose lines are picked, received or counted on the device.
    /// DocumentMember is the vendor, customer or location the document is for.
    /// </summary>
    public class Document : Entity
    {
        public Document(string id)
            : base(id)
        {
            DocumentLines = new List<DocumentLine>();
        }

        public string TransactionId { get; set; }
        public string TransactionType { get; set; }
        public string DocumentNumber { get; set; }
        public Terminal Terminal { get; set; }
        public InventoryLocation InventoryLocation { get; set; }
        public decimal TotalQty { get; set; }
        public decimal QtyLeft { get; set; }
        public string DocumentMember { get; set; }
        public string DocumentMemberName { get; set; }
        public string DocumentType { get; set; }
        public DateTime? ExpectedDate { get; set; }
        public int BlindTotalNumberOfRecounts { get; set; }
        public int BlindRecountCounter { get; set; }
        public DocumentInputType InputType { get; set; }
        public bool IsReceivePO { get; set; }
        public DocumentQuantityMethod QuantityMethod { get; set; }
        public decimal QuickScanQty { get; set; }
        public decimal NumberOfLines { get; set; }
        public List<DocumentLine> DocumentLines { get; set; }
    }
}
