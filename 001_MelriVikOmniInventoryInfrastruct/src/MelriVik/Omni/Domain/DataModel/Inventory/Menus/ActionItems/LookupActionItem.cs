namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Shows the card of one entity (EntityId) in the card view CardView; Code is the menu code.
    /// </summary>
    public abstract class LookupActionItem : ActionItem
    {
        protected LookupActionItem(string code, string cardView, string entityId)
        {
            Code = code;
            CardView = cardView;
            EntityId = entityId;
        }

        public string Code { get; private set; }
        public string CardView { get; private set; }
        public string EntityId { get; private set; }
    }
}
