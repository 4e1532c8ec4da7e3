using MelriVik.Omni.Domain.DataModel.Base.Base;

namespace MelriVik.Omni.Domain.DataModel.Inventory.SystemSettings
{
    /// <summary>
    /// A setting kept on the device; Id is its key.
    /// </summary>
    public class SystemSetting : Entity
    {
        public SystemSetting(string id)
            : base(id)
        {
        }

        public string Value { get; set; }
    }
}
