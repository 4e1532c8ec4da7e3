using System;
using System.Collections.Generic;
using System.Linq;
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

        /// <summary>
        /// The quantity entered on the lines that are not voided.
        /// </summary>
        public decimal NumberOfItems
        {
            get { return DocumentLines.Where(line => !line.Voided).Sum(line => line.EnteredQty); }
        }

        /// <summary>
        /// The quantity the document expects, plus what was entered on lines added on the device
        /// (lines with no ordered quantity).
        /// </summary>
        public decimal TotalQtyWithAddedLines
        {
            get { return DocumentLines.Where(line => !line.Voided).Sum(line => line.Qty == 0 ? line.EnteredQty : line.Qty); }
        }

        /// <summary>
        /// True when a quantity was entered on any line.
        /// </summary>
        public bool HasChanges()
        {
            return DocumentLines.Any(line => line.EnteredQty != 0);
        }

        /// <summary>
        /// A blind count is valid when every ordered line was counted to its quantity; once the
        /// allowed recounts are used up (and always for documents without recounts) it is valid
        /// as it is.
        /// </summary>
        public bool ValidateDocumentLineEntries()
        {
            if (BlindRecountCounter >= BlindTotalNumberOfRecounts)
            {
                return true;
            }
            return DocumentLines.All(line => line.Voided || line.Qty == 0 || line.EnteredQty == line.Qty);
        }

        public void IncreaseBlindRecountCounter()
        {
            BlindRecountCounter++;
        }

        /// <summary>
        /// Resets the entered quantity of every line.
        /// </summary>
        public void ClearDocument()
        {
            foreach (DocumentLine line in DocumentLines)
            {
                line.EnteredQty = 0;
            }
        }
    }
}
