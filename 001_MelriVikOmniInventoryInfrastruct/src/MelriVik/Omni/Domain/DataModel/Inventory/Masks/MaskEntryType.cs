namespace MelriVik.Omni.Domain.DataModel.Inventory.Masks
{
    /// <summary>
    /// How scans become journal lines: a new line for every entry, or one line per item that later scans update.
    /// </summary>
    public enum MaskEntryType
    {
        EveryEntry = 0,
        JournalLinesOnly = 1
    }
}
