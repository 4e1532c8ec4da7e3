namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Shows the card of a customer.
    /// </summary>
    public class CustomerLookup : LookupActionItem
    {
        public CustomerLookup(string code, string cardView, string customerId)
            : base(code, cardView, customerId)
        {
        }
    }
}
