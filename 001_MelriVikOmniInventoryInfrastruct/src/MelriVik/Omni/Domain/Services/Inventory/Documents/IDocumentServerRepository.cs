/*
 * Declares the calls DocumentService makes to the back-office service; DocumentService runs each
 * inside Task.Run, so implementations run off the UI thread.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents;

namespace MelriVik.Omni.Domain.Services.Inventory.Documents
{
    /// <summary>
    /// The documents of the back-office service: searched, fetched for work on the device, and
    /// sent back with the entered quantities.
    /// </summary>
    public interface IDocumentServerRepository
    {
        /// <summary>
        /// All three searches take storeId and terminalId, but DocumentsGet puts them first and the
        /// other two after the filters.
        /// </summary>
        List<Document> DocumentsGet(string storeId, string terminalId, DocumentValueType valueType, string value, DocumentProcessType processType, string locationNo, DocumentType documentType, DocumentInputType inputType, bool isReceivePO);
        List<ActiveDocumentValue> ActiveDocumentValuesGet(DocumentValueType valueType, string value, DocumentProcessType processType, string locationNo, DocumentType documentType, string storeId, string terminalId);
        List<Document> ItemDocumentsGet(DocumentValueType valueType, string value, DocumentProcessType processType, string locationNo, ItemDocument itemDocument, string storeId, string terminalId, DocumentInputType inputType, bool isReceivePO);
        /// <summary>
        /// Unlike DocumentGet, takes no storeId or locationNo.
        /// </summary>
        Document DocumentGetByRequestType(string documentId, string terminalId, DocumentInputType inputType, bool isReceivePO);
        Document DocumentGet(string documentId, string terminalId, string storeId, DocumentInputType inputType, string locationNo, bool isReceivePO);
        /// <summary>
        /// DocumentService deletes the device copy only when this returns true.
        /// </summary>
        bool DocumentSend(Document document, string storeId, string terminalId, string staffId, string locationNo);
    }
}
