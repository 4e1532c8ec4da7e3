/*
 * Lets the user search customers, showing each row with the name as title and the id beneath it. A
 * tapped customer opens document selection with that customer's id and name.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using MelriVik.Omni.Domain.DataModel.Inventory.Customers;
using Presentation.Activities.SelectDocument;
using Presentation.Models;

namespace Presentation.Activities.CustomerDocument
{
    /// <summary>
    /// Picks a customer from those on the device (searched by name), then lists the service's
    /// documents of that customer.
    /// </summary>
    [Activity(Label = "CustomerDocument", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class CustomerDocumentActivity : DocumentListActivity<Customer>
    {
        protected override bool Searchable
        {
            get { return true; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // An empty query fills the list on start, before anything is typed.
            Search(string.Empty);
        }

        /// <summary>
        /// This is async void, so the list is replaced whenever each search completes. Overlapping
        /// searches show their results in completion order.
        /// </summary>
        protected override async void Search(string query)
        {
            ShowItems(await new CustomerModel(this).CustomerSearch(query), Resource.String.customer_none);
        }

        protected override string RowTitle(Customer customer)
        {
            return customer.Name;
        }

        protected override string RowDetail(Customer customer)
        {
            return customer.Id;
        }

        protected override void ItemClicked(Customer customer)
        {
            SelectDocuments(customer.Id, customer.Name);
        }
    }
}
