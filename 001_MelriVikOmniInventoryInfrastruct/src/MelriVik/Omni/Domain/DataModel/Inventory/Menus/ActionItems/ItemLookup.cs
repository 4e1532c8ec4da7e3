namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Shows the card of an item, with its stock at LocationCode.
    /// </summary>
    public class ItemLookup : LookupActionItem
    {
        public ItemLookup(string code, string cardView, string itemNo, string locationCode)
            : base(code, cardView, itemNo)
        {
            LocationCode = locationCode;
        }

        public string LocationCode { get; private set; }
    }
}
