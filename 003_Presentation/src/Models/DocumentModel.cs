/*
 * Wraps document operations for the Android screens by handing each call to a DocumentService
 * together with either the local repository or the remote one. Slower calls show a progress dialog
 * first. Exceptions are not rethrown; each is passed to an awaited HandleUIExceptionAsync call,
 * and the method then returns null, false or a placeholder document. Callers must therefore check
 * the result. Local writes (save, delete, send) set AppData.DocumentNumberNeedsUpdate, and
 * UpdateDocumentCount later reloads AppData.DocumentCount and clears that flag. SendDocuments
 * works through a list one document at a time by calling itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Android.Content;
using Android.Views;
using Android.Widget;

using MelriVik.Omni.Domain.Services.Inventory.Documents;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Documents;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents;
using MelriVik.Omni.Infrastructure.Data.Omniservice.Inventory.Documents;

using Presentation.Dialogs;

using Presentation.Utils;
using Document = MelriVik.Omni.Domain.DataModel.Inventory.Documents.Document;
using DocumentService = MelriVik.Omni.Domain.Services.Inventory.Documents.DocumentService;
using DocumentRepository = MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Documents.DocumentRepository;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents.SpecialCase;
using MelriVik.Omni.Domain.DataModel.Base.Base;

namespace Presentation.Models
{
    /// <summary>
    /// The service is given the repository on every call, so one service instance handles both the
    /// saved documents on the device and the documents on the server.
    /// </summary>
    public class DocumentModel : BaseModel
    {
        private readonly DocumentService documentService;

        /// <summary>
        /// Used for saved documents on the device: listing, saving, deleting, counting, reading by
        /// number, and the local side of a send.
        /// </summary>
        private readonly IDocumentRepository localDocumentRepository;
        /// <summary>
        /// Used for everything that reaches the server: document lists, active values, item
        /// documents, searches, remote reads and the send itself.
        /// </summary>
        private readonly IDocumentServerRepository remoteDocumentRepository;

        public DocumentModel(Context context) : base(context)
        {
            documentService = new DocumentService();

            localDocumentRepository = new DocumentRepository();
            // This type has the same short name as the local repository, and the alias at the top
            // binds DocumentRepository to the local type, so the remote one is written with its
            // full namespace.
            remoteDocumentRepository = new MelriVik.Omni.Infrastructure.Data.Omniservice.Inventory.Documents.DocumentRepository();
        }

        /// <summary>
        /// Gets list of counting documents from server
        /// </summary>
        public async Task<List<Document>> GetDocuments(string storeId, string terminalId, DocumentValueType valueType, string value, DocumentProcessType processType, string locationNo, DocumentType documentType, DocumentInputType inputType, bool isReceivePO)
        {
            // Stays null if the service call throws, so a null return means the fetch failed and
            // the error has already been reported.
            List<Document> documents = null;
            var progressDialog = new InventoryProgressDialog(Context);
            progressDialog.SetMessage(Context.GetString(Resource.String.PleaseWaitDocument));
            progressDialog.Show();

            try
            {
                documents = await documentService.DocumentGetListAsync(remoteDocumentRepository, storeId, terminalId, valueType, value, processType, locationNo, documentType, inputType, isReceivePO);
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }
            // Dismiss comes after the catch, so the dialog closes both on success and after a
            // handled error.
            progressDialog.Dismiss();

            return documents;
        }

        /// <summary>
        /// Gets list of active documents
        /// </summary>
        public async Task<List<ActiveDocumentValue>> GetActiveDocuments(string storeId, string terminalId, DocumentValueType valueType, string value, DocumentProcessType processType, string locationNo, DocumentType documentType)
        {
            List<ActiveDocumentValue> activeDocumentValues = null;
            var progressDialog = new InventoryProgressDialog(Context);
            progressDialog.SetMessage(Context.GetString(Resource.String.PleaseWaitDocument));
            progressDialog.Show();

            try
            {
                // The service takes storeId and terminalId last, unlike the order of this method's
                // own parameters.
                activeDocumentValues = await documentService.ActiveDocumentValuesGetListAsync(remoteDocumentRepository, valueType, value, processType, locationNo, documentType, storeId, terminalId);
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }
            progressDialog.Dismiss();

            return activeDocumentValues;
        }

        /// <summary>
        /// Gets list of item documents
        /// </summary>
        public async Task<List<Document>> GetItemDocuments(string storeId, string terminalId, DocumentValueType valueType, string value, DocumentProcessType processType, string locationNo, ItemDocument itemDocument, DocumentInputType inputType, bool isReceivePO)
        {
            List<Document> documents = null;
            var progressDialog = new InventoryProgressDialog(Context);
            progressDialog.SetMessage(Context.GetString(Resource.String.PleaseWaitDocument));
            progressDialog.Show();

            try
            {
                // Same call shape as the active-document query, with the item document in place of
                // a document type and the input type and receive flag added at the end.
                documents = await documentService.ItemDocumentGetListAsync(remoteDocumentRepository, valueType, value, processType, locationNo, itemDocument, storeId, terminalId, inputType, isReceivePO);
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }
            progressDialog.Dismiss();

            return documents;
        }

        /// <summary>
        /// Gets list of local documents
        /// </summary>
        public async Task<List<Document>> GetLocalDocuments()
        {
            // No progress dialog is shown for local reads; a null return marks a failed read.
            List<Document> documents = null;

            try
            {
                documents = await documentService.DocumentGetSavedListAsync(localDocumentRepository);
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }

            return documents;
        }

        /// <summary>
        /// Gets document from server
        /// </summary>
        public async Task<Document> DocumentSearch(string documentId, string terminalId)
        {
            Document document = null;

            try
            {
                // The server lookup always uses the Manual input type and false for the final
                // flag, so callers of this method cannot vary either.
                document = await documentService.DocumentGetByRequestTypeAsync(remoteDocumentRepository, documentId, terminalId, DocumentInputType.Manual, false);
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }

            return document;
        }

        /// <summary>
        /// Save counting document to local database
        /// </summary>
        public async Task<bool> SaveDocument(Document document)
        {
            try
            {
                await documentService.DocumentSaveAsync(localDocumentRepository, document);
                // A newly saved document changes the local count, so the cached
                // AppData.DocumentCount is marked stale for UpdateDocumentCount to reload.
                AppData.DocumentNumberNeedsUpdate = true;
                return true;
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }
            return false;
        }

        /// <summary>
        /// Refreshes the cached number of saved documents and clears the stale flag set by save,
        /// delete and send. Any exception is swallowed without a message and both AppData values
        /// stay as they were, so the flag remains set and a later call can retry.
        /// </summary>
        public async Task UpdateDocumentCount()
        {
            try
            {
                AppData.DocumentCount = await documentService.DocumentGetNumberOfAsync(localDocumentRepository);
                AppData.DocumentNumberNeedsUpdate = false;
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Get counting document by counting document number
        /// </summary>
        /// <param name="prCountingHeaderNumber">counting document number</param>
        /// <returns></returns>
        public async Task<Document> GetLocalDocument(string prCountingHeaderNumber)
        {
            // Starts with an UnknownDocument carrying the requested number, so a failed lookup
            // still returns a non-null placeholder; SendDocuments tests for it with "is
            // UnknownDocument".
            Document document = new UnknownDocument(prCountingHeaderNumber);
            try
            {
                document = await documentService.DocumentGetAsync(localDocumentRepository, prCountingHeaderNumber);
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }

            return document;
        }

        /// <summary>
        /// Get counting document by counting document number
        /// </summary>
        /// <param name="prCountingHeaderNumber">counting document number</param>
        /// <param name="storeId">store id</param>
        /// <param name="terminalId">terminal id</param>
        /// <param name="checkLocal">Show records only found locally</param>
        /// <returns></returns>
        public async Task<Document> GetDocument(string prCountingHeaderNumber, string storeId, string terminalId, DocumentInputType inputType, string locationNo, bool isReceivePO, bool checkLocal = true)
        {
            Document document = null;
            var progressDialog = new InventoryProgressDialog(Context);
            progressDialog.SetMessage(Context.GetString(Resource.String.PleaseWaitRetrieveDocument));
            progressDialog.Show();

            try
            {
                // checkLocal picks the source: true reads the saved copy by number alone and
                // ignores terminal, store, input type, location and receive flag, while false
                // fetches from the server using all of them.
                if (checkLocal)
                {
                    document = await documentService.DocumentGetAsync(localDocumentRepository, prCountingHeaderNumber);
                }
                else
                {
                    document = await documentService.DocumentGetAsync(remoteDocumentRepository, prCountingHeaderNumber, terminalId, storeId, inputType, locationNo, isReceivePO);
                }
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }
            progressDialog.Dismiss();

            return document;
        }

        /// <summary>
        /// Delete saved document from database
        /// </summary>
        /// <param name="document"></param>
        public async Task<bool> DeleteDocument(Document document)
        {
            try
            {
                await documentService.DocumentDeleteAsync(localDocumentRepository, document);
                // Removing a saved document changes the local count, so the cached count is marked
                // stale.
                AppData.DocumentNumberNeedsUpdate = true;
                return true;
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
                // Returns false straight after reporting the error, whereas SaveDocument reaches
                // its false through the trailing return.
                return false;
            }
        }

        /// <summary>
        /// Update document to server
        /// </summary>
        public async Task<bool> SendDocument(Document document, string locationNo = "")
        {
            // A document without changes is not sent: the user sees a no-changes message, and
            // false is returned before the progress dialog is shown or the server is contacted.
            if (!document.HasChanges())
            {
                InventoryDialog dialog = new InventoryDialog(Context);
                dialog
                    .SetMessage(Resource.String.DocumentHasNoChanges)
                    .SetPositiveButton(Resource.String.Ok);
                await dialog.Show();
                return false;
            }

            var success = false;
            var progressDialog = new InventoryProgressDialog(Context);
            progressDialog.SetMessage(Context.GetString(Resource.String.PleaseWaitSendNumbers));
            progressDialog.Show();

            try
            {
                //save document to server
                success = await documentService.DocumentSendAndRemoveLocallyAsync(localDocumentRepository, document, AppData.Terminal.Store.Id, AppData.Terminal.Id, AppData.Terminal.Staff.Id, locationNo, remoteDocumentRepository);
                // The flag is set whenever the send call returns, even when it returns false, so
                // the count is reloaded on the next refresh either way.
                AppData.DocumentNumberNeedsUpdate = true;

            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }
            progressDialog.Dismiss();
            return success;
        }

        /// <summary>
        /// Update all document to server
        /// </summary>
        public async Task SendDocuments(List<Document> documents, int currentMask = 1, bool skippedDocuments = false, string locationNo = "")
        {
            // The recursion ends when the list is empty. The skipped-documents message is shown
            // only at this point, once, and only if an earlier document failed validation.
            if (documents.Count == 0)
            {
                if (skippedDocuments)
                {
                    await ShowDialogAsync(Resource.String.DocumentsSkipped, null);
                }
                return;
            }

            var dialog = new InventoryProgressDialog(Context);
            // currentMask is the position shown in the message. It starts at 1 and each recursive
            // call adds one, so three documents produce the messages 1, 2 and 3.
            dialog.SetMessage(string.Format(Context.GetString(Resource.String.PleaseWaitSendingLinesMask), currentMask));
            dialog.Show();
            var doc = documents[0];

            // Documents that arrive without lines are reloaded from the local store by Id before
            // they are validated.
            if (doc.DocumentLines == null || doc.DocumentLines.Count == 0)
            {
                doc = await GetLocalDocument(doc.Id);
            }
            // A failed reload yields the UnknownDocument placeholder. The run stops here without
            // removing that document from the list and without handling the documents after it.
            if (doc is UnknownDocument)
            {
                dialog.Dismiss();
                return;
            }

            // Documents whose lines fail ValidateDocumentLineEntries are not sent but are still
            // removed from the list below. The skipped flag is carried forward so the final
            // empty-list call reports them.
            if (doc.ValidateDocumentLineEntries())
            {
                //save document to server
                try
                {
                    await documentService.DocumentSendAndRemoveLocallyAsync(localDocumentRepository, doc, AppData.Terminal.Store.Id, AppData.Terminal.Id, AppData.Terminal.Staff.Id, locationNo, remoteDocumentRepository);
                    // The document was removed from the device, so the cached saved-document
                    // count is stale, as after SendDocument.
                    AppData.DocumentNumberNeedsUpdate = true;
                }
                catch (Exception ex)
                {
                    // A send error ends the whole run: the dialog is closed first, the error is
                    // reported, and the failed document and every one after it stay in the
                    // caller's list.
                    dialog.Dismiss();
                    await HandleUIExceptionAsync(ex);
                    return;
                }
            }
            else
            {
                skippedDocuments = true;
            }
            dialog.Dismiss();

            // This removes from the caller's own list, so after a complete run the list that was
            // passed in is empty.
            documents.RemoveAt(0);
            // Each document gets its own progress dialog, and it is closed before the next call
            // opens a new one.
            await SendDocuments(documents, (currentMask + 1), skippedDocuments, locationNo);
        }
    }
}
