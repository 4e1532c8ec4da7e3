namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Opens one mask for counting.
    /// </summary>
    public class MaskProcess : ActionItem
    {
        public MaskProcess(string maskId)
        {
            MaskId = maskId;
        }

        public string MaskId { get; private set; }
    }
}
