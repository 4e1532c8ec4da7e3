/*
 * Reads the documents saved on the device each time the screen resumes, shows them, and offers a
 * send action only while there is at least one. Sending hands all listed documents to
 * DocumentModel.SendDocuments and then reloads, so the list and the menu follow what is left on
 * the device.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Presentation.Activities.SelectDocument;
using Presentation.Models;

namespace Presentation.Activities.UnsentWorksheets
{
    using Document = MelriVik.Omni.Domain.DataModel.Inventory.Documents.Document;

    /// <summary>
    /// The documents saved on the device: tapping one opens the saved copy, and the options menu
    /// sends them all to the service (each one sent leaves the device). The list is read again
    /// whenever the screen shows.
    /// </summary>
    [Activity(Label = "UnsentDocuments", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class UnsentDocumentsActivity : DocumentListActivity<Document>
    {
        /// <summary>
        /// The last list loaded. It stays null until the first load finishes, which keeps the send
        /// menu hidden until then.
        /// </summary>
        private List<Document> documents;

        protected override void OnResume()
        {
            base.OnResume();
            LoadDocuments();
        }

        private async void LoadDocuments()
        {
            documents = await new DocumentModel(this).GetLocalDocuments();
            ShowItems(documents, Resource.String.document_none);
            // Makes OnCreateOptionsMenu run again, so the send item follows the new count.
            SupportInvalidateOptionsMenu();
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
            Intent intent = new Intent();
            intent.SetClass(this, typeof(Activities.Document.DocumentActivity));
            intent.PutExtra("DocumentId", document.Id);
            intent.PutExtra("InputType", (int)document.InputType);
            intent.PutExtra("IsReceivePO", document.IsReceivePO);
            // Marks the document as the device's saved copy. InputType and IsReceivePO come from
            // the document itself, since this screen has no such extras.
            intent.PutExtra("LocalOnly", true);
            intent.PutExtra("Caption", document.Id);
            StartActivity(intent);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            if (documents != null && documents.Count > 0)
            {
                MenuInflater.Inflate(Resource.Menu.unsent_documents_menu, menu);
            }
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.send)
            {
                SendDocuments();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        private async void SendDocuments()
        {
            // The documents are passed as a new list, so LoadDocuments reassigning the field does
            // not touch what is being sent. The send item exists only while this field holds
            // documents.
            await new DocumentModel(this).SendDocuments(new List<Document>(documents));
            LoadDocuments();
        }
    }
}
