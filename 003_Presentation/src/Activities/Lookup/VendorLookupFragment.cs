/*
 * Supplies the vendor search for the lookup screen. It queries vendors through ItemModel and lists
 * each as an id and name line. Tapped lines open a card of the Vendor type.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Inventory.Items;
using MelriVik.Omni.Domain.DataModel.Inventory.Lookups;
using Presentation.Activities.LookupDetailScreen;
using Presentation.Models;

namespace Presentation.Activities.Lookup
{
    /// <summary>
    /// The vendor card lookup hosted by VendorLookupActivity: vendors searched by name in the
    /// local table.
    /// </summary>
    public class VendorLookupFragment : LookupSearchFragment
    {
        public static VendorLookupFragment NewInstance()
        {
            return new VendorLookupFragment();
        }

        protected override LookupDetailFragment.LookupType Type
        {
            get { return LookupDetailFragment.LookupType.Vendor; }
        }

        protected override async void Search(string query)
        {
            List<Vendor> vendors = await new ItemModel(Activity).VendorSearch(query);
            // The vendor id goes into Caption, the field ShowEntries uses as the entity id when
            // opening the card. A null result is passed on as null and shows an empty list.
            ShowEntries(vendors == null ? null : vendors.ConvertAll(vendor => new LookupLine { Caption = vendor.Id, Value = vendor.Name }));
        }
    }
}
