/*
 * Maps each IDocumentServerRepository method onto a single Utils.Utils.Post call: the generic
 * argument is the type the answer is read as, and the parameters are packed into an anonymous
 * object whose property names are the parameter names, so renaming a parameter renames what is
 * posted. No method keeps state or checks its arguments before posting.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents;
using MelriVik.Omni.Domain.Services.Inventory.Documents;

namespace MelriVik.Omni.Infrastructure.Data.Omniservice.Inventory.Documents
{
    /// <summary>
    /// The back-office document calls. Each posts its named arguments to the operation of the
    /// same name; a document that is not found fails with LSOmniException (NotFound).
    /// </summary>
    public class DocumentRepository : IDocumentServerRepository
    {
        public List<Document> DocumentsGet(string storeId, string terminalId, DocumentValueType valueType, string value, DocumentProcessType processType, string locationNo, DocumentType documentType, DocumentInputType inputType, bool isReceivePO)
        {
            return Utils.Utils.Post<List<Document>>("DocumentsGet", new { storeId, terminalId, valueType, value, processType, locationNo, documentType, inputType, isReceivePO });
        }

        /// <summary>
        /// Answers ActiveDocumentValue records instead of whole documents, and sends neither
        /// inputType nor isReceivePO.
        /// </summary>
        public List<ActiveDocumentValue> ActiveDocumentValuesGet(DocumentValueType valueType, string value, DocumentProcessType processType, string locationNo, DocumentType documentType, string storeId, string terminalId)
        {
            return Utils.Utils.Post<List<ActiveDocumentValue>>("ActiveDocumentValuesGet", new { valueType, value, processType, locationNo, documentType, storeId, terminalId });
        }

        /// <summary>
        /// Same lookup shape as DocumentsGet, but an itemDocument object takes the place of
        /// documentType.
        /// </summary>
        public List<Document> ItemDocumentsGet(DocumentValueType valueType, string value, DocumentProcessType processType, string locationNo, ItemDocument itemDocument, string storeId, string terminalId, DocumentInputType inputType, bool isReceivePO)
        {
            return Utils.Utils.Post<List<Document>>("ItemDocumentsGet", new { valueType, value, processType, locationNo, itemDocument, storeId, terminalId, inputType, isReceivePO });
        }

        /// <summary>
        /// Finds a document by id and terminal only; unlike DocumentGet below it sends no storeId
        /// or locationNo.
        /// </summary>
        public Document DocumentGetByRequestType(string documentId, string terminalId, DocumentInputType inputType, bool isReceivePO)
        {
            return Utils.Utils.Post<Document>("DocumentGetByRequestType", new { documentId, terminalId, inputType, isReceivePO });
        }

        public Document DocumentGet(string documentId, string terminalId, string storeId, DocumentInputType inputType, string locationNo, bool isReceivePO)
        {
            return Utils.Utils.Post<Document>("DocumentGet", new { documentId, terminalId, storeId, inputType, locationNo, isReceivePO });
        }

        /// <summary>
        /// Sends the document with the quantities entered on its lines; true when the service took it.
        /// </summary>
        public bool DocumentSend(Document document, string storeId, string terminalId, string staffId, string locationNo)
        {
            // The whole document object is posted as one argument, next to the staff and location
            // of the entry.
            return Utils.Utils.Post<bool>("DocumentSend", new { document, storeId, terminalId, staffId, locationNo });
        }
    }
}
