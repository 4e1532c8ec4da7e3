using MelriVik.Omni.Domain.DataModel.Base.Base;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Locations
{
    /// <summary>
    /// A stock location (warehouse) of the store.
    /// </summary>
    public class Location : Entity
    {
        public Location(string id)
            : base(id)
        {
        }

        public string Name { get; set; }
    }
}
