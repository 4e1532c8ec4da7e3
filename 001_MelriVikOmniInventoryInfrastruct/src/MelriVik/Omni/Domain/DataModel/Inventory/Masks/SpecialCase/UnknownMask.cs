namespace MelriVik.Omni.Domain.DataModel.Inventory.Masks.SpecialCase
{
    /// <summary>
    /// Stands for a mask that was not found.
    /// </summary>
    public class UnknownMask : Mask
    {
        public UnknownMask(string id)
            : base(id)
        {
        }
    }
}
