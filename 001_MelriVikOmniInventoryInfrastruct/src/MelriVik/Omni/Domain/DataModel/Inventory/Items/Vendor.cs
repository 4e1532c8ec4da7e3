using MelriVik.Omni.Domain.DataModel.Base.Base;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Items
{
    /// <summary>
    /// A vendor items are bought from.
    /// </summary>
    public class Vendor : Entity
    {
        public Vendor(string id)
            : base(id)
        {
        }

        public string Name { get; set; }
    }
}
