using MelriVik.Omni.Domain.DataModel.Base.Base;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Masks
{
    /// <summary>
    /// A group of masks, known by its id.
    /// </summary>
    public class MaskGroup : Entity
    {
        public MaskGroup(string id)
            : base(id)
        {
        }
    }
}
