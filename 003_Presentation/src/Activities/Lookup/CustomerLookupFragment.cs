/*
 * Supplies the customer search for the lookup screen. It queries customers through CustomerModel
 * and shows each as a line with the id as caption and the name as value. Tapped lines open a card
 * of the Customer type.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Inventory.Customers;
using MelriVik.Omni.Domain.DataModel.Inventory.Lookups;
using Presentation.Activities.LookupDetailScreen;
using Presentation.Models;

namespace Presentation.Activities.Lookup
{
    /// <summary>
    /// The customer card lookup hosted by CustomerLookupActivity: customers searched by name in
    /// the local table.
    /// </summary>
    public class CustomerLookupFragment : LookupSearchFragment
    {
        public static CustomerLookupFragment NewInstance()
        {
            return new CustomerLookupFragment();
        }

        protected override LookupDetailFragment.LookupType Type
        {
            get { return LookupDetailFragment.LookupType.Customer; }
        }

        protected override async void Search(string query)
        {
            List<Customer> customers = await new CustomerModel(Activity).CustomerSearch(query);
            // The id goes into Caption because ShowEntries opens the card with line.Caption as the
            // entity id. A null result is passed on as null, which the adapter shows as an empty
            // list.
            ShowEntries(customers == null ? null : customers.ConvertAll(customer => new LookupLine { Caption = customer.Id, Value = customer.Name }));
        }
    }
}
