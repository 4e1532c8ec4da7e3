/*
 * Fetches this screen's documents in OnResume from its extras, choosing between the item lookup
 * and the document-type lookup, and opens DocumentActivity for the tapped document with the extras
 * that screen reads. SelectDocuments in DocumentListActivity starts it with the previous screen's
 * extras plus Value and Caption.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents;
using Presentation.Models;
using Presentation.Utils;

namespace Presentation.Activities.SelectDocument
{
    using Document = MelriVik.Omni.Domain.DataModel.Inventory.Documents.Document;
    using ItemDocument = MelriVik.Omni.Domain.DataModel.Inventory.Documents.ItemDocument;

    /// <summary>
    /// The service's documents for the value type, process type, document type, location and value
    /// of the extras, or, when an item document chose items (ItemId...), those holding them.
    /// Tapping one opens it. The list is fetched again whenever the screen shows; a document sent
    /// meanwhile stays in it, and opens with the quantities that were sent.
    /// </summary>
    [Activity(Label = "SelectDocument", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class SelectDocumentActivity : DocumentListActivity<Document>
    {
        protected override async void OnResume()
        {
            // Because this runs on every resume, the list is fetched again after returning from a
            // document; until the await completes, the previous list stays shown.
            base.OnResume();

            DocumentModel documentModel = new DocumentModel(this);
            Bundle extras = Intent.Extras;
            // Absent int extras read as 0 and absent strings as empty, so each enum falls back to
            // its 0 value.
            DocumentValueType valueType = (DocumentValueType)extras.GetInt("ValueType");
            string value = extras.GetString("Value", string.Empty);
            DocumentProcessType processType = (DocumentProcessType)extras.GetInt("DocumentProcessType");
            string locationCode = extras.GetString("LocationCode", string.Empty);
            DocumentInputType inputType = (DocumentInputType)extras.GetInt("InputType");
            bool isReceivePO = extras.GetBoolean("IsReceivePO", false);

            List<Document> documents;
            // The presence of ItemId alone selects the item lookup; DocumentType is then not read
            // at all.
            if (extras.ContainsKey("ItemId"))
            {
                // An absent key gives null here rather than an empty string, as GetString has no
                // default in these calls.
                ItemDocument itemDocument = new ItemDocument
                {
                    ItemId = extras.GetString("ItemId"),
                    VariantId = extras.GetString("VariantId"),
                    ItemId2 = extras.GetString("ItemId2"),
                    VariantId2 = extras.GetString("VariantId2")
                };
                documents = await documentModel.GetItemDocuments(AppData.Terminal.Store.Id, AppData.Terminal.Id, valueType, value, processType, locationCode, itemDocument, inputType, isReceivePO);
            }
            else
            {
                DocumentType documentType = (DocumentType)extras.GetInt("DocumentType");
                documents = await documentModel.GetDocuments(AppData.Terminal.Store.Id, AppData.Terminal.Id, valueType, value, processType, locationCode, documentType, inputType, isReceivePO);
            }
            // ShowItems shows document_none both for no documents and for a null result.
            ShowItems(documents, Resource.String.document_none);
        }

        protected override string RowTitle(Document document)
        {
            return document.Id;
        }

        protected override string RowDetail(Document document)
        {
            return document.DocumentMemberName;
        }

        protected override void ItemClicked(Document document)
        {
            Bundle extras = Intent.Extras;
            Intent intent = new Intent();
            // Forwards InputType, LocationCode and IsReceivePO but not LocalOnly, which
            // UnsentDocumentsActivity sets for the saved copy.
            intent.SetClass(this, typeof(Activities.Document.DocumentActivity));
            intent.PutExtra("DocumentId", document.Id);
            intent.PutExtra("InputType", extras.GetInt("InputType"));
            intent.PutExtra("LocationCode", extras.GetString("LocationCode", string.Empty));
            intent.PutExtra("IsReceivePO", extras.GetBoolean("IsReceivePO", false));
            intent.PutExtra("Caption", document.Id);
            StartActivity(intent);
        }
    }
}
