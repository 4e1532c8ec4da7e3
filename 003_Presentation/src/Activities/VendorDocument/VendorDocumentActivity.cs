/*
 * Lists vendors on this screen. OnCreate runs a first search with an empty query, and each later
 * search awaits ItemModel.VendorSearch and hands the results and the vendor_none string to
 * ShowItems. Each row shows a vendor's name over its id, and a tapped vendor's id and name go to
 * SelectDocuments.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using MelriVik.Omni.Domain.DataModel.Inventory.Items;
using Presentation.Activities.SelectDocument;
using Presentation.Models;

namespace Presentation.Activities.VendorDocument
{
    /// <summary>
    /// Picks a vendor from those on the device (searched by name), then lists the service's
    /// documents of that vendor.
    /// </summary>
    [Activity(Label = "VendorDocument", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class VendorDocumentActivity : DocumentListActivity<Vendor>
    {
        protected override bool Searchable
        {
            get { return true; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The search runs as soon as the screen is created, before the user has typed any
            // query.
            Search(string.Empty);
        }

        protected override async void Search(string query)
        {
            // Each search builds a new ItemModel with this activity as its context.
            ShowItems(await new ItemModel(this).VendorSearch(query), Resource.String.vendor_none);
        }

        protected override string RowTitle(Vendor vendor)
        {
            return vendor.Name;
        }

        protected override string RowDetail(Vendor vendor)
        {
            return vendor.Id;
        }

        protected override void ItemClicked(Vendor vendor)
        {
            // The id selects the vendor's documents, and the name goes along with it.
            SelectDocuments(vendor.Id, vendor.Name);
        }
    }
}
