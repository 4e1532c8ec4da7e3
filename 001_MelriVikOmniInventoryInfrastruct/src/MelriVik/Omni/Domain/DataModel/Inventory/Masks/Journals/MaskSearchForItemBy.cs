namespace MelriVik.Omni.Domain.DataModel.Inventory.Masks.Journals
{
    /// <summary>
    /// What an entered text is matched against to find the item; the values are the back-office's numbers, passed through as they come.
    /// </summary>
    public enum MaskSearchForItemBy
    {

    }
}
