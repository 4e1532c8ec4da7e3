namespace MelriVik.Omni.Domain.DataModel.Inventory.Masks.Journals
{
    /// <summary>
    /// The unit of measure a mask counts in; the values are the back-office's numbers, passed through as they come.
    /// </summary>
    public enum MaskUnit
    {

    }
}
