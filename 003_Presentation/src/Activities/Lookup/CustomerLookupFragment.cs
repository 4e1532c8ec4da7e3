using Presentation.Activities.Base;

namespace Presentation.Activities.Lookup
{
    /// <summary>
    /// The customer card lookup hosted by CustomerLookupActivity; so far an empty screen.
    /// </summary>
    public class CustomerLookupFragment : InventoryFragment
    {
        public static CustomerLookupFragment NewInstance()
        {
            return new CustomerLookupFragment();
        }
    }
}
