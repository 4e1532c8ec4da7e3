/*
 * Loads once, in OnCreate, the values that have active documents, and hands the chosen one on to
 * SelectDocumentActivity together with this screen's extras.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents;
using Presentation.Activities.SelectDocument;
using Presentation.Models;
using Presentation.Utils;

namespace Presentation.Activities.SelectActiveDocument
{
    /// <summary>
    /// The vendors, customers or locations that have active documents of the extras' kind, from
    /// the service; choosing one lists its documents.
    /// </summary>
    [Activity(Label = "SelectActiveDocument", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class SelectActiveDocumentActivity : DocumentListActivity<ActiveDocumentValue>
    {
        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Bundle extras = Intent.Extras;
            // base.OnCreate runs before the first await, so the list view exists when ShowItems is
            // called, and the list stays empty until the lookup returns. Missing string extras
            // become empty strings and missing ints become 0 before the enum casts.
            ShowItems(await new DocumentModel(this).GetActiveDocuments(AppData.Terminal.Store.Id, AppData.Terminal.Id,
                (DocumentValueType)extras.GetInt("ValueType"), extras.GetString("Value", string.Empty), (DocumentProcessType)extras.GetInt("DocumentProcessType"),
                extras.GetString("LocationCode", string.Empty), (DocumentType)extras.GetInt("DocumentType")), Resource.String.document_none);
        }

        protected override string RowTitle(ActiveDocumentValue value)
        {
            return value.Description;
        }

        protected override string RowDetail(ActiveDocumentValue value)
        {
            // Shows the value's code and its number of documents through the active_document_count
            // format.
            return string.Format(GetString(Resource.String.active_document_count), value.Value, value.NumberOfDocuments);
        }

        protected override void ItemClicked(ActiveDocumentValue value)
        {
            SelectDocuments(value.Value, value.Description);
        }
    }
}
