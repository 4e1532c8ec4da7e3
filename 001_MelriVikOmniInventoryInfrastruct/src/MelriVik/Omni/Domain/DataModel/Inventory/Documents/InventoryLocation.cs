using MelriVik.Omni.Domain.DataModel.Base.Setup;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Documents
{
    /// <summary>
    /// The location a document moves stock at, and the store it belongs to.
    /// </summary>
    public class InventoryLocation
    {
        public InventoryLocation(Store location, Store store, InventoryLocationType type)
        {
            Location = location;
            Store = store;
            Type = type;
        }

        public Store Location { get; private set; }
        public Store Store { get; private set; }
        public InventoryLocationType Type { get; private set; }
    }
}
