/*
 * Runs each document operation on a thread-pool thread through Task.Run and returns the task for
 * the UI to await. The class holds no state: every method takes the repository it works on, an
 * IDocumentServerRepository for the back-office service or an IDocumentRepository for documents
 * saved on the device, so one instance serves both. Arguments reach the repository unchanged and
 * results come back as they are; an exception the repository throws surfaces when the task is
 * awaited.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents;

namespace MelriVik.Omni.Domain.Services.Inventory.Documents
{
    /// <summary>
    /// Works with documents off the UI thread: those of the service (searched, fetched, sent) and
    /// those saved on the device.
    /// </summary>
    public class DocumentService
    {
        /// <summary>
        /// Here storeId and terminalId come first, while the other two searches take them after the
        /// filters; each forwards in its repository's own order.
        /// </summary>
        public Task<List<Document>> DocumentGetListAsync(IDocumentServerRepository repository, string storeId, string terminalId, DocumentValueType valueType, string value, DocumentProcessType processType, string locationNo, DocumentType documentType, DocumentInputType inputType, bool isReceivePO)
        {
            return Task.Run(() => repository.DocumentsGet(storeId, terminalId, valueType, value, processType, locationNo, documentType, inputType, isReceivePO));
        }

        public Task<List<ActiveDocumentValue>> ActiveDocumentValuesGetListAsync(IDocumentServerRepository repository, DocumentValueType valueType, string value, DocumentProcessType processType, string locationNo, DocumentType documentType, string storeId, string terminalId)
        {
            return Task.Run(() => repository.ActiveDocumentValuesGet(valueType, value, processType, locationNo, documentType, storeId, terminalId));
        }

        public Task<List<Document>> ItemDocumentGetListAsync(IDocumentServerRepository repository, DocumentValueType valueType, string value, DocumentProcessType processType, string locationNo, ItemDocument itemDocument, string storeId, string terminalId, DocumentInputType inputType, bool isReceivePO)
        {
            return Task.Run(() => repository.ItemDocumentsGet(valueType, value, processType, locationNo, itemDocument, storeId, terminalId, inputType, isReceivePO));
        }

        /// <summary>
        /// Fetches one document from the service without store or location; the DocumentGetAsync
        /// below passes both.
        /// </summary>
        public Task<Document> DocumentGetByRequestTypeAsync(IDocumentServerRepository repository, string documentId, string terminalId, DocumentInputType inputType, bool isReceivePO)
        {
            return Task.Run(() => repository.DocumentGetByRequestType(documentId, terminalId, inputType, isReceivePO));
        }

        public Task<Document> DocumentGetAsync(IDocumentServerRepository repository, string documentId, string terminalId, string storeId, DocumentInputType inputType, string locationNo, bool isReceivePO)
        {
            return Task.Run(() => repository.DocumentGet(documentId, terminalId, storeId, inputType, locationNo, isReceivePO));
        }

        public Task<List<Document>> DocumentGetSavedListAsync(IDocumentRepository repository)
        {
            return Task.Run(() => repository.SavedDocumentsGetAll());
        }

        /// <summary>
        /// An overload of DocumentGetAsync that reads the device copy; the repository type passed
        /// picks the overload.
        /// </summary>
        public Task<Document> DocumentGetAsync(IDocumentRepository repository, string documentId)
        {
            return Task.Run(() => repository.DocumentGetById(documentId));
        }

        public Task<int> DocumentGetNumberOfAsync(IDocumentRepository repository)
        {
            return Task.Run(() => repository.DocumentGetNumberOf());
        }

        public Task DocumentSaveAsync(IDocumentRepository repository, Document document)
        {
            return Task.Run(() => repository.DocumentSave(document));
        }

        public Task DocumentDeleteAsync(IDocumentRepository repository, Document document)
        {
            // Only document.Id is read, and inside the task, so a null document faults the task
            // rather than throwing at the call.
            return Task.Run(() => repository.DocumentDelete(document.Id));
        }

        /// <summary>
        /// Sends the document to the service and, once the service has taken it, deletes the copy
        /// saved on the device.
        /// </summary>
        public Task<bool> DocumentSendAndRemoveLocallyAsync(IDocumentRepository localRepository, Document document, string storeId, string terminalId, string staffId, string locationNo, IDocumentServerRepository remoteRepository)
        {
            return Task.Run(() =>
            {
                // The send comes first; if it returns false or throws, the delete never runs and
                // the device copy stays.
                bool sent = remoteRepository.DocumentSend(document, storeId, terminalId, staffId, locationNo);
                if (sent)
                {
                    localRepository.DocumentDelete(document.Id);
                }
                // True also means the device copy has been deleted.
                return sent;
            });
        }
    }
}
