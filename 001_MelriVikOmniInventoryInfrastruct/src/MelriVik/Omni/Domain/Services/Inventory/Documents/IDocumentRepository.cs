/*
 * Declares the storage of documents saved on the device, which DocumentService reads, counts,
 * saves and deletes.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents;

namespace MelriVik.Omni.Domain.Services.Inventory.Documents
{
    /// <summary>
    /// The documents saved on the device.
    /// </summary>
    public interface IDocumentRepository
    {
        List<Document> SavedDocumentsGetAll();
        Document DocumentGetById(string documentId);
        int DocumentGetNumberOf();
        void DocumentSave(Document document);
        /// <summary>
        /// Takes only the id; DocumentService passes document.Id.
        /// </summary>
        void DocumentDelete(string docId);
    }
}
